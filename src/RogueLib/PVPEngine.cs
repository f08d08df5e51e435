/*
 * Runs a PVP battle as a Unity component. Awake publishes the single instance, and static rule,
 * team, party and character collections hold the match state that the enemy and player managers
 * share. CreateStage calls Reset, which rebuilds those collections, so rule and character setup,
 * StartRule, UnificationRule and UseBootSkill work on what is added after it. StartStage sets the
 * phase to TURN_START. From then on, each UpdateFrame call steps a phase machine (turn start,
 * enemy decision, attack, move, turn end) until a decision is made, and results leave as commands
 * queued through COMMAND.Helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pellevo.CS;
using Debug = UnityEngine.Debug;

namespace RogueLib
{
  public class PVPEngine : MonoBehaviour
  {
    static PVPEngine instance = null;
    public static PVPEngine Instance { get { return instance; } }
    public static MapManager mapManager;

    public SYSTEM.Data SystemData { get { return systemData; } }
    public MAP.STAGE.Data Stage { get { return stageData; } }

    SYSTEM.Data systemData = new SYSTEM.Data();
    MAP.STAGE.Data stageData = new MAP.STAGE.Data();

    /// <summary>
    /// Rebuilt empty by every Reset, so anything added before ResetGame or CreateStage is
    /// discarded.
    /// </summary>
    public static RoguePVP.Rule rule { get; private set; }
    public static RoguePVP.Teams teams { get; private set; }
    public static RoguePVP.Partys partys { get; private set; }
    public static RoguePVP.Characters characters { get; private set; }


    public static POINT CameraPosition = new POINT();
    /// <summary>
    /// Static, so PVPPlayerManager reaches it as PVPEngine.enemyManager; ResetGame resets this
    /// object rather than replacing it.
    /// </summary>
    public static PVPEnemyManager enemyManager = new PVPEnemyManager();
    public static PVPPlayerManager playerManager = new PVPPlayerManager();
    MAINLOOP mainloopState; //メインのFlowシーケンスから参照される値。MonoBehaviourなので内部変数にアクセスすることは推奨されていない。
    PHASE _phase;
    bool IsFirstTurn;

    public MAINLOOP mainloop
    {
      get { return mainloopState; }
      // Writes are ignored unless the phase is PLAYER_ACTION_DECISION; Start, Pause, Run,
      // PauseFlip and UpdateFrame write the backing field directly and are not limited by this.
      set { if (phase == PHASE.PLAYER_ACTION_DECISION) mainloopState = value; }
    }
    public PHASE phase
    {
      get { return _phase; }
      set { _phase = value; }
    }


    void Awake()
    {
      instance = this;
      systemData.Reset();
    }

    /// <summary>
    /// Runs as a coroutine that yields a frame at a time until ExcelDataManager reports it is
    /// bound, so the MapManager lookup and Reset wait for the data tables; MapManager must be a
    /// child transform with that name.
    /// </summary>
    IEnumerator Start()
    {
      while (!ExcelDataManager.Instance.isBinded) yield return null;

      mapManager = transform.FindChild("MapManager").GetComponent<MapManager>();
      Reset();
      mainloopState = MAINLOOP.RUN;
    }

    void Reset()
    {
      phase = PHASE.NONE;
      stageData.Reset();
      CommandQueueManager.Instance.ClearCommandQueue();
      rule = new RoguePVP.Rule();
      teams = new RoguePVP.Teams();
      partys = new RoguePVP.Partys();
      characters = new RoguePVP.Characters();
    }

    #region [SET PARAMETERS]
    public void ResetGame()
    {
      Reset();

      mapManager.Reset();
      enemyManager.Reset();
      playerManager.Reset();

      COMMAND.Helper.Add(COMMAND.ACTION.RESET);
    }

    public void ResetDungeon()
    {
      // A seed already set is kept; only zero is replaced with Environment.TickCount.
      if (systemData.gameSeed == 0)
        systemData.gameSeed = Environment.TickCount;
    }

    public bool StageLoad(int stageId)
    {
      // Ids are cleared before loading, so a zero stageId or a failed load leaves stageData
      // pointing at no stage.
      stageData.dungeonId = 0;
      stageData.stageId = 0;
      if (stageId == 0) return false;

      if (!mapManager.LoadExcelStage(stageId))
      {
        var errorStr = "not found StageData\tStageLoad\t" + stageId.ToString();
        WebApiManager.Instance.SendLog(errorStr);
        if (Debug.isDebugBuild)
        {
          Debug.LogWarning(errorStr);
          DeployGateSDK.LogDebug(errorStr);
        }
        return false;
      }

      stageData.dungeonId = mapManager.StageData.dungeonId;

      // The stage id comes from what MapManager reports as loaded, not from the argument, and seed
      // and random counter restart at zero.
      stageData.stageId = mapManager.LoadedStageId;
      stageData.seed = 0;
      stageData.randomCounter = 0;

      return true;
    }
    
    public void SetRule(RoguePVP.Rule.BATTLETYPE battleType, RoguePVP.Rule.TURNTYPE turnType, int maxTurn)
    {
      rule.Set(battleType, turnType, maxTurn);
    }

    public bool SetCharacter(int teamNo, int partyNo, MonsterFang fang, bool isLeader)
    {
      // Team, party and character are registered in that order; the method returns false at the
      // first step that gives null and does not attempt the later ones.
      var team = teams.Add(teamNo);
      if (team != null)
      {
        var party = partys.Add(partyNo, teamNo);
        if (party != null)
        {
          var character = characters.Add(fang, partyNo, teamNo, isLeader);
          if (character != null)
          {
            return true;
          }
        }
      }
      return false;
    }
    
    public void SetFormation(int partyNo, RoguePVP.FORMATION.TYPE type)
    {
      partys.SetFormation(partyNo, type);
    }

    public bool SetTakeField(params int[] partyNos)
    {
      // Stops at the first party that SetParty rejects; parties earlier in the list have already
      // been passed to SetParty.
      foreach(var no in partyNos)
      {
        if (!partys.SetParty(partys.Get(no)))
          return false;
      }
      return true;
    }    

    #endregion

    #region [UPDATE]
    /// <summary>
    /// Each call loops through phases until an enemy decision is made, then returns. Example from
    /// TURN_START: TURN_START then ENEMY_ACTION_DECISION, return; the next call runs ENEMY_ATTACK,
    /// ENEMY_MOVE_EXECUTE, TURN_END, TURN_START, ENEMY_ACTION_DECISION, return.
    /// </summary>
    public void UpdateFrame()
    {
      if (phase == PHASE.NONE)
      {
        return;
      }

      // End phases hold the main loop at NONE on every call.
      if (phase == PHASE.EXITGAME || phase == PHASE.GAMEOVER || phase == PHASE.GAMEOVERING)
      {
        mainloopState = MAINLOOP.NONE;
        return;
      }
      
      //コマンドが発動されるまでループ
      while (true)
      {        
        // With this debug flag on, every loop pass records the phase together with the party state
        // text through DuplicationChecker.
        if (Configure.GetBool("Game.DebugPvp.SimurationCheck", false))
          DuplicationChecker.Set(string.Format("{0} {1}", phase, partys.ToString()));

        if (phase == PHASE.TURN_START)
        {
          if (rule.IsEndGame())
          {
            // The same end-of-game command is queued on each of the three GAMEOVER exits in this
            // branch.
            var data = new COMMAND.DATA("P13@");
            COMMAND.Helper.Add(data);
            phase = PHASE.GAMEOVER;
            return;
          }

          // Turn change, recovery and party lookup happen only when the enemy manager reports the
          // turn finished; otherwise only TurnStart(false) runs.
          if (enemyManager.IsEndOfTurn())
          {
            var oldTurnNo = rule.nowTurn;

            // On the first pass TurnChange is skipped, so nowTurn still equals oldTurnNo and the
            // block below does not run: the first turn gets one skill charge and one S19, and no
            // recovery.
            if (IsFirstTurn)
            {
              IsFirstTurn = false;
              enemyManager.TurnSkillCharge();
              SendNewTurnStart();
            }
            else
            {
              rule.TurnChange();
              if (rule.IsEndGame())
              {
                var data = new COMMAND.DATA("P13@");
                COMMAND.Helper.Add(data);
                phase = PHASE.GAMEOVER;
                return;
              }
            }

            // Recovery, a second charge and the new-turn command fire only when TurnChange
            // actually moved nowTurn; a TurnChange that leaves nowTurn unchanged skips them.
            if (oldTurnNo != rule.nowTurn)
            {
              enemyManager.TurnRecovery();
              enemyManager.TurnSkillCharge();
              SendNewTurnStart();
            }

            mapManager.turnStart();

            var party = partys.Get(rule.turnPartyNo);
            if(party == null)
            {
              var data = new COMMAND.DATA("P13@");
              COMMAND.Helper.Add(data);
              phase = PHASE.GAMEOVER;              
              return;
            }
            // The acting party's current character becomes the enemy manager's target for this
            // turn.
            enemyManager.targetPlayNo = party.nowCharacterNo;

            enemyManager.TurnStart(true);
          }
          else
          {
            enemyManager.TurnStart(false);
          }

          SendPhaseStart();
          phase = PHASE.ENEMY_ACTION_DECISION;
        }
        else if (phase == PHASE.ENEMY_ACTION_DECISION)
        {
          // The party is updated before nowCharacterNo is read; that character's searchTargetNo
          // becomes the player manager's targetEnemyNo, which its playerClass lookup uses.
          var party = partys.Get(rule.turnPartyNo);
          party.Update();
          var character = characters.Get(party.nowCharacterNo);

          playerManager.targetEnemyNo = character.searchTargetNo;

          enemyManager.TurnDecision();
          phase = PHASE.ENEMY_ATTACK;          
          // This return ends the frame once a decision is made; ENEMY_ATTACK resumes on the next
          // call.
          return;        
        }

        else if (phase == PHASE.ENEMY_ATTACK)
        {
          enemyManager.TurnExecuteAttack();
          phase = PHASE.ENEMY_MOVE_EXECUTE;
        }
        else if (phase == PHASE.ENEMY_MOVE_EXECUTE)
        {
          enemyManager.TurnExecuteMove();
          phase = PHASE.TURN_END;
        }
        else if (phase == PHASE.TURN_END)
        {
          enemyManager.TurnEnd();
          phase = PHASE.TURN_START;
        }
        else
        {
          // Any other phase leaves the loop: PLAYER_ALLDEAD becomes GAMEOVER, and anything else
          // only writes a debug log.
          break;
        }
      }

      if (phase == PHASE.PLAYER_ALLDEAD)
      {
        phase = PHASE.GAMEOVER;
        return;
      }

      Debug.Log("UpdateFrameから抜けちゃった");
    }

    #endregion
    
    public void ExitGame()
    {
      phase = PHASE.EXITGAME;
    }

    void SendPhaseStart()
    {
      COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S11");
    }

    void SendNewTurnStart()
    {      
      COMMAND.Helper.Add(COMMAND.ACTION.SYSTEM, "S19");
    }

    /// <summary>
    /// A nonzero seed is returned unchanged. Otherwise the stage row is loaded, and its seeds
    /// field, when not empty, is a comma-separated list. One entry is picked with
    /// UnityEngine.Random.Range(0, Length), whose upper bound is exclusive, so for "11,22,33" the
    /// index is 0, 1 or 2. A missing stage returns 0.
    /// </summary>
    public int GetStageSeed(int stageId, int seed = 0)
    {
      if (seed != 0) return seed;

      if (!mapManager.LoadExcelStage(stageId))
      {
        var errorStr = "not found StageData\tGetStageSeed\t" + stageId.ToString();
        WebApiManager.Instance.SendLog(errorStr);
        if (Debug.isDebugBuild) Debug.LogWarning(errorStr);
        return 0;
      }

      if (mapManager.StageData.seeds != string.Empty)
      {
        var seeds = mapManager.StageData.seeds.Split(',');
        return int.Parse(seeds[UnityEngine.Random.Range(0, seeds.Length)]);
      }
      else
        return RogueLib.Random.Utility.NewSeed;
    }

    public string GetStageTitle()
    {
      return mapManager.StageData.stageTitle;
    }

    public int GetFloorNo()
    {
      return mapManager.StageData.floorNo;
    }

    public void UpdateNextStage()
    {
      stageData.stageId = mapManager.NextStageId;
    }

    public bool CreateStage(RogueLib.STRUCT.STAGE stage)
    {
      // Reset rebuilds rule, teams, partys and characters and clears the command queue, so rule
      // and character setup must come after this call.
      Reset();

      stageData.dungeonId = stage.dungeonId;
      stageData.stageId = stage.stageId;
      stageData.seed = stage.seed;
      stageData.randomCounter = stage.randCounter;

      Configure.Condition("Dev", () => Debug.Log("<color=white><b>DungeonId:" + stageData.dungeonId + " StageId:" + stageData.stageId + " Seed:" + stageData.seed + " randomCounter:" + stageData.randomCounter + "</b></color>"));


      if (!mapManager.LoadExcelStage(stageData.stageId))
      {
        var errorStr = "not found StageData\tCreateStage\t" + stageData.stageId.ToString();
        WebApiManager.Instance.SendLog(errorStr);
        if (Debug.isDebugBuild) Debug.LogWarning(errorStr);
        return false;
      }

      // Seeding RogueDataManager's generator with the stored seed and counter before generation
      // makes later draws start from the state recorded in the STAGE values.
      RogueDataManager.Instance.InitializeRandom(stageData.seed, stageData.randomCounter);

      if (!mapManager.CreateStage())
        return false;


      //-----
      var playerCamera = new MAP.Spawn.PlayerCamera();
      playerCamera.generate();
      CameraPosition.Set(mapManager.PlayerStartPosition);
          
      System.GC.Collect();
      //-----

      mapManager.UpdatePlayer();
      return true;
    }

    /// <summary>
    /// Order lists are built only for the two sequential turn types and round robin, from the
    /// parties in GetTurnPartyList; other types leave sequentialCharacterList as GameStart left it.
    /// Characters must already be registered.
    /// </summary>
    public void StartRule()
    {
      rule.GameStart();

      if (rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_COST)
      {
        rule.sequentialCharacterList = characters.SequentialByCost(rule.GetTurnPartyList());
      }
      else if (rule.turnType == RoguePVP.Rule.TURNTYPE.SEQUENTIAL_ENEMYNO)
      {
        rule.sequentialCharacterList = characters.SequentialByEnemyNo(rule.GetTurnPartyList(), out rule.sequentialCharacterList1, out rule.sequentialCharacterList2);
      }
      else if (rule.turnType == RoguePVP.Rule.TURNTYPE.ROUNDROBIN)
      {
        rule.sequentialCharacterList = characters.RoundRobin(rule.GetTurnPartyList());
      }

      rule.UpdateFirstMoveForSequential();
    }

    /// <summary>
    /// For every party, each PvpUnificationRule whose condition holds for all members grants its
    /// soul; the granted numbers replace party.partySoulNo, and their params are summed and added
    /// to each member.
    /// </summary>
    public void UnificationRule()
    {

      var list = partys.FindAlllParty();
      foreach (var party in list)
      {

        var soulNoList = new List<int>();//ユニット魂番号リスト

        var chars = characters.FindInParty(party.partyNo);

        foreach (var dict in PvpUnificationRule.Dict)
        {
          var cond = dict.Value.Cond;

          var isApply = false;

          // Conditions are "KIND:value" with KIND being PROPERTY, driverParam or raceType. isApply
          // is set when some member fails the test, so true means the rule is rejected. A
          // condition without exactly one colon, an unknown KIND or an empty party leaves it
          // false, and the soul is granted.
          var condparams = cond.Split(new char[] { ':' });
          if (condparams.Length == 2)
          {
            if (condparams[0] == "PROPERTY")
            {
              foreach (var chara in chars)
              {
                if (!chara.enemyClass.IsProperty(condparams[1]))
                {
                  isApply = true;
                  break;
                }
              }
            }
            else if (condparams[0] == "driverParam")
            {
              foreach (var chara in chars)
              {
                if (!chara.enemyClass.IsDriverParam(condparams[1]))
                {
                  isApply = true;
                  break;
                }
              }
            }
            else if (condparams[0] == "raceType")
            {
              foreach (var chara in chars)
              {
                if (!chara.enemyClass.IsRaceType(condparams[1]))
                {
                  isApply = true;
                  break;
                }
              }
            }
          }

          if (!isApply)
          {
            soulNoList.Add(dict.Value.PvpSoulNo);
          }
        }

        var paramList = new List<string>();

        party.partySoulNo.Clear();

        foreach (var soulNo in soulNoList)
        {
          // Soul numbers with no PvpSoul entry are dropped from both the params and partySoulNo.
          if (PvpSoul.Dict.ContainsKey(soulNo))
          {
            var soul = PvpSoul.Dict[soulNo];
            paramList.Add(soul.Param);
            party.partySoulNo.Add(soulNo);
          }
        }

        //足して
        var addParam = 0;
        // Params look like "ATK:5,DEF:3", and values with the same key add up, so "ATK:5,DEF:3"
        // and "ATK:2" give ATK 7 and DEF 3. Pieces without exactly one colon or with a non-integer
        // value are skipped.
        var paramDict = new Dictionary<string, int>();
        foreach (var param in paramList)
        {
          var paramary = param.Split(',');
          foreach (var p in paramary)
          {
            var pary = p.Split(new char[] { ':' });
            if (pary.Length == 2)
            {
              if (int.TryParse(pary[1], out addParam))
              {
                if (paramDict.ContainsKey(pary[0]))
                {
                  paramDict[pary[0]] += addParam;
                }
                else
                {
                  paramDict.Add(pary[0], addParam);
                }
              }
            }
          }
        }

        //パーティのメンバーにセットする
        foreach (var character in chars)
        {
          foreach (var para in paramDict)
          {
            character.enemyClass.AddPVPDriverParam(para.Key, para.Value);
          }
        }
      }
    }

    /// <summary>
    /// Rolls each member's fang souls once per call: leaders always pass, and others pass with
    /// fang.Prob through RogueDataManager.Random. The leader test comes first, so leaders take no
    /// random draw, which shifts the draws that follow.
    /// </summary>
    public void UseBootSkill()
    {

      var list = partys.FindAlllParty();
      foreach (var party in list)
      {
        var addpvplist = new Dictionary<int, List<string>>();
        var basichararipvplist = new List<string>();



        var chars = characters.FindInParty(party.partyNo);

        foreach (var character in chars)
        {
          if(character.enemyClass.pvpData.fang == null)
          {
            continue;
          }

          // Every character with a fang gets an entry, so each receives the shared basic bonuses
          // below even when none of its own souls pass.
          if (!addpvplist.ContainsKey(character.enemyNo))
          {
            addpvplist.Add(character.enemyNo, new List<string>());
          }

          foreach (var fang in character.enemyClass.pvpData.fang.PvpSouls)
          {
            if (fang == null) continue;

            // Jewel souls only ever buff their owner and do not set enchantOn.
            if (fang.IsJewel)
            {
              if (character.enemyClass.pvpData.IsLeader)
                addpvplist[character.enemyNo].Add(fang.Param);
              else if (RogueDataManager.Random.Probability(fang.Prob))
                addpvplist[character.enemyNo].Add(fang.Param);

            }
            else if(fang.Target != string.Empty)
            {
              // Targeted souls buff every party member whose attribute matches fang.Target,
              // including the owner if it matches.
              if (character.enemyClass.pvpData.IsLeader || RogueDataManager.Random.Probability(fang.Prob))
              {
                foreach (var chara in chars)
                {
                  if (chara.enemyClass.HasAttribute(fang.Target))
                  {

                    if (!addpvplist.ContainsKey(chara.enemyNo))
                    {
                      addpvplist.Add(chara.enemyNo, new List<string>());
                    }

                    addpvplist[chara.enemyNo].Add(fang.Param);
                  }
                }
                character.enchantOn = true;
              }
            }
            else
            {
              // Souls with no target go to a pool that is added to every character holding an
              // entry.
              if (character.enemyClass.pvpData.IsLeader)
              {
                basichararipvplist.Add(fang.Param);
                character.enchantOn = true;
              }
              else if (RogueDataManager.Random.Probability(fang.Prob))
              {
                basichararipvplist.Add(fang.Param);
                character.enchantOn = true;
              }
            }
          }
        }

        var addParam = 0;
        var basicsoulparamDict = new Dictionary<string, int>();
        foreach (var paramstring in basichararipvplist)
        {
          var paramary = paramstring.Split(',');
          foreach (var p in paramary)
          {
            var pary = p.Split(new char[] { ':' });
            if (pary.Length == 2)
            {
              if (int.TryParse(pary[1], out addParam))
              {
                if (basicsoulparamDict.ContainsKey(pary[0]))
                {
                  basicsoulparamDict[pary[0]] += addParam;
                }
                else
                {
                  basicsoulparamDict.Add(pary[0], addParam);
                }
              }
            }
          }
        }

        // Per character, its own and targeted params are summed and then the pooled basic totals
        // are added; characters with no entry (no fang and not targeted) get nothing, basic
        // bonuses included.
        var paramDict = new Dictionary<int, Dictionary<string, int>>();
        foreach (var pvpdata in addpvplist)
        {

          paramDict.Add(pvpdata.Key, new Dictionary<string, int>());

          foreach (var paramstring in pvpdata.Value)
          {
            var paramary = paramstring.Split(',');
            foreach (var p in paramary)
            {
              var pary = p.Split(new char[] { ':' });
              if (pary.Length == 2)
              {
                if (int.TryParse(pary[1], out addParam))
                {
                  if (paramDict[pvpdata.Key].ContainsKey(pary[0]))
                  {
                    paramDict[pvpdata.Key][pary[0]] += addParam;
                  }
                  else
                  {
                    paramDict[pvpdata.Key].Add(pary[0], addParam);
                  }
                }
              }
            }
          }

          foreach (var para in basicsoulparamDict)
          {
            if (paramDict[pvpdata.Key].ContainsKey(para.Key))
            {
              paramDict[pvpdata.Key][para.Key] += para.Value;
            }
            else
            {
              paramDict[pvpdata.Key].Add(para.Key, para.Value);
            }
          }
        }

        //パーティのメンバーにセットする
        foreach (var character in chars)
        {
          if (paramDict.ContainsKey(character.enemyNo))
          {
            foreach (var para in paramDict[character.enemyNo])
            {
              character.enemyClass.AddPVPDriverParam(para.Key, para.Value);
            }
          }
        }
      }
    }

    /// <summary>
    /// IsFirstTurn makes the first turn skip TurnChange, and setting TURN_START lets UpdateFrame
    /// pass its NONE early return.
    /// </summary>
    public void StartStage()
    {
      IsFirstTurn = true;
      phase = PHASE.TURN_START;
      
    }

    public void PauseFlip()
    {
      // Toggles only between RUN and PAUSE; NONE or any other state is left as it is.
      if (mainloopState == MAINLOOP.RUN) mainloopState = MAINLOOP.PAUSE;
      else if (mainloopState == MAINLOOP.PAUSE) mainloopState = MAINLOOP.RUN;
    }

    public void Pause()
    {
      // Sets the backing field directly, so unlike the mainloop setter it works in any phase.
      mainloopState = MAINLOOP.PAUSE;
    }

    public void Run()
    {
      mainloopState = MAINLOOP.RUN;
    }

    public RogueLib.STRUCT.STAGE GetStageData()
    {
      // Holds the same fields that CreateStage reads, so passing the result back to CreateStage
      // reloads the stage with the same seed and random counter.
      var data = new RogueLib.STRUCT.STAGE()
      {
        dungeonId = stageData.dungeonId,
        stageId = stageData.stageId,
        seed = stageData.seed,
        randCounter = stageData.randomCounter
      };
      return data;
    }

    public int GetMapMaskType()
    {
      return mapManager.StageData.maskType;
    }

    public int GetRoomNo(int x, int y)
    {
      var no = mapManager.mapArray[x, y].roomNo;
      // Door tiles report room 0 even when they carry a room number.
      if (mapManager.mapArray[x, y].isDoorBit != 0) no = 0;
      return no;
    }

    public void ResetInputWait()
    {
    }

    public void RemoveEventWait()
    {
    }
  }
}
