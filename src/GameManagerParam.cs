/*
 * Holds values that survive scene changes as one shared singleton: dungeon and area numbers, a
 * start UUID, the stage's drop fangs, and a table of named speed multipliers and wait times.
 * Assigning SpeedMode rebuilds SpeedValue for that mode and snapshots it into BkupSpeedValue.
 * ChangeSpeed then overrides or adds single entries, and ResetSpeed restores one entry from the
 * snapshot. The private constructor assigns NORMAL, so the table is filled before first use.
 */
using System;
using System.Collections.Generic;

using PellevoLib.CS;
using RogueLib;
using RogueLib.MAP;
using static RogueLib.MAP.Spawn.Enemys;

/// <summary>
/// シーン遷移時に持っていくパラメータをまとめています.
/// </summary>
public class GameManagerParam : Singleton<GameManagerParam>
{
	/// <summary>
	/// ダンジョンID.
	/// </summary>
	public int		DungeonNo;
	/// <summary>
	/// エリアID.
	/// (RogueLibを使用する際に使います)
	/// </summary>
	public int		AreaNo;

	/// <summary>
	/// Selects which preset table the SpeedMode setter builds. Any value other than PVP or HISPEED
	/// gets the NORMAL preset through the default branch.
	/// </summary>
	public enum SPEED_MODE
	{
		NORMAL,
		HISPEED,
		PVP,
	}

	/// <summary>
	/// Stays empty until a caller assigns it.
	/// </summary>
	public String DungeonStartUuid = string.Empty;

	/// <summary>
	/// ゲーム内ステージ情報.
	/// </summary>
	public List<StageDropFang>	StageDropFangs = new List<StageDropFang>();

    /// <summary>
    /// 演出速度の設定（初期値は通常スピードで設定）
    /// </summary>
    public Dictionary<string, float> SpeedValue = new Dictionary<string, float>();
    /// <summary>
    /// Copy of the table as last built by SpeedMode, read only by ResetSpeed.
    /// </summary>
    private Dictionary<string, float> BkupSpeedValue = new Dictionary<string, float>();

