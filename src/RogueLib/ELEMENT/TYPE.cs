namespace RogueLib.ELEMENT
{
	public enum TYPE
	{
		//属性
		NONE				= 0x00,	//0
		/// <summary>
		/// Group starts are pinned at 11, 21, 31, 54 and 64, which leaves 6 to 10, 17 to 20 and 30
		/// unused.
		/// </summary>
		FIRE,						//1
		WATER,						//2
		WOOD,						//3
		LIGHT,						//4
		DARK,						//5

		//特攻
		BLESS				= 0x0B,	//11（乙に効果大）
		DRAGONBLESS,				//12（竜に効果大）
		DEFENSEDRAIN,				//13
		LEVELDRAIN,					//14
		HPDRAIN,					//15
		MAXHPDRAIN,					//16

		//爆発
		EXPLOSION			= 0x15,	//21（範囲拡大）
		SUICIDEBOMB,				//22（範囲拡大）
		SWAP,						//23（近くに寄ってくる）
		RETURN,						//24（その部屋まで行く）
		TELEPORT,					//25（ランダムワープ）
		SPLIT,						//26（同じモンスター一匹召喚）
		TRANSFORM,					//27（モンスター変化）
		CHANGEDRAGON,				//28（竜変化）
		REBIRTH,					//29（究極進化）

		//状態異常
		SLEEP				= 0x1F,	//31
		DEEPSLEEP,					//32
		BIND,						//33（動けなくなる）
		STUN,						//34（気絶）
		POISON,						//35（毒）
		PARALYSIS,					//36（麻痺）
		BLIND,						//37（盲目）
		HALLUCINATORY,				//38（幻覚）
		CONFUSE,					//39（混乱）
		PETRIFICATION,				//40（石化）
		WEAKENDED,					//41（弱体化）
		BERSERK,					//42（暴走）
		PROTECT,					//43（守護）
		SILENCE,					//44（沈黙）
		SHELL,						//45（貝に）
		SNEAK,						//46（潜伏）
		INVISIBLE,					//47（透明）
		REGEN,						//48（再生）
		HASTE,						//49（加速）
		SLOW,						//50（減速）
		DISCURSE,					//51（呪い）
		NIGHTEYE,					//52（視界）
		/// <summary>
		/// DEATH is 53 and RUST is pinned at 54, so a status added after DEATH would duplicate
		/// RUST, and C# accepts that silently.
		/// </summary>
		DEATH,						//53（死ぬ）

		//上乗せ
		RUST				= 0x36,	//54
		STEALGOLD,					//55
		STEALITEM,					//56
		GOLDUP,						//57
		POWERUP,					//58
		BLOWBACK,					//59
		MULTISLASH,					//60
		ACID,						//61
		MISSILE,					//62
		SLEEP_PARALYSIS,			//63

		/// <summary>
		/// Pinned at 64, directly after SLEEP_PARALYSIS (63), so the previous group has no spare
		/// value.
		/// </summary>
		INVINCIBLE			= 0x40,	//64
		ANTIDOTE,					//65
		KEEPBRAVE,					//66
	}
}
