/*
 * Maps message codes to presentation commands that GameManager runs. Command.Create finds the
 * class registered for a code through its MessageCode attribute, instantiates it and attaches the
 * COMMAND.DATA. Execute then plays effects, refreshes status and asks the GameManager to wait for
 * a given length.
 */
using UnityEngine;
using RogueLib;
using COMMAND = RogueLib.COMMAND;
using PellevoLib.CS;

namespace GameManagerCommandPresentation
{
	/// <summary>
	/// The keys go to RegisterAttribute, and Create looks a class up by one of them; one class can
	/// carry several codes.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class MessageCodeAttribute : RegisterAttribute {
		public MessageCodeAttribute(params string[] keys) : base(keys) {
		}
	}
	
	public abstract class Command {
		/// <summary>
		/// Any exception from lookup, construction or Init is swallowed and null is returned, so an
		/// unknown code gives null instead of throwing; callers must check for null.
		/// </summary>
		public static Command Create(string message_code, COMMAND.DATA data) {
			Command command;
			try {
				command = RegisterAttributeContainer<Command, MessageCodeAttribute>.CreateEmptyObject(message_code);
				command.Init(data);
			} catch (System.Exception) {
				command = null;
			}
			return command;
		}
		
		/// <summary>
		/// Set only through Init, after the object is constructed.
		/// </summary>
		public COMMAND.DATA Data {
			get;
			private set;
		}
		
		public void Init(COMMAND.DATA data) {
			Data = data;
		}
		
		/// <summary>
		/// The base does nothing, so a command without an override, such as Nothing, only carries
		/// its data.
		/// </summary>
		public virtual void Execute(GameManager gm) {
		}
	}
	
	public class Nothing : Command {
	}
	
	//MessageCode="P39",	//メッセージのみ
	//MessageCode="P74",	//通常攻撃を避けた
	//MessageCode="P82",	//ゴールド収集
	//MessageCode="104",	//採掘
	//MessageCode="P105",	//肉を見つける
	//MessageCode="P110",	//闇討ち
	//MessageCode="P111",	//熟睡
	//MessageCode="P115",	//ミラーエスケープ
	//MessageCode="P146",	//結晶化
	[MessageCode("P39","P74","P82","104","P105","P110","P111","P115","P146")]
	public class MessageWaitOnly : Command {
		public override void Execute(GameManager gm) {
			gm.MessageWait(0.6f);
		}
	}
	
	//MessageCode="P52",	//穴に落ちた/罠を踏んだが大丈夫だった
	[MessageCode("P52")]
	public class FailTrap : Command {
		public override void Execute(GameManager gm) {
			// The flag is cleared on the singleton instance rather than through gm, before the
			// wait.
			MonoSingleton<GameManager>.instance.isWarp = false;
			gm.MessageWait(0.6f);
		}
	}
	
	//MessageCode="P36",	//どうか  回復
	[MessageCode("P36")]
	public class MessageWaitOnlyAndStatus : Command {
		public override void Execute(GameManager gm) {
			gm.MessageWait(0.6f);
			// The implicit bool test skips the icon refresh when the player manager is missing or
			// destroyed.
			if(gm._playerManager){
				gm._playerManager.UpdateStatusIcon();
			}
		}
	}
	
	//MessageCode="P86",	//人魚歌声
	//MessageCode="P87",	//人魚歌声２
	//MessageCode="P88",	//人魚歌声３
	//MessageCode="P89",	//人魚歌声４
	//MessageCode="P78",	//攻撃魔法
	//MessageCode="P79",	//回復魔法
	//MessageCode="P142",	//復活魔法
	[MessageCode("P86","P87","P88","P89","P78","P79","P142")]
	public class MiddleMessageWaitOnly : Command {
		public override void Execute(GameManager gm) {
			gm.MessageWait(1f);
		}
	}
	public class UpdateOnly : Command {
		public override void Execute(GameManager gm) {
			// Status is refreshed immediately and again through UpdateStatus(0) before the usual
			// 0.6 wait.
			gm.UpdateStatusNow ();
			gm.UpdateStatus(0);
			gm.MessageWait(0.6f);
		}
	}
	
	//MessageCode="E07",	//射撃攻撃敵
	[MessageCode("E07")]
	public class EnemyShotArrow : Command {
		public override void Execute(GameManager gm) {
			// targetNo indexes both the logic-side enemy list and the scene's enemy objects, so
			// the two must stay in the same order. A null entry skips the animation, but the wait
			// still runs.
			int index = Data.targetNo;
			float elapsed_time = 0.6f;
			EnemyClass ec = RogueLib.EnemyManager.Instance.enemyClasses[index];
			if (ec != null) {
				gm.enemyObjectArray[index].GetComponent<EnemyManager>().SetDirection(ec.direction);
				gm.enemyObjectArray[index].GetComponent<EnemyManager>().SetSpecial();
			}
			gm.MessageWait(elapsed_time);
		}
	}
	
	//MessageCode="E42",	//トレジャーハンター敵
	[MessageCode("E42")]
	public class EnemyStealItem : Command {
		public override void Execute(GameManager gm) {
			EnemyClass ec = RogueLib.EnemyManager.Instance.enemyClasses[Data.targetNo];
			if (ec != null) {
				gm.enemyObjectArray[Data.targetNo].GetComponent<EnemyManager>().SetDirection(ec.direction);
				gm.enemyObjectArray[Data.targetNo].GetComponent<EnemyManager>().SetSpecial();
			}
			gm.MessageWait(1f);
		}
	}
}
