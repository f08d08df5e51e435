/*
 * Further message-code commands for room reveal, form change, kill bonuses, turn end and direct
 * player moves. Besides effects and sounds, several of them update GameManager status using
 * Data.itemNo. Others drive singletons such as the kill-bonus and fang-medal managers.
 */
using UnityEngine;
using RogueLib;
using PLAYER = RogueLib.PLAYER;
using PellevoLib.CS;

namespace GameManagerCommandPresentation
{
	//MessageCode="P141",	//防御魔法で戦闘ダメージを受けなかった
	[MessageCode("P141")]
	public class ElementProtected : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("19_EffectDefenseUp",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("protected");
			gm.MessageWait(0.2f);
		}
	}
	//MessageCode="P145",	//睡眠爆弾
	[MessageCode("P145")]
	public class SleepBomb : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("55_EffectMushroomGas",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("trapExplosion");
			gm.MessageWait(0.6f);
		}
	}
	//MessageCode="P62",	//68混乱の罠、10%床落ち  混乱
	[MessageCode("P62")]
	public class Confused : Command {
		public override void Execute(GameManager gm) {
			MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("37_EffectConfuse",Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			SoundManager.PlaySE("trapPitfall");
			gm.MessageWait(0.6f);
		}
	}
	//MessageCode="P77",	//エンカウント　呼ぶ
	[MessageCode("P77")]
	public class SoulInvoke : Command {
		public override void Execute(GameManager gm) {
			// eventNo 0 shows the summon effect; any other value shows the map effect instead.
			if(Data.eventNo == 0){
				//魔物招来エフェクト表示
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("35_EffectSoulInvoke",Vector3.one);
			}else{
				//魔物招来地図エフェクト表示
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("36_EffectSoulMap", Vector3.one);
			}
			gm.MessageWait(0.3f);
		}
	}
	
	//MessageCode="P94",	//新しい部屋
	//MessageCode="P94A",	//複数部屋
	[MessageCode("P94","P94A")]
	public class NewRoom : Command {
		public override void Execute(GameManager gm) {
			if(gm.m_effectCreator != null){
				// Builds the room effect from three positions and skips it when the effect creator
				// is missing. Status, wait, sound and door setup still run, and the doors are set
				// last.
				gm.m_effectCreator.MakeNewRoom(Data.fromPosition.x,Data.fromPosition.y,Data.toPosition.x,Data.toPosition.y,Data.exPosition.x,Data.exPosition.y);
			}
			gm.UpdateStatus(Data.itemNo);
			gm.MessageWait(0.2f);
			SoundManager.PlaySE("newRoomEffect");
			gm.SetNewRoomDoors();
		}
	}
	//MessageCode="P95",	//通路開通
	[MessageCode("P95")]
	public class NewAisle : Command {
		public override void Execute(GameManager gm) {
			// Only status and sound are updated here, with no wait, unlike NewRoom.
			gm.UpdateStatus(Data.itemNo);
			SoundManager.PlaySE("newRoom");
		}
	}
	
	//MessageCode="P96",	//フォーム変更
	[MessageCode("P96")]
	public class FangBursted : Command {
		public override void Execute(GameManager gm) {
			// targetNo and itemNo go to the burst cut-in before the status refresh and the wait.
			gm.medalManager.MakeCutinBurst(Data.targetNo,Data.itemNo);
			SoundManager.PlaySE("fangBurst");
			gm.UpdateStatus(0);
			gm.MessageWait(0.6f);
		}
	}
	
	//MessageCode="P120",	//ターン終了
	[MessageCode("P120")]
	public class TurnEnd : Command {
		public override void Execute(GameManager gm) {
			//キルカウントが０
			if(RogueLib.PlayerManager.Instance.playerClass.killCountInTurn == 0){
				// The kill-bonus display is cleared only when a turn ends with no kills; otherwise
				// it is left as is.
				MonoSingleton<KillBonusManager>.instance.Clear();
			}
		}
	}
	//MessageCode="P109",	//キルボーナス
	[MessageCode("P109")]
	public class KillBonus : Command {
		public override void Execute(GameManager gm) {
			// itemNo is cast to the kill type, and a value of 1 skips the display; burst points
			// are updated either way.
			if(Data.itemNo != 1){
				MonoSingleton<KillBonusManager>.instance.Display((PLAYER.DATA.KILLTYPE)Data.itemNo, Data.targetNo, Data.eventNo);
			}
			MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(false);	//発動可能状態になったかも。でもモーションでは変身しない
		}
	}
		//貫通バグがあるので直で移動させる処理
	//MessageCode="P148",	//貫通ラインのプレイヤー移動
	[MessageCode("P148")]
	public class MovePlayerDirect : Command {
		public override void Execute(GameManager gm) {
			// Moves the player straight to toPosition with false, and a nonzero itemNo also plays
			// the damage motion.
			gm.UpdateMapPlayer(Data.toPosition, false);
			//ダメージ
			if(Data.itemNo != 0 && gm._playerManager) gm._playerManager.SetDamage(-1, false);
		}
	}
}