    /// <summary>
    /// 演出速度の設定を行う
    /// </summary>
    public SPEED_MODE SpeedMode
    {
		// The property is write-only: the mode itself is not stored, only the table it produces.
		// Clearing first discards every ChangeSpeed override, including keys that no preset
		// defines.
		set {
			SpeedValue.Clear();
	        switch(value){
                case SPEED_MODE.PVP:
					// TimeScale.Game				:	移動速度などの(FPアニメ以外の)演出速度倍率
					// TimeScale.Game.Move			:	移動速度の演出速度倍率
                    SpeedValue.Add("TimeScale.Game"			, 1f);
					// HISPEED and PVP share these faster move scales, while NORMAL keeps all of
					// them at 1.
					SpeedValue.Add("TimeScale.Game.MoveShort"	, 1.2f);
					SpeedValue.Add("TimeScale.Game.MoveLong"	, 1.5f);
					SpeedValue.Add("TimeScale.Game.MoveAuto"	, 2f);

					// マス移動の0.2＝0.2/Move倍に変更
					SpeedValue.Add("TimeWait.Game.playerMoveTime"				, 0.2f);
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx"				, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime"		, 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx"	, 1.41421353816986083984375f);
					// The faster presets cut the per-tile time for long and auto moves to 0.1,
					// against 0.2 in NORMAL.
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime"		, 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx"	, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime"		, 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx"	, 1.00f);

					// These four keys exist only in the PVP preset, so reading them with the
					// indexer in another mode throws KeyNotFoundException.
					SpeedValue.Add("TimeScale.Game.PVP"						, 1.5f);
					SpeedValue.Add("TimeScale.Game.PVP1"					, 1f);
					SpeedValue.Add("TimeScale.Game.PVP2"					, 1.5f);
					SpeedValue.Add("TimeScale.Game.PVP3"					, 2f);

					// MapChipAnimation				:	FPアニメの演出速度倍率
					SpeedValue.Add("TimeScale.MapChipAnimation" , 1f);

					// Game.HitAnimeWaitRate		:	戦闘アニメの秒数倍率
					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate"	, 0.75f);
                    break;
                // HISPEED matches PVP except that it has no PVP keys and keeps HitAnimeWaitRate at
                // 1 instead of 0.75.
                case SPEED_MODE.HISPEED:
					// TimeScale.Game				:	移動速度などの(FPアニメ以外の)演出速度倍率
					// TimeScale.Game.Move			:	移動速度の演出速度倍率
                    SpeedValue.Add("TimeScale.Game"			, 1f);
					SpeedValue.Add("TimeScale.Game.MoveShort"	, 1.2f);
					SpeedValue.Add("TimeScale.Game.MoveLong"	, 1.5f);
					SpeedValue.Add("TimeScale.Game.MoveAuto"	, 2f);

					// マス移動の0.2＝0.2/Move倍に変更
					SpeedValue.Add("TimeWait.Game.playerMoveTime"				, 0.2f);
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx"				, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime"		, 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx"	, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime"		, 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx"	, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime"		, 0.1f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx"	, 1.00f);

					// MapChipAnimation				:	FPアニメの演出速度倍率
					SpeedValue.Add("TimeScale.MapChipAnimation" , 1f);

					// Game.HitAnimeWaitRate		:	戦闘アニメの秒数倍率
					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate"	, 1f);
                    break;
                default:
					// TimeScale.Game				:	移動速度などの(FPアニメ以外の)演出速度倍率
					// TimeScale.Game.Move			:	移動速度の演出速度倍率
                    SpeedValue.Add("TimeScale.Game"			, 1f);
					SpeedValue.Add("TimeScale.Game.MoveShort"	, 1f);
					SpeedValue.Add("TimeScale.Game.MoveLong"	, 1f);
					SpeedValue.Add("TimeScale.Game.MoveAuto"	, 1f);

					// マス移動の0.2＝0.2/Move倍に変更
					SpeedValue.Add("TimeWait.Game.playerMoveTime"				, 0.2f);
					SpeedValue.Add("TimeWait.Game.playerMoveTimeEx"				, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTime"		, 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveShort.playerMoveTimeEx"	, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTime"		, 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveLong.playerMoveTimeEx"	, 1.41421353816986083984375f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTime"		, 0.2f);
					SpeedValue.Add("TimeWait.Game.MoveAuto.playerMoveTimeEx"	, 1.41421353816986083984375f);

					// MapChipAnimation				:	FPアニメの演出速度倍率
					SpeedValue.Add("TimeScale.MapChipAnimation" , 1f);

					// Game.HitAnimeWaitRate		:	戦闘アニメの秒数倍率
					SpeedValue.Add("TimeWait.Game.HitAnimeWaitRate"	, 1f);
                    break;
	        }
			// The copy constructor takes a separate snapshot, so later ChangeSpeed writes to
			// SpeedValue leave the backup unchanged.
			BkupSpeedValue = new Dictionary<string, float>(SpeedValue);
		}
	}

    /// <summary>
    /// Overwrites an existing entry or adds a new one. The change lasts until the next SpeedMode
    /// assignment rebuilds the table.
    /// </summary>
    public void ChangeSpeed(string name, float value)
    {
		if(SpeedValue.ContainsKey(name)){
    	    SpeedValue[name] = value;
			return;
		}
		SpeedValue.Add(name, value);
	}

    public void ResetSpeed(string name)
    {
		// Keys missing from the snapshot, such as ones added only through ChangeSpeed, keep their
		// current value.
		if(BkupSpeedValue.ContainsKey(name)){
    	    SpeedValue[name] = BkupSpeedValue[name];
		}
	}

	private GameManagerParam()
	{
		// Makes SpeedValue and BkupSpeedValue hold the NORMAL preset from construction on.
		SpeedMode = SPEED_MODE.NORMAL;
	}
}
