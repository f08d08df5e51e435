/*
 * Tracks which unit in PVPEngine.enemyManager the player side currently acts as (targetEnemyNo,
 * set by PVPEngine in each decision phase) and resolves it to an EnemyClass. KilledEnemy credits
 * the kill, marks the unit dead and queues sound and message commands, and IfDefenseCriticalHit
 * rolls a critical hit from Excel and driver-param rates.
 */
using System;
using UnityEngine;
using RogueLib;
using RogueLib.COMMAND;

namespace RogueLib
{
  public sealed class PVPPlayerManager
  {
    //シングルトンインスタンス
    private static PVPPlayerManager instance;
    public static PVPPlayerManager Instance { get { return instance; } }

    int enemyNo;
    public int targetEnemyNo
    {
      get
      {
        return enemyNo;
      }

      set
      {
        enemyNo = value;
      }
    }

    public PVPPlayerManager()
    {
      // The constructor publishes the new object as Instance, so the most recently constructed
      // manager wins; PVPEngine constructs one in a static field.
      instance = this;
      enemyNo = 0;
    }

    public EnemyClass playerClass
    {
      get { return PVPEngine.enemyManager.FindEnemy(enemyNo); }
    }

    public void Reset()
    {
      enemyNo = 0;
    }

    public void KilledEnemy(int enemyNo, bool normalFlag, bool killByPlayer = true)
    {
      // The dead unit is fetched before Dead is called, and the kill is counted on the current
      // playerClass.
      var deadEnemy = PVPEngine.enemyManager.enemyClasses[enemyNo];

      playerClass.pvpData.killCountUp();
      PVPEngine.enemyManager.Dead(enemyNo);

      Helper.AddSE(deadEnemy.ExcelData.deadSoundName);

      // Message id defaults to P04 and is replaced by the Destroy entry of the dead unit's Message
      // driver params.
      string messageNo = "P04";
      var messageParam = deadEnemy.GetDriverParam("Message");
      if (messageParam.ContainsKey("Destroy"))
      {
        messageNo = messageParam["Destroy"];
      }

      // Units with a ROCK driver param queue P117 with their name, run on-death skill checks and
      // return without the normal message.
      if (deadEnemy.IsContainsDriverParam("ROCK"))
      {
        //タイルスーパーポジションの岩とか砂時計とかマニュアル化されてない死ぬときのメッセージがここ
        var data1 = new COMMAND.DATA("P117", "{\"0\":\"" + deadEnemy.Name + "\"}");

        data1.targetNo = enemyNo;

        COMMAND.Helper.Add(data1);

        //死んで発動するスキルもここ

        playerClass.CheckSkillOnDie(deadEnemy);

        return;
      }

      //通常終了
      var data = new COMMAND.DATA(ACTION.NONE, "P04", "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName(deadEnemy.excelId) + "\"}", string.Empty);

      // dataYml carries the chosen message id and an addTime of 3000.
      data.dataYml = "{\"messageId\":\"" + messageNo + "\",\"addTime\":3000}";

      data.targetNo = enemyNo;
      data.FromToDirection(playerClass.position, deadEnemy.position, playerClass.direction);
      COMMAND.Helper.Add(data);
    }

    public bool IfDefenseCriticalHit(EnemyClass enemy, int enemyexcelId)
    {
      var enemyData = ExcelDataManager.Instance.GetEnemyData(enemyexcelId);

      var ret = true;

      //クリティカルダメージ率
      int rate = enemyData.criticalHitRate;

      //クリティカル率の上昇
      int level = enemy.GetDriverParamValue<int>("CRITICAL_RATE", 0);
      // Rate is the Excel criticalHitRate for enemyexcelId plus the CRITICAL_RATE driver param on
      // enemy (0 if absent); for example, 5 + 3 gives Probability(8).
      rate += level;

      if (ret && RogueDataManager.Random.Probability(rate)) return true;
      return false;
    }

  }
}
