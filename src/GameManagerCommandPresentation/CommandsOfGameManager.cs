/*
 * Further presentation commands, each pairing an effect, a sound and a wait. Map-root effects are
 * placed at Data.fromPosition, or also at toPosition for a swap, while effect-root effects take no
 * position. Several commands branch on Data.eventNo to decide whether to animate the player or to
 * wait at all.
 */
using UnityEngine;
using RogueLib;
using PellevoLib.CS;

namespace GameManagerCommandPresentation
{
	[MessageCode("P98")]
	public class EnemyPoisoned : Command {
		public override void Execute(GameManager gm) {
			// The shortest wait in this set, with no effect or sound.
			gm.MessageWait(0.3f);
		}
	}
	
	//MessageCode="P101",	//爆破
	[MessageCode("P101")]
	public class Explosion : Command {
		public override void Execute(GameManager gm) {
			// Status is refreshed before the wait starts.
			gm.UpdateStatus(0);
			gm.MessageWait(0.5f);
		}
	}
	//MessageCode="P108",	//拘束
	[MessageCode("P108")]
	public class Bind : Command {
		public override void Execute(GameManager gm) {
			// Effect at the source cell on the map root, then the sound, then a 0.3 wait.
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("21_EffectBind",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("bindAttack");
			gm.MessageWait(0.3f);
		}
	}
	[MessageCode("P43")]
	public class Sleeping : Command {
		public override void Execute(GameManager gm) {
			gm.m_effectCreator.CreateEffectOnEffectRoot("03_EffectTlapSleepGas",Vector3.one);
			if(gm._playerManager){
				// The sitting state is set with 0.15 before the wait, and the status icon is
				// refreshed only after it.
				gm._playerManager.SetSleep(0.15f);	//座り状態
			}
			gm.MessageWait(0.3f);
			if(gm._playerManager){
				gm._playerManager.UpdateStatusIcon();
			}
		}
	}
	
	//MessageCode="P63",	//回復（薬草）
	[MessageCode("P63")]
	public class HpUp : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("22_EffectHpUp",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("recoveryHp");
			gm.UpdateStatus(0);
			gm.MessageWait(0.2f);
		}
	}
	
	//MessageCode="P97",	//肉
	[MessageCode("P97")]
	public class RecoverSatiety : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("45_EffectSatiety",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("recoveryHp");
			gm.MessageWait(0.2f);
		}
	}
	
	//MessageCode="P116",	//位置入れ替え
	[MessageCode("P116")]
	public class Swaped : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("44_EffectSwap",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			// One swap effect plays at each of the two positions, with a single sound.
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("44_EffectSwap",Data.toPosition.x,Data.toPosition.y,Vector3.one);
			SoundManager.PlaySE("teleport");
			gm.MessageWait(0.5f);
		}
	}
	
	//MessageCode="P121",	//召集
	[MessageCode("P121")]
	public class Convene : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("26_EffectConvene",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("teleport");
			gm.MessageWait(0.3f);
		}
	}
	//MessageCode="P122",	//ノックバック
	[MessageCode("P122")]
	public class Blowback : Command {
		/// <summary>
		/// No wait is queued here. Only eventNo 1 plays the player's damage motion; any other value
		/// shows just the effect and sound.
		/// </summary>
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("30_EffectBlowback",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("bindAttack");
			//eventNo == 0 プレイヤーがノックバックしている
			if(Data.eventNo == 1 && gm._playerManager){
				//eventNo == 1 一体の敵がノックバックしている
				gm._playerManager.SetDamegeMotion();
			}
		}
	}
	
	//MessageCode="P123",	//沈黙
	[MessageCode("P123")]
	public class Silence : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("33_EffectSilence",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("bindAttack");
			//使用者に対してのエフェクト
			gm.MessageWait(0.3f);
		}
	}
	//MessageCode="P124",	//分身斬り
	[MessageCode("P124")]
	public class MultiSlash : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("34_EffectMultiSlash",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("criticalHit");
			//敵に対してのエフェクト
			if(Data.eventNo != 0){
				// The wait runs only when eventNo is nonzero, so with eventNo 0 the slash plays
				// without any wait.
				gm.MessageWait(0.5f);
			}
		}
	}
	
	//MessageCode="P144",	//強攻撃
	[MessageCode("P144")]
	public class StrongAttack : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("41_EffectStrongAttack",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("criticalHit");
			gm.MessageWait(0.3f);
		}
	}
}
