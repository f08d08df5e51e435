/*
 * Holds one shared set of result-screen values with no logic of its own: before and after pairs
 * for scale, experience, gold and a stack item, plus emerald, fangs, home level history, achieved
 * missions and placement names.
 */
using UnityEngine;
using System.Collections.Generic;
using PellevoLib.CS;

public class ResultData : Singleton<ResultData> {

  public class HomeLevel
  {
    public int Level { get; set; }
    public int CostMax { get; set; }
    public int StaminaMax { get; set; }
    public int NextExpTotal { get; set; }
    public int ExpTotal { get; set; }
    public int ImageBase { get; set; }
    public int ImageObject { get; set; }
  }

  public int Scale { get; set; }
  public int ScaleBefore { get; set;}
  public int ScaleAfter { get; set; }
  public List<MonsterFang> Fangs { get; set; }
  public int Exp { get; set; }
  public int ExpBefore { get; set; }
  public int ExpAfter { get; set; }
  public int Gold { get; set; }
  public int ItemGold { get; set; }
  public int GoldBefore { get; set; }
  public int GoldAfter { get; set; }
  public int DungeonId { get; set; }
  /// <summary>
  /// Unlike Fangs, this list is not created in the constructor, so it stays null until assigned.
  /// </summary>
  public List<HomeLevel> HomeLevelHistory;

  public int Emerald = 0;
  public int RewardEmerald = 0;

  public bool DungeonClearPresent = false;
  public int StackItemId = 0;
  public int StackItemDropNum = 0;
  public int StackItemRewardNum = 0;
  public int StackItemBefore = 0;
  public int StackItemAfter = 0;

  public UserData.Mission AchievedMissions;

  public string[] PlacementNames = {};

  /// <summary>
  /// The constructor is private, so no other class can call new ResultData(). It starts Fangs as an
  /// empty list so callers can add to it without a null check.
  /// </summary>
  ResultData()
  {
    Fangs = new List<MonsterFang>();
  }

}
