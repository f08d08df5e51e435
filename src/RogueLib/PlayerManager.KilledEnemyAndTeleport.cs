/*
 * Applies the player-side effects of combat and movement in a roguelike floor: swapping places
 * with an enemy, recomputing stats from equipped fangs, handling an enemy's death, brave-chain
 * skills, item drops, teleports, explosion damage, enemy revival and dice-rolled damage. The
 * methods change playerClass, MapManager.Instance (mapArray, itemDict, roomDict) and
 * EnemyManager.Instance.enemyClasses right away. Messages, sounds and effects are not shown
 * directly; they are queued in order through COMMAND.Helper (Add, AddSE, Do) for later playback.
 * KilledEnemy is the hub of kill handling: explosionDamage and EnemyDamage call it when a target
 * dies, and it calls AddBraveChain, dropEnemyItem, CheckSkillOnDie and CheckBraveSkill.
 * SwapPlayerEnemy and the Lua entry fall back on the random positionTeleport, which picks a cell
 * and hands it to the coordinate overload that actually moves the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PellevoLib.CS;




namespace RogueLib
{
/// <summary>
/// Player管理クラス
/// </summary>
public partial class PlayerManager
{
    /// <summary>
    /// 敵swap処理
    /// </summary>
    /// <param name="enemyNo">敵番号</param>
    public void SwapPlayerEnemy( int enemyNo )
    {
        // enemyNo indexes enemyClasses directly, so it must be a valid slot; the same number is
        // later used as the command target.
        EnemyClass target = EnemyManager.Instance.enemyClasses[ enemyNo ];

        // The enemy's cell is copied into a fresh POINT before MoveEnemy runs, so the player's
        // destination is kept whatever the move does to target.position.
        var playerPos = new POINT();
        playerPos.Set( target.position );

        // The enemy takes the player's current cell first; the player is then placed on the saved
        // copy, which completes the exchange.
        MapManager.Instance.MoveEnemy( target, playerClass.position );
        playerClass.position.Set( playerPos );
        // inRoomNo is read from the destination cell; a roomNo of 0 is treated below as not being
        // in a room.
        playerClass.inRoomNo = MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].roomNo;
        MapManager.Instance.UpdatePlayer();

        COMMAND.Helper.AddSE( "effectTeleport" );

        // The MOVEPLAYER command is built while saveNewPosition and saveNewDirection still hold
        // their previous values, because saveNewPosition is only overwritten two steps later.
        var command = new COMMAND.DATA( COMMAND.ACTION.MOVEPLAYER );
        command.FromToDirection( playerClass.position, playerClass.saveNewPosition, playerClass.saveNewDirection );
        COMMAND.Helper.Add( command );

        // Binding counters on both sides are cleared, so neither the player nor the swapped enemy
        // stays bound after the exchange.
        playerClass.bindRateCount = 0;
        target.bindRateCount = 0;

        playerClass.saveNewPosition.Set( playerPos );
        playerClass.isMoved = true;

        // プレイヤーが入れない場所に入れ替わった場合、ランダムテレポートする
        if ( !MapManager.Instance.FloorIsWalkable( playerClass.position ) )
        {
            // This message is queued before the teleport. positionTeleport(true) then picks
            // another cell and queues its own message, or its failure message if no cell
            // qualifies.
            COMMAND.Helper.Add( "P40" );
            positionTeleport( true ); 
        }

        // 入れ替わった相手が部屋にいたら入る
        if ( MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].roomNo != 0
             && MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].isDoorBit == 0 )
        {
            // Checks run on the player's final position, so after a fallback teleport they use the
            // new cell and the inRoomNo that the teleport set. The room path needs a non-zero room
            // number that is not a door; doors and corridors go to CheckNewAisle.
            bool monsterHouseFlag = MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].isMonsterHouseBit == 0 ? false : true;
            CheckNewRoom( playerClass.inRoomNo, monsterHouseFlag );
        }
        else
        {
            CheckNewAisle( playerClass.position.x, playerClass.position.y );
        }
    }

    /// <summary>
    /// 何かを変更した時のパラメータ再計算
    /// </summary>
    public void calcEquipPlayer()
    {
        // Totals are built from zero on every call, so the result depends only on the fangs
        // equipped now, plus adjust.maxHP for HP.
        int hitPoint = 0;
        int attack = 0;
        int defense = 0;

        // 属性リセット
        for ( int i = 0; i < 8; i++ )
        {
            // All eight element slots go back to 100 before UpdateElement runs further down, so
            // leftover modifiers from unequipped fangs do not carry over.
            playerClass.elementAttack[i] = 100;
            playerClass.elementDefense[i] = 100;
        }

        // 剣パラメータ計算
        foreach ( PLAYER.FANG fang in playerClass.equippedFangs )
        {
            // Empty slots and slots whose fang data is null add nothing.
            if ( fang == null )
            {
                continue;
            }

            if ( fang.fang == null )
            {
                continue;
            }

            // A bursted fang adds its BurstedHp instead of Hp. For example, an intact fang with Hp
            // 30 and a bursted one with BurstedHp 10 give hitPoint 40 before adjust.maxHP is
            // added.
            hitPoint += fang.bursted == false ? fang.fang.Hp : fang.fang.BurstedHp;
            attack += fang.fang.Attack;
            defense += fang.fang.Defense;
        }

        // adjustに記載されている値を加算
        playerClass.MaxHitPoint = hitPoint + playerClass.adjust.maxHP;

        // Attack and defense are the plain sums over the equipped fangs, with no adjust term.
        playerClass.attack = attack;
        playerClass.defense = defense;

        // Current HP is clamped when the maximum drops. For example, max 50 falling to 40 with
        // hitPoint 45 leaves hitPoint 40; HP is never raised here.
        if ( playerClass.hitPoint >= playerClass.maxHitPoint )
        {
            playerClass.hitPoint = playerClass.maxHitPoint;
        }
        playerClass.UpdateElement();
        MonoSingleton<PlayerDispManager>.instance.UpdateSword();
        
        // ブレイブ最大値の計算
        int maxBrave = 0;
        // The brave maximum is the sum of BraveGuage over slots whose fang data is present.
        foreach (PLAYER.FANG fang in playerClass.equippedFangs)
        {
            if (fang.fang!=null)
            maxBrave += fang.fang.BraveGuage;
        }
        
        // The summed value is passed as the default to Configure.GetInt, so a value configured
        // under this key takes its place.
        maxBrave = Configure.GetInt("tester.DebugBraveMax", maxBrave);
        playerClass.maxBraveGuage = maxBrave;
    }

    /// <summary>
    /// 敵を倒した時(lua用)
    /// </summary>
    /// <param name="enemyNo">敵番号</param>
    public void KilledEnemyFromLua( int enemyNo )
    {
        // Lua kills are always handled as normal kills by the player, so gold, fang and items are
        // awarded.
        KilledEnemy( enemyNo, true, true );
    }

    /// <summary>
    /// 敵を倒した時
    /// </summary>
    /// <param name="enemyNo">敵番号</param>
    /// <param name="normalFlag">通常撃破フラグ</param>
    /// <param name="killByPlayer">倒したのがPlayerかどうか</param>
    public void KilledEnemy( int enemyNo, bool normalFlag, bool killByPlayer = true )
    {
        // The reference is taken before Dead is called; the rest of the method still reads this
        // object's experience, gold, drops and position.
        EnemyClass target = EnemyManager.Instance.enemyClasses[ enemyNo ];

        EnemyManager.Instance.Dead( enemyNo );
        // The direction lock is released on every kill, including the ROCK path that returns
        // early.
        playerClass.isLockDirectionFlag = false; // ムラマサ

        COMMAND.Helper.AddSE( target.ExcelData.deadSoundName );

        // A samurai gains one brave-chain point per kill, before any reward or message is queued.
        if (isSamurai())
        {
            AddBraveChain();
        }

        // NotREWORD hides the experience message and the coin message, but experience and gold are
        // still added.
        bool expDisp = true;
        bool needEnemyDeadMessage = true;
        string dieMessageId = "P04";
        if ( target.IsDriverParam( "NotREWORD" ) )
        {
            expDisp = false;
            needEnemyDeadMessage = false;
        }

        // A Destroy entry under the Message driver parameter replaces the death message id. It
        // also stops the kill count at the P04 check further down.
        Dictionary<string, string> dyingMessage = target.GetDriverParam( "Message" );
        if ( dyingMessage.ContainsKey( "Destroy" ) )
        {
            dieMessageId = dyingMessage[ "Destroy" ];
        }

        // ロック撃破の場合はModelのロード数などが違うので、専用のコマンドを出す
        if ( target.IsContainsDriverParam( "ROCK" ) )
        {
            var temp = new COMMAND.DATA( "P117", "{\"0\":\"" + target.Name + "\"}" );
            temp.targetNo = enemyNo;
            COMMAND.Helper.Add( temp );
            playerClass.killCountInTurn++;
            calcKillBonus(target.haveExperience);
            if (target.IsLastAttackedPlayer)
            {
                CollectInvokePskills("on_kill",-1,null,target,null);
            }
            if ( !this.playerClass.IsDead )//死ぬと処理に意味がなくなるので
            {
                CheckSkillOnDie( target );
            }
            CheckBraveSkill();
            return;
        }

        // The command text is the default P04 with the enemy's name. The message id actually
        // chosen, and an addTime of 3000, travel in dataYml.
        var command = new COMMAND.DATA(COMMAND.ACTION.NONE, "P04", "{\"0\":\"" + ExcelDataManager.Instance.GetEnemyName( target.excelId ) + "\"}", string.Empty);
        command.dataYml = "{\"messageId\":\"" + dieMessageId + "\",\"addTime\":3000}";
        command.targetNo = enemyNo;
        // On a normal kill of a fang carrier, the command carries the fang number in itemNo.
        // eventNo is 1 when that fang has plus values and 0 when it does not.
        if ( normalFlag == true && target.haveFangNo > 0 )
        {
            command.itemNo = target.haveFangNo;
            command.eventNo = target.IsFangHasPlusValue == false ? 0 : 1;
        }
        command.FromToDirection( this.playerClass.position, target.position, playerClass.direction );
        COMMAND.Helper.Add( command );

        // The kill counter only advances when no Destroy override changed the message id.
        if ( dieMessageId == "P04" )
        {
            playerClass.CountupKilledEnemy();
        }

        // 剣を全て破壊している場合は経験値倍増
        bool isAllBursted = true;
        // Only the first three slots are checked. A slot counts against the bonus only when it
        // holds a fang that is not bursted, so empty slots count as bursted; three empty slots
        // also get the bonus.
        for ( int i = 0; i < 3; i++ )
        {
            if ( playerClass.equippedFangs[ i ].bursted == false && playerClass.equippedFangs[ i ].fang != null )
            {
                isAllBursted = false;
            }
        }
        // The multiplier is 1.5 by default, or the configured Game.AllBurstedExpBonus, and 1
        // otherwise.
        var bonus = isAllBursted ? Configure.GetFloat("Game.AllBurstedExpBonus", 1.5f) : 1f;

        // 経験値の獲得       
        int exp = playerClass.AddExperience( (int)( target.haveExperience * bonus * playerClass.expRate ) );
        if ( exp > 0 )
        {
            if ( expDisp == true )
            {
                command = new COMMAND.DATA(COMMAND.ACTION.NONE, "P05", "{\"0\":\"" + exp + "\"}", string.Empty );
                command.FromDirection( playerClass.position, playerClass.direction );
                COMMAND.Helper.Add( command );
            }
        }

        // Gold is only awarded on normal kills. Whatever AddGold returns decides the message, and
        // the S13 notification is queued even when NotREWORD suppressed the coin message.
        if ( normalFlag == true && target.gold > 0 )
        {
            var got = playerClass.AddGold( target.gold );
            if ( got > 0 )
            {
                if ( needEnemyDeadMessage == true )
                {
                    COMMAND.Helper.AddSE( "getCoin" );
                    command = new COMMAND.DATA( "P15", "{\"0\":\"" + got + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );
                }
                COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");
            }
        }

        //魔界蔵で１ゴールド
        if (isHellHeim)
        {
            // One extra gold is granted whenever isHellHeim is set, on normal and non-normal kills
            // alike. The return value is ignored, so the notification is always queued.
            playerClass.AddGold(1);
            COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");
        }

        // 剣を拾う
        if ( normalFlag == true && target.haveFangNo > 0 )
        {
            // A carried fang goes straight into getFangs with its level and plus stats on normal
            // kills; it is not placed on the map.
            playerClass.fang++;
            playerClass.getFangs.Add( new MAP.Spawn.Enemys.DropFangs()
            {
                EnemyId = target.haveFangNo,
                Level = target.haveFangLevel,
                PlusHp = target.haveFangPlusHp,
                PlusAttack = target.haveFangPlusAttack,
                PlusDefense = target.haveFangPlusDefense,
            } );
            command = new COMMAND.DATA( "P71" );
            command.itemNo = target.haveFangNo;
            command.FromDirection( playerClass.position, playerClass.direction );
            COMMAND.Helper.Add( command );
            COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");
        }

        // アイテムの獲得
        int itemNo = target.haveItemNo;
        if ( itemNo != 0 )
        {
            dropEnemyItem( target.position, itemNo, normalFlag );
        }
        playerClass.killCountInTurn++;
        calcKillBonus(target.haveExperience);
        // Drain and on_kill skills are skipped once the player is dead. Drain also needs the
        // player to have struck last, no NotDrain parameter and HP below the maximum.
        if (!this.playerClass.IsDead )//死ぬと処理に意味がなくなるので
        {
            if (target.IsLastAttackedPlayer)
            {
                CollectInvokePskills("on_kill",-1,null,target,null);
            }

            if (!target.IsContainsDriverParam("NotDrain") && target.IsLastAttackedPlayer && playerClass.hitPoint < playerClass.maxHitPoint)//Last attacked is need check for Saenojikan
            {
                // 生き血エンチャント対応
                int drain = 0;
                string frontName = string.Empty;
                string skillName = string.Empty;
                // Drain percentages from every KILLDRAIN fang are added together, with bursted
                // fangs using BurstPow. The names shown are those of the last matching fang in
                // slot order.
                foreach ( PLAYER.FANG fang in playerClass.equippedFangs )
                {
                    if ( fang != null && fang.fang != null && fang.fang.PSkill != null && fang.fang.PSkill.Param == "KILLDRAIN" )
                    {
                        if ( fang.bursted == true )
                        {
                            drain += fang.fang.PSkill.BurstPow;
                        }
                        else
                        {
                            drain += fang.fang.PSkill.Pow;
                        }
                        frontName = fang.fang.Name;
                        skillName = fang.fang.PSkill.Name;
                    }
                }
                if ( drain > 0 )
                {
                    // The drain is a truncated percentage of maximum HP, capped at the missing HP.
                    // For example, max 120 and drain 5 give 6; with hitPoint 117 it is cut to 3.
                    int drainValue = playerClass.maxHitPoint * drain / 100;
                    if ( playerClass.hitPoint + drainValue > playerClass.maxHitPoint )
                    {
                        drainValue = playerClass.maxHitPoint - playerClass.hitPoint;
                    }
                    playerClass.hitPoint += drainValue;
                    //発動を演出する
                    soulInvoke(frontName, skillName, null);
                    //HP吸収確定発動
                    COMMAND.Helper.Add( "P147", "{\"0\":\"" + playerClass.name + "\",\"1\":\"" + drainValue.ToString() + "\"}" );                    
                }
            }
        }

        // 岩対応
        MapManager.Instance.ExecuteEventCommandForEnemyDead( target.position.x, target.position.y, target.excelId );

        //死ぬと処理に意味がなくなるので
        if ( !this.playerClass.IsDead )
        {
            CheckSkillOnDie( target );
        }
        // Brave skills are checked last, after all rewards, and even when the player has died.
        CheckBraveSkill();
    }

    /// <summary>
    /// For a samurai, runs each on_brave_zone skill whose need_brave is at most braveChainCount.
    /// For every cell its Scope finds from the player's position and facing, it rolls skill.Prob,
    /// or always passes when Game.DebugAlwaysInvokeSoul is set; the roll happens before the enemy
    /// check, so empty cells also use up rolls. Cells without an enemy number or enemy object are
    /// skipped. The first hit for each skill, since invoked is reset per skill, shows the P181
    /// message and queues the sound and visual once. Every hit executes the skill on that single
    /// cell.
    /// </summary>
    private void CheckBraveZoneSoul()
    {
        if (isSamurai())
        {
            bool invoked = false;
            foreach (var rslt in CollectSkills("on_brave_zone", -1))
            {
                invoked = false;
                var skill = rslt.Special;
                if (playerClass.braveChainCount < rslt.Param.GetOrDefault("need_brave", 0))
                {
                    continue;
                }
                var mm = MapManager.Instance;
                foreach (var pos in skill.Scope.FindTargets(playerClass.position, playerClass.direction))
                {
                    if (RogueDataManager.Random.Probability(skill.Prob)
                        || Configure.GetBool("Game.DebugAlwaysInvokeSoul", false))
                    {
                        var enemyNo = mm.mapArray[pos.x, pos.y].enemyNo;
                        if (enemyNo == 0) continue;
                        var obj = GameManager.instance.enemyObjectArray[enemyNo];
                        if (obj == null) continue;
                        if (!invoked)
                        {
                            invoked = true;
                            SpecialUtil.ShowMessage("P181", new string[] { rslt.Fang.Name, rslt.Fang.PSkill.Name });
                            COMMAND.Helper.Do(() =>
                            {
                                SoundManager.PlaySE("zone_soul");
                                MonoSingleton<PlayerDispManager>.instance.SkillSquarePlayer();
                                return 0;
                            });
                        }
                        skill.Execute(playerClass.position, new List<POINT>() { pos }, playerClass.direction);
                    }
                }
            }
        }
    }

    private void CheckBraveSkill()
    {
        // The three per-turn flags are snapshotted so that the predicate judges every skill by its
        // state before this call. Flags set in the callback below only block skills on later calls
        // in the same turn; r.Index must fall within the three-element array.
        var backupBraveSkillsInTurn = new bool[3];
        playerClass.braveSkillsInTurn.CopyTo(backupBraveSkillsInTurn, 0);
        if (isSamurai())
        {
            Predicate<CollectSkillsResult> pred = r =>
            {
                // A skill qualifies when it has not fired yet this turn and the current chain
                // count reaches its need_brave, which defaults to 0.
                return (!backupBraveSkillsInTurn[r.Index]) && (playerClass.braveChainCount >= r.Param.GetOrDefault("need_brave", 0));
            };
            CollectInvokePskills("on_brave_chain", -1, pred, null, r =>
            {
                // The real flag is set when the skill fires, which keeps it from firing again
                // until the flags are reset elsewhere.
                playerClass.braveSkillsInTurn[r.Index] = true;
                SpecialUtil.ShowMessage("P180", new string[] { r.Fang.Name, r.PassiveSkill.Name });
                COMMAND.Helper.Do(() =>
                {
                    SoundManager.PlaySE("brave_skill");
                    MonoSingleton<PlayerDispManager>.instance.SetSlash();
                    MonoSingleton<PlayerDispManager>.instance.ZoneSoulSquarePlayer();
                    return 0;
                });
            });
        }
    }

    public void AddBraveChain(int n=1)
    {
        playerClass.braveChainInTurn = true;
        // The chain is clamped to maxBraveGuage. For example, max 5, count 4 and n 2 give 5, and n
        // beyond the cap adds nothing more.
        playerClass.braveChainCount = Math.Min(playerClass.maxBraveGuage, playerClass.braveChainCount + n);
        // Count and bonus are captured now, so the delayed animation shows the values from this
        // call even if later calls change them.
        var count = playerClass.braveChainCount;
        var bonus = playerClass.braveChainBonus();
        COMMAND.Helper.Do(() =>
        {
            MonoSingleton<PlayerDispManager>.instance.AttackSquarePlayer();
            SoundManager.PlaySE("brave_charging");
            BraveChainGuage.instance.Show();
            // The frame stamp orders competing animations. A tween that finishes after the gauge
            // was written at an equal or later frame leaves the gauge alone.
            int now = Time.frameCount;
            var obj = MonoSingleton<PlayerDispManager>.instance.flyingBraveCharge;
            // The flying charge sprite starts 0.3 seconds after the queued step runs. It travels
            // from 80 units above the player display to the gauge ball for the new count, with
            // balls indexed from 0, so count 3 targets Balls[2].
            MonoSingleton<GameEffectCreator>.instance.Delay(0.3f, () =>
            {
                var chargeSprite = UnityEngine.Object.Instantiate(obj.gameObject) as GameObject;
                var from = MonoSingleton<PlayerDispManager>.instance.transform.TransformPoint(new Vector3(0, 80));
                var to = BraveChainGuage.instance.Balls[count - 1].transform.position;
                chargeSprite.transform.parent = GameManager.instance._UIEffectRoot.transform;
                chargeSprite.transform.localScale = Vector3.one;
                chargeSprite.transform.position = from;
                chargeSprite.SetActive(true);
                var tween = chargeSprite.GetComponent<TweenPosition>();
                tween.worldSpace = true;
                tween.from = from;
                tween.to = to;
                tween.onFinished.Add(new EventDelegate(() =>
                {
                    SoundManager.PlaySE("brave_charged");
                    GameEffectCreator.instance.CreateEffectOnParent("Effect162_ChargeBrave", BraveChainGuage.instance.gameObject, (e) =>
                    {
                        e.transform.position = to;
                    });
                    GameObject.DestroyObject(chargeSprite);
                    BraveChainGuage guage = BraveChainGuage.instance;
                    // The strict comparison means that when two charges start in the same frame,
                    // whichever tween finishes first writes the gauge and the other is ignored.
                    if (guage.LastChangedAt < now)
                    {
                        guage.Guage = count;
                        guage.AttackBonus = bonus;
                        guage.LastChangedAt = now;
                    }
                }));
                // gearLock is activated when the sprite is launched, not when it arrives.
                GameManager.instance._playerManager.gearLock.SetActive(true);
            });
            return 0;
        });
    }

    private void CheckSkillOnDie( EnemyClass target)
    {
        // Silence is checked before the probability roll, so a silenced enemy uses no random roll.
        // enchantAttackName is a format string that receives the enemy's name as its argument.
        if ( target.IsDriverParam( "SKILL_ON_DIE" ) == true )
        {
            // 確率が入っていて、当選したら処理
            if ( target.IsSilence == false
                 && target.IsSilence2 == false
                 && RogueDataManager.Random.Probability(target.ExcelData.enchantAttackStatusRate ) == true )
            {
                if ( target.ExcelData.enchantAttackName != string.Empty )
                {
                    COMMAND.Helper.Do( () =>
                    {
                        GameManager.instance.AddMessage( string.Format( target.ExcelData.enchantAttackName, target.Name ) );
                        return 0;
                    } );
                }
                target.UseSkill( target.ExcelData.enchantAttackCommand );
            }
        }
    }

    /// <summary>
    /// ドロップアイテムの設置
    /// </summary>
    /// <param name="dropPosition">ドロップ位置</param>
    /// <param name="itemNo">アイテム番号</param>
    /// <param name="normalFlag">通常フラグ</param>
    private void dropEnemyItem( POINT dropPosition, int itemNo, bool normalFlag )
    {
        // The drop record is read from itemDict under the enemy's item number; the key must exist.
        MAP.ITEM.DATA drop = MapManager.Instance.itemDict[ itemNo ];
        ExcelItems.Item excelItem = ExcelDataManager.Instance.GetItemData( drop.excelId );

        // 通常撃破なら即座に所持に入れていく
        if ( normalFlag == true )
        {
            // Money always returns here, so it is never put on the floor. When AddGold gains
            // nothing, the entry simply stays in itemDict.
            if ( excelItem.fittingType == "money" )
            {
                int got = playerClass.AddGold( drop.stackCount );
                if ( got != 0 )
                {
                    COMMAND.Helper.AddSE( "getCoin" );
                    var command = new COMMAND.DATA( "P07", "{\"0\":\"" + ExcelDataManager.Instance.GetItemName( excelItem.id ) + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );
                    COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");

                    MapManager.Instance.itemDict.Remove( itemNo );
                }
                return;

            }
            else if ( excelItem.fittingType.Contains( "arrow" ) == true )
            {
                // 矢の最大値を超えて拾えない時は拾わずに通常のアイテムと同じ扱い
                if ( playerClass.arrow < 99 )
                {
                    playerClass.AddArrow( drop.stackCount );
                    COMMAND.Helper.AddSE( "getItem" );

                    var command = new COMMAND.DATA( "P07", "{\"0\":\"" + ExcelDataManager.Instance.GetItemName( excelItem.id ) + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );

                    command = new COMMAND.DATA( "P26", "{\"0\":\"" + ExcelDataManager.Instance.GetItemName( excelItem.id ) + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );
                    COMMAND.Helper.Add(COMMAND.ACTION.NOTIFICATION, "S13");

                    MapManager.Instance.itemDict.Remove( itemNo );
                    return;
                }
            }
            else if ( excelItem.fittingType.Contains( "fang" ) == false )
            {
                // 持ち物に加える
                int newItemNo = findNewItemNoForBag();
                if ( newItemNo != 0 )
                {
                    var item = new PLAYER.BAG();
                    item.Reset();
                    item.itemNo = newItemNo;
                    item.excelId = drop.excelId;
                    item.durability = drop.durability;
                    item.attackPercent = drop.attackPercent;
                    item.defensePercent = drop.defensePercent;

                    item.IsGetNotification = drop.IsGetNotification;
                    item.IsEquipment = false;      // 装備していない
                    // The item is marked as picked up and not equipped before addInventory, so it
                    // enters the bag as ordinary loot.
                    item.IsPickuped = true;        // 拾ったもの
                    addInventory( item );

                    MapManager.Instance.itemDict.Remove( itemNo );

                    string itemName = ExcelDataManager.Instance.GetItemName( excelItem.id );
                    var command = new COMMAND.DATA( "P07", "{\"0\":\"" + itemName + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );
                    COMMAND.Helper.AddSE( "getItem" );

                    command = new COMMAND.DATA( "P26", "{\"0\":\"" + itemName + "\"}" );
                    command.FromDirection( playerClass.position, playerClass.direction );
                    COMMAND.Helper.Add( command );

                    // 図鑑取得したログを残す
                    if ( item.IsGetNotification == false )
                    {
                        item.IsGetNotification = true;
                        command = new COMMAND.DATA( COMMAND.ACTION.NOTIFICATION, "A09" );
                        command.dataYml = "{\"itemCode\":\"" + excelItem.itemCode + "\",\"itemCount\":1}";
                        COMMAND.Helper.Add( command );
                    }
                    return;
                }
            }
        }

        // Non-normal kills, and normal kills that could not take the item, end here. Only the
        // enemy's own cell is tried; if it is not ready or no floor number is free, nothing is
        // placed and the itemDict entry is left as it was.
        if ( MapManager.Instance.IsItemPutDownReady( dropPosition.x, dropPosition.y ) == true )
        {
            int retNo = MapManager.Instance.FindNewItemNoForFloor();
            if ( retNo != 0 )
            {
                int oldItemNo = drop.itemNo;

                // The record is renumbered to the new floor number before dropItem, and the old
                // key is removed afterwards.
                drop.itemNo = retNo;
                drop.IsShow = true;
                drop.IsFloor = true;
                MapManager.Instance.dropItem( dropPosition.x, dropPosition.y, drop );
                string itemName = ExcelDataManager.Instance.GetItemName( drop.excelId );
                MapManager.Instance.itemDict.Remove( oldItemNo );

                var command = new COMMAND.DATA( "P07", "{\"0\":\"" + itemName + "\"}" );
                command.itemNo = drop.itemNo;
                command.fromPosition = new POINT( dropPosition );
                COMMAND.Helper.Add( command );

                command = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A03");
                command.itemNo = drop.itemNo;
                command.FromTo( dropPosition, dropPosition );
                COMMAND.Helper.Add( command );
            }
        }
    }

    /// <summary>
    /// プレイヤーテレポート
    /// </summary>
    public void positionTeleportFromLua()
    {
        // Lua teleports run without a message, and the player gets no failure message when no cell
        // qualifies.
        positionTeleport(false);
    }

    public void positionTeleport(bool showMessage = true)
    {
        StopDashMode();
        // inRoomNo is refreshed from the current cell first, because the choice below between
        // staying in the room and leaving it depends on it.
        playerClass.inRoomNo = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].roomNo;
        playerClass.ClearBind();
        // A list is built of every cell that qualifies; 2856 is only the starting capacity.
        var canTeleport = new List<POINT>(2856);
        bool bossHouse = MapManager.Instance.mapArray[playerClass.position.x, playerClass.position.y].isBossHouseBit == 0 ? false : true;
        // ボスの間なら同じ部屋の中、でなければ部屋からランダム
        if (bossHouse && playerClass.inRoomNo != 0)
        {
            // Inside a boss room the candidates are limited to that same room. A cell qualifies
            // only if it has the teleport bit, is not a door, has no enemy, is not the player's
            // cell, has bit 0 of floorBit set and has an empty goalCommand.
            var pos = new List<POINT>(MapManager.Instance.roomDict[playerClass.inRoomNo].position);
            for (int i = pos.Count, j = 0; j < i; ++j)
            {
                var p = pos[j];
                if (MapManager.Instance.mapArray[p.x, p.y].isTeleportBit == 0)
                    continue;
                if (MapManager.Instance.mapArray[p.x, p.y].isDoorBit != 0)
                    continue;
                if (MapManager.Instance.mapArray[p.x, p.y].enemyNo != 0)
                    continue;
                if (p.Equals(playerClass.position))
                    continue;
                if ((MapManager.Instance.mapArray[p.x, p.y].floorBit & 1) == 0)
                    continue;
                if (MapManager.Instance.mapArray[p.x, p.y].goalCommand != string.Empty)
                    continue;

                canTeleport.Add(new POINT(p));
            }
        }
        else
        {
            foreach (int roomKey in MapManager.Instance.roomDict.Keys)
            {
                // Outside a boss room, every room other than the current one is searched. The
                // check at 662 rejects any cell with the boss-house bit, so these rooms only ever
                // give non-boss cells.
                if (playerClass.inRoomNo != 0 && playerClass.inRoomNo == roomKey)
                    continue;

                var pos = new List<POINT>(MapManager.Instance.roomDict[roomKey].position);
                for (int i = pos.Count, j = 0; j < i; ++j)
                {
                    var p = pos[j];
                    if (bossHouse)
                    {
                        if (MapManager.Instance.mapArray[p.x, p.y].isBossHouseBit == 0)
                            continue;
                    }
                    else
                    {
                        if (MapManager.Instance.mapArray[p.x, p.y].isBossHouseBit != 0)
                            continue;
                    }
                    if (MapManager.Instance.mapArray[p.x, p.y].isTeleportBit == 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].isDoorBit != 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].enemyNo != 0)
                        continue;
                    if (p.Equals(playerClass.position) )
                        continue;
                    if ((MapManager.Instance.mapArray[p.x, p.y].floorBit & 1) == 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].goalCommand != string.Empty)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].isBossHouseBit != 0)
                        continue;

                    canTeleport.Add(new POINT(p));
                }
            }
            // If no other room offers a cell, the player's own room is searched with the same
            // filters except the last boss-house exclusion; a player in a corridor gets no
            // fallback.
            if (canTeleport.Count == 0 && playerClass.inRoomNo != 0)
            {
                var pos = new List<POINT>(MapManager.Instance.roomDict[playerClass.inRoomNo].position);
                for (int i = pos.Count, j = 0; j < i; ++j)
                {
                    var p = pos[j];
                    if (bossHouse)
                    {
                        if (MapManager.Instance.mapArray[p.x, p.y].isBossHouseBit == 0)
                            continue;
                    }
                    else
                    {
                        if (MapManager.Instance.mapArray[p.x, p.y].isBossHouseBit != 0)
                            continue;
                    }
                    if (MapManager.Instance.mapArray[p.x, p.y].isTeleportBit == 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].isDoorBit != 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].enemyNo != 0)
                        continue;
                    if (p.Equals(playerClass.position))
                        continue;
                    if ((MapManager.Instance.mapArray[p.x, p.y].floorBit & 1) == 0)
                        continue;
                    if (MapManager.Instance.mapArray[p.x, p.y].goalCommand != string.Empty)
                        continue;

                    canTeleport.Add(new POINT(p));
                }

            }
        }
        if (canTeleport.Count != 0)
        {
            // The random value is used as an index into canTeleport, so the pick must fall in 0 to
            // Count-1.
            int r = RogueDataManager.Random.RangeInt( 0, canTeleport.Count );
            positionTeleport( canTeleport[ r ].x, canTeleport[ r ].y, showMessage );
        }
        else
        {
            if ( showMessage == true )
            {
                // With no candidate the player stays in place, and only the P174 message is queued
                // when showMessage is set.
                var command = new COMMAND.DATA( "P174", "{\"0\":\"" + playerClass.name + "\"}" );
                command.FromToDirection( playerClass.position, playerClass.position, playerClass.direction );
                COMMAND.Helper.Add( command );
            }
        }
        // The rest of the turn is skipped whether or not the teleport succeeded.
        isPassTillNextTurnFlag = true;
    }

    /// <summary>
    /// プレイヤーテレポート
    /// </summary>
    /// <param name="targetX">ｘ座標</param>
    /// <param name="targetY">Ｙ座標</param>
    public void positionTeleport( int targetX, int targetY, bool showMessage = true )
    {
        // The target cell is not validated here; callers must pass coordinates inside mapArray.
        StopDashMode();
        // The origin is copied before the position object is overwritten, so the command can
        // animate from the old cell.
        var from = new POINT( playerClass.position.x, playerClass.position.y );

        playerClass.position.Set( targetX, targetY );
        playerClass.inRoomNo = MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].roomNo;
        MapManager.Instance.UpdatePlayer();

        if ( showMessage == true )
        {
            var command = new COMMAND.DATA( "P41", "{\"0\":\"" + playerClass.name + "\"}" );
            command.FromToDirection( from, playerClass.position, playerClass.direction );
            COMMAND.Helper.Add( command );
        }
        else
        {
            // Without showMessage the same P41 movement is still queued, but as a notification.
            var command = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "P41");
            command.FromToDirection( from, playerClass.position, playerClass.direction );
            COMMAND.Helper.Add( command );
        }

        //chk monsterhouse, after updateplayer
        bool monsterHouseFlag = MapManager.Instance.mapArray[ playerClass.position.x, playerClass.position.y ].isMonsterHouseBit == 0 ? false : true;
        CheckNewRoom( playerClass.inRoomNo, monsterHouseFlag );
        // After any teleport, including the random one that calls this overload, the player is
        // flagged as being on the start room and the rest of the turn is skipped.
        isOnStartRoomFlag = true;

        isPassTillNextTurnFlag = true;
    }

    /// <summary>
    /// どっかんだけど何か？
    /// </summary>
    /// <param name="damage">HPへのダメージ値</param>
    /// <param name="range">ダメージ範囲</param>
    private void explosionDamage( int damage, int range )
    {
        var distance = new MapDistanceDistribution();
        // Cells within range of the player get a positive value in valueArray; only those are
        // affected.
        distance.GenerateDistanceFloor( playerClass.position.x, playerClass.position.y, range );
        // The scan uses fixed bounds of x 2 to 40 and y 4 to 64.
        for ( int y = 4; y <= 64; y++ )
        {
            for ( int x = 2; x <= 40; x++ )
            {
                if ( distance.valueArray[ x, y ] > 0 )
                {
                    if ( MapManager.Instance.mapArray[ x, y ].enemyNo != 0 )
                    {
                        int enemyNo = MapManager.Instance.mapArray[ x, y ].enemyNo;
                        EnemyClass target = EnemyManager.Instance.enemyClasses[ enemyNo ];
                        // Each enemy in range takes the flat damage as EXPLOSION on turn 0, and
                        // AfterDamaged only runs when AddDamaged returns true.
                        if ( target.AddDamaged( ELEMENT.TYPE.EXPLOSION, new DamageInfo(damage, 1.0f, ELEMENT.TYPE.NONE, true, false, false, string.Empty), 0 ) == true )
                        {
                            target.AfterDamaged( false );
                        }
                        if ( target.IsDead == true )
                        {
                            // Enemies killed by the blast count as normal kills, so experience,
                            // gold, fangs and items are all awarded through KilledEnemy.
                            KilledEnemy( enemyNo, true );
                        }
                    }
                    if ( MapManager.Instance.mapArray[ x, y ].itemNo != 0 )
                    {
                        int itemNo = MapManager.Instance.mapArray[ x, y ].itemNo;
                        MAP.ITEM.DATA drop = MapManager.Instance.itemDict[ itemNo ];
                        ExcelItems.Item excelItem = ExcelDataManager.Instance.GetItemData( drop.excelId );
                        // Floor items that are not exclusive are destroyed. The A12 notification
                        // carries the item's excelId in itemNo, not its map item number.
                        if ( excelItem.isExclusive == false )
                        {
                            MapManager.Instance.itemDict.Remove( itemNo );
                            MapManager.Instance.clearItem( x, y );

                            var command = new COMMAND.DATA(COMMAND.ACTION.NOTIFICATION, "A12" );
                            command.itemNo = drop.excelId;
                            command.fromPosition = new POINT( x, y );
                            COMMAND.Helper.Add( command );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 敵復活
    /// </summary>
    /// <param name="enemyNo">敵番号</param>
    public void enemyRebirth( int enemyNo )
    {
        // The revival message is only queued when EnemyManager reports that the revival succeeded.
        if ( EnemyManager.Instance.Rebirth( enemyNo ) == true )
        {
            EnemyClass target = EnemyManager.Instance.enemyClasses[ enemyNo ];

            var command = new COMMAND.DATA( "P49", "{\"0\":\"" + target.ExcelData.name + "\"}" );
            command.targetNo = target.enemyNo;
            command.FromToDirection( this.playerClass.position, target.position, playerClass.direction );
            COMMAND.Helper.Add( command );
        }
    }
    public void EnemyDamage(int enemyNo,ELEMENT.TYPE elementType,int damageBase,int damageCount,int damageAdjust,int turn,bool isCheckDead)
    {
        EnemyClass target = EnemyManager.Instance.enemyClasses[ enemyNo ];
        // The raw damage comes from Calculation.RollDice on the three dice arguments; the element
        // and turn are passed on to AddDamaged.
        int damageValue = Calculation.RollDice(damageBase, damageCount, damageAdjust);
        if ( target.AddDamaged( elementType, new DamageInfo(damageValue, 1.0f, ELEMENT.TYPE.NONE, true, false, false, string.Empty), turn ) == true )
        {
            target.AfterDamaged( false );
        }
        // With isCheckDead false, an enemy brought to death here is not processed through
        // KilledEnemy by this call.
        if ( isCheckDead && target.IsDead == true )
        {
            KilledEnemy(enemyNo, true);
        }
    }
}
}
