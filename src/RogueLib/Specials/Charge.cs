/*
 * Implements many special actions as subclasses of Special, each tagged with a SpecialID key so
 * the action can be registered under that name. Most override EffectToCharacter to act on one
 * target character. Some also override ShowEffect to start visuals and set Delay, BeforeExecute or
 * AfterExecute to work around the target pass, or Execute itself to add checks or work before and
 * after the base run. Shared inputs such as amount, turn, pow, param, Scope, from, fromCharacter
 * and targetFang come from the base class. Results reach the game through direct changes to
 * characters and fangs, or through DATA messages and actions queued with Helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RogueLib;
using RogueLib.COMMAND;
using RogueLib.MAP;
using RogueLib.PLAYER;
using DATA = RogueLib.COMMAND.DATA;
using PellevoLib.CS;

namespace RogueLib.Specials {
    /// <summary>
    /// Damage special whose effect slides along the scope direction; each target takes the standard
    /// damage from CalcBasicDamage.
    /// </summary>
    [SpecialID("charge")]
    class Charge : Special {
        public Charge() {
        }

        public override void ShowEffect() {
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnEffectRoot("31_EffectCharge", UnityEngine.Vector3.one, delegate (UnityEngine.GameObject effect) {
                // The slide length is Range * 20 units, so Range 3 moves the effect 60 units. The
                // rotation is 45 degrees per direction number, and y is negated so that positive
                // map y moves the effect downward on screen.
                int num = this.Scope.Range * 20;
                POINT pos = this.Scope.Dir.ToPos();
                effect.transform.Rotate(0f, 0f, -180f - this.Scope.Dir.ToNumber() * 45f);
                TweenPosition.Begin(effect, 0.3f, new UnityEngine.Vector3((float)(pos.x * num), (float)(-pos.y * num)));
            });
            this.Delay = 0.5f;
            this.Delay = SpecialUtil.TestEffect(this.Scope, null, -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            target.AddDamage(this.fromCharacter, this.CalcBasicDamage(target));
        }
    }

    /// <summary>
    /// Lowers skill cooldown by amount on each equipped fang slot that has a skill, and clamps the
    /// result at zero. For example, cooldown 3 with amount 5 ends at 0.
    /// </summary>
    [SpecialID("charge_skill")]
    class ChargeSkill : Special {
        public ChargeSkill() {
        }

        public override void EffectToCharacter(CharacterData target) {
            SpecialUtil.ShowEffect(target.position, GetEffectName("54_EffectLight"), GetSoundName("22_EffectHpUp"), 0.2f, StringManager.Format("P118", new object[] { target.Name, this.amount }));
            if (target.Type == CharacterType.Player) {
                var tmpplayer = target as PlayerClass;
                // Only slots 0 to 2 are checked; empty slots, fangs without a skill and cooldowns
                // already at 0 are left alone.
                for (int i = 0; i < 3; ++i) {
                    PLAYER.FANG fg = tmpplayer.equippedFangs[i];
                    if (fg == null || fg.fang == null || fg.fang.Skill == null) continue;
                    if (fg.skillCooldown > 0) {
                        fg.skillCooldown -= this.amount;
                        if (fg.skillCooldown < 0) {
                            fg.skillCooldown = 0;
                        }
                    }
                }
                // An IDLE action is queued only for a player target; other targets get the effect
                // and message and nothing more.
                Helper.Add(ACTION.IDLE);
            }
        }
    }

    [SpecialID("clear_status")]
    class ClearStatus : Special {
        public ClearStatus() {
        }

        /// <summary>
        /// A single call clears every ailment, unlike CureStatus, which clears them one kind at a
        /// time.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            target.ResetStatusAilment();
        }
    }

    /// <summary>
    /// Pulls targets to free floor near the caster, but only when the stage allows teleporting.
    /// </summary>
    [SpecialID("convene")]
    class Convene : Special {
        public Convene() {
        }

        public override void ShowEffect() {
            SpecialUtil.TestEffect(this.Scope, null, -1f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// Runs after the pull so item and trap state is refreshed once targets have moved.
        /// </summary>
        public override void AfterExecute() {
            MonoSingleton<GameManager>.instance.updateItemTrap();
        }

        /// <summary>
        /// When the stage teleport flag is off, only message P138 is shown and the base Execute is
        /// skipped, so no target is touched.
        /// </summary>
        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir) {
            if (!RogueEngine.Instance.Stage.isTeleportReadyFlag) {
                SpecialUtil.ShowMessage("P138", new string[0]);
            } else {
                base.Execute(_from, targets, dir);
            }
        }

        public override void EffectToCharacter(CharacterData target) {
            var fromMap = map.mapArray[this.from.x, this.from.y];
            var enemyMap = map.mapArray[target.position.x, target.position.y];
            var fromBossHouse = fromMap.isBossHouseBit;
            var enemyBossHouse = enemyMap.isBossHouseBit;
            // A target whose boss-house bit differs from the caster's tile is not moved; message
            // P174 names it instead.
            if (fromBossHouse != enemyBossHouse) {
                SpecialUtil.ShowMessage("P174", new string[] { target.Name });
                return;
            }
            // The search starts at the caster's tile with limit 10 and accepts only tiles the
            // target can enter now and whose boss-house bit matches the caster's. This keeps a
            // pulled target on the same side of the boss-house border.
            POINT point = this.map.PathFinder.FindNearest(this.from, 10, false, delegate(POINT p) {
                return this.map.FloorIsMovableNow(target.WalkFlyType)(p) && this.map.mapArray[p.x, p.y].isBossHouseBit == fromBossHouse;
            });
            // A result of (0,0) is treated as no tile found, and the target stays where it is
            // without a message.
            if (point.x == 0 && point.y == 0) {
                return;
            }
            target.MoveTo(point, false);
            // The P121 message carries the landing tile as its position.
            DATA data = new DATA("P121");
            data.fromPosition = new POINT(point);
            Helper.Add(data);
        }
    }

    [SpecialID("cure_status")]
    class CureStatus : Special {
        public CureStatus() {
        }

        /// <summary>
        /// Shows message P18 at the target first, then wakes it and clears each ailment kind in
        /// turn.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            CharacterData characterData = target;
            string text = StringManager.Format("P18", new object[] { target.Name });
            SpecialUtil.ShowEffect(characterData.position, null, null, -1f, text);
            characterData.WakedUp();
            characterData.ClearBind();
            characterData.ClearPoison();
            characterData.ClearBlind();
            characterData.ClearHallucinatory();
            characterData.ClearConfuse();
            characterData.ClearWeakened();
            characterData.ClearSilence();
            characterData.ClearSlow();
            characterData.ClearSleepParalysis(false);
        }
    }

    [SpecialID("cutoff")]
    class Cutoff : Special {
        public Cutoff() {
        }

        /// <summary>
        /// Delay comes from TestEffect, which draws the cutoff effect over the scope with a floor
        /// flash.
        /// </summary>
        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "42_EffectCutoff", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            target.AddDamage(this.fromCharacter, this.CalcBasicDamage(target));
        }
    }

    /// <summary>
    /// Drains burst points from one fang of a player who is not protected against BURST.
    /// </summary>
    [SpecialID("disburst")]
    class Disburst : Special {
        public Disburst() {
        }

        public override void EffectToCharacter(CharacterData target) {
            if (target.Type == CharacterType.Player && !target.IsProtected("BURST")) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("trapPitfall"), 0.2f, StringManager.Format("P186", new object[] { target.Name, this.amount }));
                // Reads the fangs through PlayerManager's player, not through the target, although
                // only a player target gets this far.
                PLAYER.FANG[] tmpFangs = PlayerManager.Instance.playerClass.equippedFangs;
                // Picks the first of slots 0 and 1 that holds a fang that is not bursted. If
                // neither qualifies, the loop ends with num 2 and slot 2 is used.
                int num = 0;
                for (; num < 2; num++) {
                    if (tmpFangs[num] != null && tmpFangs[num].fang != null && !tmpFangs[num].bursted) {
                        break;
                    }
                }
                // If the chosen slot has no burst points, the drain moves back one slot; slot 0
                // never moves back. For example, slot 1 with 0 points falls back to slot 0.
                if (tmpFangs[num].burstPoint == 0 && num != 0) {
                    num--;
                }
                // The drain is rate percent of the fang's burst cost plus amount. For example,
                // cost 200, rate 25 and amount 10 remove 60 points, and the result is clamped at
                // 0.
                int rate = this.param.GetOrDefault<int>("rate", 0);
                tmpFangs[num].burstPoint -= (tmpFangs[num].burstCost*rate)/100 + this.amount;
                // The drained fang's bursted flag is cleared whatever its state was before.
                tmpFangs[num].bursted = false;
                if (tmpFangs[num].burstPoint <= 0) {
                    tmpFangs[num].burstPoint = 0;
                }
                Helper.Add(ACTION.IDLE);
            }
        }
    }

    [SpecialID("discharge_skill")]
    class DischargeSkill : Special {
        public DischargeSkill() {
        }

        /// <summary>
        /// Only a player not protected against CHARGE is affected. Each fang with a skill gets
        /// amount added to its cooldown, capped at the skill's turn count for the fang's level. For
        /// example, cooldown 4, amount 5 and turn count 8 give 8. Unlike ChargeSkill, a cooldown of
        /// 0 is raised too.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            if (target.Type == CharacterType.Player && !target.IsProtected("CHARGE")) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("trapPitfall"), 0.2f, StringManager.Format("P184", new object[] { target.Name, this.amount }));
                PlayerClass tmpPlayer = target as PlayerClass;
                for (int i = 0; i < 3; ++i) {
                    PLAYER.FANG fg = tmpPlayer.equippedFangs[i];
                    if (fg == null || fg.fang == null || fg.fang.Skill == null) continue;
                    fg.skillCooldown += this.amount;
                    if (fg.skillCooldown > fg.fang.Skill.GetTurn(fg.fang.SkillLevel)) {
                        fg.skillCooldown = fg.fang.Skill.GetTurn(fg.fang.SkillLevel);
                    }
                }
                Helper.Add(ACTION.IDLE);
            }
        }
    }

    [SpecialID("double_teleport")]
    class DoubleTeleport : Special {
        public DoubleTeleport() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// The caster is cast to EnemyClass and teleported, then the player is moved through
        /// PlayerManager; each gets its own dungeon-out effect first.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) { 
            PlayerManager pm = PlayerManager.Instance;
            SpecialUtil.ShowEffect(this.fromCharacter.position, "02_EffectDungeonOut", null, 0.7f, null);
            ((this.fromCharacter as EnemyClass)).Teleport(true, false);
            SpecialUtil.ShowEffect(pm.playerClass.position, "02_EffectDungeonOut", null, 0.7f, null);
            pm.positionTeleport(false);
        }
    }

    [SpecialID("emperor_of_thunder")]
    class EmperorOfThunder : Special {
        public EmperorOfThunder() {
        }

        /// <summary>
        /// Delay is fixed at 1 second to match the effect played at the caster's tile.
        /// </summary>
        public override void ShowEffect() {
            this.effect.CreateEffectOnMapRoot("73_EffectEmperorOfThunder", this.from.x, this.from.y, UnityEngine.Vector3.one, null);
            SoundManager.PlaySE("emperor_of_thunder");
            Delay = 1f;
        }

        /// <summary>
        /// After targets are handled, the caster gets another turn and receives haste,
        /// invincibility and power-up for Calculation.ContinuousState turns. It also gains
        /// MOVERANDOM50 in its driver params, and item and trap state is refreshed.
        /// </summary>
        public override void AfterExecute() {
            EnemyClass enemy = (this.fromCharacter as EnemyClass);
            enemy.RetryTurn(true);
            enemy.UpdateHaste(Calculation.ContinuousState);
            enemy.UpdateInvincible(Calculation.ContinuousState);
            enemy.UpdatePowerUp(Calculation.ContinuousState, 0);
            enemy.AddDriverParam("MOVERANDOM50");
            MonoSingleton<GameManager>.instance.updateItemTrap();
        }

        public override void EffectToCharacter(CharacterData target) {
            EnemyClass enemy = (this.fromCharacter as EnemyClass);
            SpecialUtil.ShowMessage("P153", new string[] { target.Name });
            SpecialUtil.ShowMessage("P134", new string[] { target.Name });
            SpecialUtil.ShowEffect(target.position, "19_EffectDefenseUp", "defenseUp", 0.8f, null);
            // The turn value goes into the caster's intParam2, and only when the target is an
            // enemy.
            if (target is EnemyClass) {
                enemy.intParam2 = this.turn; // duration
            }
        }
    }

    [SpecialID("explosion")]
    class Explosion : Special {
        /// <summary>
        /// Extra damage added to each target. Execute sets it before the base run so that
        /// EffectToCharacter can read it.
        /// </summary>
        int hpDamage;
        public Explosion() {
        }

        public override void ShowEffect() {
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("66_EffectMine", this.from.x, this.from.y, new UnityEngine.Vector3((float)this.Scope.Range * 0.8f, (float)this.Scope.Range * 0.8f), null);
            SoundManager.PlaySE("trapExplosion");
            Delay = 1f;
        }

        /// <summary>
        /// Order matters here: hpDamage is set first, then the base run hits targets, then items
        /// are cleared, and last the caster is hurt or dies.
        /// </summary>
        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir) {
            this.SetFrom(_from);
            // A player caster puts half its current HP into the blast. An enemy caster contributes
            // 0 and is marked EXPLOSIONCENTER.
            int hp = 0;
            if (this.fromCharacter.Type == CharacterType.Player) {
                hp = this.fromCharacter.hitPoint / 2;
            } else {
                hp = 0;
                (this.fromCharacter as EnemyClass).AddDriverParam("EXPLOSIONCENTER");
            }
            // For example, player HP 80 gives hp 40, and rate 50 then gives hpDamage 20 per
            // target; a missing rate gives 0.
            hpDamage = (hp*param.GetOrDefault<int>("rate", 0))/100;
            base.Execute(_from, targets, dir);

            // Unless without_item is set, every item on the scope path that is not exclusive is
            // removed from itemDict and the map, and notification A12 is queued at its tile.
            if (!param.GetOrDefault<bool>("without_item", false)) {
                foreach (var p in this.Scope.Path) {
                    // Find item to remove
                    var itemNo = map.mapArray[p.x, p.y].itemNo;
                    if (itemNo != 0) {
                        MAP.ITEM.DATA data = this.map.itemDict[itemNo];
                        ExcelItems.Item itemData = ExcelDataManager.Instance.GetItemData(data.excelId);
                        if (!itemData.isExclusive) {
                            this.map.itemDict.Remove(itemNo);
                            this.map.clearItem(p.x, p.y);
                            var message = new DATA(ACTION.NOTIFICATION, "A12");
                            message.itemNo = data.excelId;
                            message.fromPosition = new POINT(p);
                            Helper.Add(message);
                        }
                    }
                }
            }

            // A player caster takes hp (half its HP) as damage with instant death turned off; this
            // is skipped only when the blast is a trap and the player is protected against
            // EXPLOSION. An enemy caster dies.
            if (this.fromCharacter.Type == CharacterType.Player) {
                if (!param.GetOrDefault<bool>("trap", false) || !fromCharacter.IsProtected("EXPLOSION")) {
                    var damageInfo = new DamageInfo(hp, 1f, ELEMENT.TYPE.NONE, true, false, false, string.Empty);
                    damageInfo.InstantDeathFlag = false;
                    this.fromCharacter.AddDamage(this.fromCharacter, damageInfo);
                }
            } else {
                (this.fromCharacter as EnemyClass).DieMessage();
                (this.fromCharacter as EnemyClass).Die();
            }
        }

        public override void EffectToCharacter(CharacterData target) {
            // A target protected against EXPLOSION takes nothing. Otherwise it takes basic damage
            // plus hpDamage, doubled when an enemy hits an enemy; for example, 15 + 20 = 35
            // becomes 70.
            if (!target.IsProtected("EXPLOSION")) {
                int num = this.CalcBasicDamageNum(target) + hpDamage;
                if (target.Type == CharacterType.Enemy &&
                    fromCharacter.Type == CharacterType.Enemy) {
                    num *= 2;
                }
                var damageInfo = new DamageInfo(num, 1f, ELEMENT.TYPE.NONE, true, false, false, string.Empty);
                damageInfo.InstantDeathFlag = false;
                // The element is set to EXPLOSION after the DamageInfo was built with NONE.
                damageInfo.Element = ELEMENT.TYPE.EXPLOSION;
                target.AddDamage(this.fromCharacter, damageInfo);
            }
        }
    }

    /// <summary>
    /// Works like ChargeSkill but can be limited to targetFang, and it queues no IDLE action.
    /// </summary>
    [SpecialID("fang_charge_skill")]
    class FangChargeSkill : Special {
        public FangChargeSkill() {
        }

        public override void EffectToCharacter(CharacterData target) {
            SpecialUtil.ShowEffect(target.position, GetEffectName("54_EffectLight"), GetSoundName("22_EffectHpUp"), 0.2f, StringManager.Format("P177", new object[] { target.Name, this.targetFang != null ? this.targetFang.Name : string.Empty, this.amount }));
            if (target.Type == CharacterType.Player) {
                var tmpplayer = target as PlayerClass;
                for (int i = 0; i < 3; ++i) {
                    PLAYER.FANG fg = tmpplayer.equippedFangs[i];
                    // When targetFang is set, only slots holding that exact fang pass; when it is
                    // null, every slot with a skill is eligible.
                    if (this.targetFang != null && (fg == null || fg.fang != this.targetFang)) continue;
                    if (fg == null || fg.fang == null || fg.fang.Skill == null) continue;
                    if (fg.skillCooldown > 0) {
                        fg.skillCooldown -= this.amount;
                        if (fg.skillCooldown < 0) {
                            fg.skillCooldown = 0;
                        }
                    }
                }
            }
        }
    }

    [SpecialID("fang_fast_burst")]
    class FangFastBurst : Special {
        public FangFastBurst() {
        }

        /// <summary>
        /// Scales burst cost by pow percent on the player's fangs, or only on targetFang when it is
        /// set. Integer division applies, so cost 200 with pow 75 becomes 150.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            if (target.Type == CharacterType.Player) {
                var tmpplayer = target as PlayerClass;
                for (int i = 0; i < 3; ++i) {
                    PLAYER.FANG fg = tmpplayer.equippedFangs[i];
                    if (this.targetFang != null && fg.fang != this.targetFang) continue;
                    fg.burstCost = (fg.burstCost * this.pow) / 100;
                }
            }
        }
    }

    [SpecialID("fang_message")]
    class FangMessage : Special {
        public FangMessage() {
        }

        public override void EffectToCharacter(CharacterData target) {
            // The message code comes from param and defaults to P178; the message names both the
            // target and targetFang.
            SpecialUtil.ShowMessage(param.GetOrDefault<string>("code", "P178"), new string[] { target.Name, this.targetFang.Name });
        }
    }

    [SpecialID("fenrir_whip")]
    class FenrirWhip : Special {
        public FenrirWhip() {
        }

        /// <summary>
        /// Before any target is hit, sets the player's slash pose and plays the whip effect at the
        /// origin with two slash sounds and a critical-hit sound.
        /// </summary>
        public override void BeforeExecute() {
            MonoSingleton<GameManager>.instance._playerManager.SetSlash();
            SpecialUtil.ShowEffect(from, "75_EffectFenrirWhip", "slash", 0.2f, null);
            SpecialUtil.ShowEffect(from, null, "slash", 0.2f, null);
            SpecialUtil.ShowEffect(from, null, "criticalHit", 0.6f, null);
        }

        public override void EffectToCharacter(CharacterData target) {
            // Distance is the larger of the x and y offsets from the origin. For example, offset
            // (2,1) gives 2, so outside_rate scales the damage amplifier, while targets at
            // distance 1 keep full damage.
            var pos = new POINT(target.position - this.from);
            var dist = Math.Max(Math.Abs(pos.x), Math.Abs(pos.y));
            float outside_dist = 1f;
            if (dist >= 2) {
                outside_dist = (float)this.param["outside_rate"];
            }
            DamageInfo damageInfo = this.CalcBasicDamage(target);
            damageInfo.Amplifier = damageInfo.Amplifier * outside_dist;
            bool targetDead = target.AddDamage(this.fromCharacter, damageInfo);
            // A sleeping player still takes the damage but is never bound.
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            // Bind for turn turns applies only if the hit did not kill and the target is not
            // protected against BIND.
            if (!targetDead && !target.IsProtected("BIND")) {
                SpecialUtil.ShowEffect(target.position, "21_EffectBind", "bind", 1f, null);
                target.UpdateBind(this.turn);
            }
        }
    }

    /// <summary>
    /// Damage special that turns a kill into gold for the caster.
    /// </summary>
    [SpecialID("goldup")]
    class Goldup : Special {
        public Goldup() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "32_EffectGoldup", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            if (!target.IsProtected("GOLDUP")) {
                // The target's gold is set to 0 during AddDamage and then restored, so the damage
                // call sees no gold, while the saved amount is used for the reward.
                int gold = target.gold;
                target.gold = 0;
                bool bDead = target.AddDamage(this.fromCharacter, this.CalcBasicDamage(target));
                target.gold = gold;
                if (bDead) {
                    // A target with the ROCK driver param yields no gold.
                    if (target.IsContainsDriverParam("ROCK")) return;
                    // The reward is rate percent of the target's gold; for example, 300 gold at
                    // rate 50 gives 150. Message P99 uses the value AddGold returns and appears
                    // only when that value is above 0.
                    int num = (target.gold * (int)this.param["rate"]) / 100;
                    num = this.fromCharacter.AddGold(num);
                    if (num > 0) {
                        Helper.Add("P99", "{\"0\":\"" + num + "\"}");
                    }
                }
            }
        }
    }

    [SpecialID("haste")]
    class Haste : Special {
        public Haste() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // A player is always hasted; other targets are hasted only when not protected against
            // HASTE. RetryTurn(true) runs before UpdateHaste sets the duration.
            if (target.Type == CharacterType.Player || !target.IsProtected("HASTE")) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("Effect127_SpeedUp"), GetSoundName("defenseUp"), 0.2f, StringManager.Format("P156", new object[] { target.Name }));
                target.RetryTurn(true);
                target.UpdateHaste(this.turn);
            }
        }
    }

    [SpecialID("invincible")]
    class Invincible : Special {
        public Invincible() {
        }

        /// <summary>
        /// No protection check is made; every target becomes invincible for turn turns.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            SpecialUtil.ShowMessage("P153", new string[] { target.Name });
            SpecialUtil.ShowEffect(target.position, GetEffectName("19_EffectDefenseUp"), GetSoundName("defenseUp"), 0.4f, null);
            target.UpdateInvincible(this.turn);
        }
    }

	[SpecialID("invisible")]
    class Invisible : Special {
        public Invisible() {
        }

        public override void EffectToCharacter(CharacterData target) {
            SpecialUtil.ShowMessage("P111", new string[] { target.Name });
            SpecialUtil.ShowEffect(target.position, GetEffectName("33_EffectSilence"), GetSoundName("defenseUp"), 0.4f, null);
            target.UpdateInvisible(this.turn);
            // target.Update is queued through Helper.Do instead of being called at once.
            Helper.Do(() => { target.Update(); return 0f; });
        }
    }

    [SpecialID("jabber_punch")]
    class JabberPunch : Special {
        public JabberPunch() {
        }

        public override void ShowEffect() {
            SpecialUtil.TestEffect(this.Scope, null, -1f, "23_EffectFloorFlash");
            // The blow effect plays at the first tile of the scope path, so Path needs at least
            // one point.
            POINT p = this.Scope.Path[0];
            MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("58_EffectBlowbackBoss", p.x, p.y, UnityEngine.Vector3.one, null);
            SoundManager.PlaySE("plusGauge");
            SoundManager.PlaySEdeley("thunder", 0.7f);
            this.Delay = 1f;
        }

        /// <summary>
        /// A sleeping player is skipped. Confusion lands with confuse_rate chance. An enemy's
        /// CONFUSE protection counts only when the unprotect_rate roll fails, and no protection is
        /// checked for other targets. This special deals no damage.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            if (target is PlayerClass && target.IsSleep) {
                return;
            }

            int num = (int)this.param["confuse_rate"];
            if (RogueDataManager.Random.Probability(num)) {
                int unprotectRate = (int)this.param["unprotect_rate"];
                bool flag = false;
                if (!RogueDataManager.Random.Probability(unprotectRate)) {
                    flag = target is EnemyClass && (target as EnemyClass).IsProtectedForElementType(ELEMENT.TYPE.CONFUSE, null);
                }
                if (!flag) {
                    target.UpdateConfuse(this.turn);
                }
            }
        }
    }

    [SpecialID("keep_brave")]
    class KeepBrave : Special {
        public KeepBrave() {
        }

        public override void EffectToCharacter(CharacterData target) {
            // Only a player gets keep-brave for turn turns; other targets are ignored.
            if (target.Type == CharacterType.Player) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("40_EffectPowerup"), GetSoundName("defenseUp"), 0.2f, StringManager.Format("P182", new object[] { target.Name }));
                target.UpdateKeepBrave(this.turn);
            }
        }
    }

    [SpecialID("multislash")]
    class MultiSlash : Special {
        public MultiSlash() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, null, -1f, "23_EffectFloorFlash");
        }

        /// <summary>
        /// Hits turn times, and each pass queues P124 at the target, with eventNo 1 once the target
        /// is dead. Dead targets take no further damage, and AddDamageAfterCheck runs once at the
        /// end if any hit landed. For example, turn 3 with death on the second hit gives two hits
        /// and one marked message.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            bool anyDamaged = false;
            for (int i = 0; i < this.turn; i++) {
                DATA data = new DATA("P124");
                data.fromPosition = new POINT(target.position);
                if (target.IsDead) {
                    data.eventNo = 1;
                }
                Helper.Add(data);
                if (!target.IsDead) {
                    target.AddDamageNoAfterCheck(this.fromCharacter, this.CalcBasicDamage(target));
                    anyDamaged = true;
                }
            }
            if (anyDamaged) {
                target.AddDamageAfterCheck(this.fromCharacter);
            }
        }
    }

    [SpecialID("nighteye")]
    class NightEye : Special {
        public NightEye() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // A player gets night eye plus invisible and mimic viewing, with message P129 if
            // blindness was cleared or P130 otherwise. Any other target only loses blindness.
            if (target is PlayerClass) {
                PlayerClass tmp = (target as PlayerClass);
                string tmpkey;
                if (tmp.IsBlind) {
                    tmp.ClearBlind();
                    tmpkey = "P129";
                } else {
                    tmpkey = "P130";
                }
                SpecialUtil.ShowEffect(target.position, "40_EffectPowerup", "defenseUp", 0.5f, StringManager.Format(tmpkey, new object[0]));
                tmp.IsNightEye = true;
                PlayerManager.Instance.ActuateNIGHTEYE();
                PlayerManager.Instance.ActuateVIEWINVISIBLE();
                PlayerManager.Instance.ActuateVIEWMIMIC(string.Empty, string.Empty);
            }
            else {
                target.ClearBlind();
            }
        }
    }

    [SpecialID("protect")]
    class Protect : Special {
        public Protect() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // The duration is one more than turn, so turn 3 sets 4.
            target.UpdateProtect(this.turn + 1);
            SpecialUtil.ShowEffect(target.position, GetEffectName("19_EffectDefenseUp"), GetSoundName("defenseUp"), -1f, null);
            DATA data = new DATA("P140", "{\"0\":\"" + target.Name + "\"}");
            data.fromPosition = new POINT(target.position);
            Helper.Add(data);
        }
    }

    [SpecialID("satiety")]
    class Satiety : Special {
        public Satiety() {
        }

        public override void EffectToCharacter(CharacterData target) {
            if (target is PlayerClass) {
                var tmpp = target as PlayerClass;
                // Adds amount but never leaves satiety below at_least, and the number shown is the
                // real change. For example, 20 + 30 with at_least 60 ends at 60 and shows 40.
                int tmpats = (int)this.param["at_least"];
                int tmpsat = tmpp.satiety;
                tmpp.satiety += this.amount;
                if (tmpp.satiety < tmpats) {
                    tmpp.satiety = tmpats;
                }
                int res = tmpp.satiety - tmpsat;
                SpecialUtil.ShowMessage("P154", new string[] { target.Name, string.Empty + res });
                SpecialUtil.ShowEffect(target.position, GetEffectName("45_EffectSatiety"), GetSoundName("recoveryHp"), 0.4f, null);
            }
        }
    }

    [SpecialID("serif_oneshot")]
    class SerifOneshot : Special {
        public SerifOneshot() {
        }

        /// <summary>
        /// Shows the line named by code only the first time this enemy uses it; FindSerif records
        /// each use.
        /// </summary>
        public override void EffectToCharacter(CharacterData target) {
            string code = GetParamStringFromLua("code");
            EnemyClass efc = (this.fromCharacter as EnemyClass);
            if (!this.FindSerif(efc, code)) {
                // Does the target message fade out by itself
                bool fade_out = GetParamStringFromLua("fade") != null && GetParamStringFromLua("fade") == "True";
                // Get the actual string data
                string message = StringManager.GetString(code);
                ScriptMachine.MessageInGameSceneWithOptions(fade_out, new string[] { message });
            }
        }

        /// <summary>
        /// Keeps per-code counts in the enemy's SERIFONESHOT driver param and returns true if the
        /// code was already listed. A repeat raises the count by one, wrapping to 1 past 1000, and
        /// an unparsable count restarts at 1. A null enemy returns false, so the line is shown on
        /// every use.
        /// </summary>
        private bool FindSerif(EnemyClass enemy, string code) {
            if (enemy == null) return false;
            // Did the message id get displayed before
            var msgs = enemy.GetDriverParam("SERIFONESHOT");
            foreach (var p in msgs) {
                if (p.Key == code) {
                    int com;
                    if (Int32.TryParse(p.Value, out com)) {
                        com++; // Increment
                        if (com > 1000) {
                            com = 1; // too much.
                        }
                    } else {
                        com = 1;
                    }
                    msgs[code] = com.ToString();
                    enemy.UpdateDriverParam("SERIFONESHOT", msgs); // Save
                    return true;
                }
            }
            msgs.Add(code, "1");
            enemy.UpdateDriverParam("SERIFONESHOT", msgs); // Save
            return false;
        }
    }

    [SpecialID("slash")]
    class Slash : Special {
        public Slash() {
        }

        public override void ShowEffect() {
            // An EIGHTWAY scope plays the spinning slash at the origin with a fixed 0.5 delay; any
            // other scope draws the slash along the scope.
            if (this.Scope.Scope == SpecialScope.ScopeType.EIGHTWAY) {
                MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot("18_EffectKaitenSlash", this.from.x, this.from.y, UnityEngine.Vector3.one, null);
                MonoSingleton<GameManager>.instance._playerManager.SetSlash();
                SoundManager.PlaySE("kaitenSlash");
                this.Delay = 0.5f;
            } else {
                this.Delay = SpecialUtil.TestEffect(this.Scope, "16_EffectSlash", -1f, "23_EffectFloorFlash");
            }
        }

        public override void EffectToCharacter(CharacterData target) {
            target.AddDamage(this.fromCharacter, this.CalcBasicDamage(target));
        }
    }

	[SpecialID("slow")]
    class Slow : Special {
        public Slow() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // A sleeping player is skipped, and SLOW protection blocks the effect.
            // RetryTurn(false) runs before the slow duration is set.
            if (target is PlayerClass && target.IsSleep) {
                return;
            }
            if (!target.IsProtected("SLOW")) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("enemySkill2"), 0.3f, StringManager.Format("P157", new object[] { target.Name }));
                target.RetryTurn(false);
                target.UpdateSlow(this.turn);
            }
        }
    }

    [SpecialID("slow_force")]
    class slow_force : Special {
        public slow_force() {
        }

        public override void ShowEffect() {
            this.Delay = SpecialUtil.TestEffect(this.Scope, "54_EffectLight", -1f, "23_EffectFloorFlash");
        }

        public override void EffectToCharacter(CharacterData target) {
            // Protection holds only when the rate roll fails, with rate defaulting to 50. For
            // example, rate 30 means a SLOW-protected target is still slowed 30 percent of the
            // time, and an unprotected one always.
            if (RogueDataManager.Random.Probability(this.param.GetOrDefault<int>("rate",50)) || !target.IsProtected("SLOW")) {
                SpecialUtil.ShowEffect(target.position, GetEffectName("37_EffectConfuse"), GetSoundName("enemySkill2"), 0.3f, StringManager.Format("P157", new object[] { target.Name }));
                target.RetryTurn(false);
                target.UpdateSlow(this.turn);
            }
        }
    }

    [SpecialID("spawn_rock")]
    class SpawnRock : Special {
        public SpawnRock() {
        }

        /// <summary>
        /// After the base run, an enemy caster spawns a rock at its own position, tagged with its
        /// enemyNo; a player caster spawns nothing.
        /// </summary>
        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir) {
            base.Execute(_from, targets, dir);
            if (fromCharacter.Type == CharacterType.Enemy) {
                EnemyClass enemy = (this.fromCharacter as EnemyClass);
                EnemyManager.Instance.SpawnRock(enemy.position, enemy.enemyNo);
            }
        }
    }
}
