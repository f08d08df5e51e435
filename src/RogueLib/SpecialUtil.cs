/*
 * Static helpers, marked as a custom Lua class, that build Special objects from skill JSON and
 * play map animations. Each Show method schedules effect spawns through GameEffectCreator.Delay
 * and returns the seconds the animation will run, so the caller knows how long to wait.
 * ShowJsonEffect maps a JSON "type" onto these methods and falls back to a Lua Effects function,
 * raising a GameManager wait flag until it finishes. ShowEffect and ShowMessage do not draw
 * anything themselves; they queue COMMAND.DATA entries through Helper.Add.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Linq;
using PellevoLib.CS;
using System;
using Newtonsoft.Json;
using SLua;
using RogueLib.COMMAND;
using UnityEngine;
namespace RogueLib
{
    [CustomLuaClass]
    public class SpecialUtil
    {
        /// <summary>
        /// Returns a deferred LINQ sequence, so each enumeration creates fresh Special instances.
        /// The type string is used as written, not lowercased, and no scope is set.
        /// </summary>
        public static IEnumerable<Special> CreatePassiveSpecial(JToken param, CharacterData fromCharacter)
        {
            param = param.ToJArray();
            return param.Select(p =>
            {
                string type = (string)p["type"];
                var sp = Special.Create(type);
                sp.SetParam(p);
                sp.fromCharacter = fromCharacter;
                return sp;
            });
        }

        /// <summary>
        /// The scope is built from the whole skill JSON. An array in "special" becomes a Mix whose
        /// children are created later in Mix.Execute. A single object is created directly from its
        /// lowercased type. Both paths copy "effect", take "prob" with a default of 100, and take
        /// the target fang.
        /// </summary>
        public static Special CreateSpecialFromSkillJson(JToken param, MapManager map,SpecialScope.TargetType targetType=SpecialScope.TargetType.ENEMY,MonsterFang targetFang=null)
        {
            SpecialScope scope = new SpecialScope(map, param, targetType);
            Special special;
            if (param["special"].Type == JTokenType.Array)
            {
                // The original comment says, roughly: for the type whose special effects are
                // defined outside the skill, multiple effects are bundled with Mix.
                JToken p = new JObject();//特殊効果等がスキルの外で定義されてるタイプは複数の効果をMixで束ねる
                p["specials"] = param["special"];
                special = new Mix();
                special.SetParam(p);
                special.Effect = param["effect"];
                special.Prob = param.GetOrDefault("prob", 100);
                special.targetFang = targetFang;
            }
            else
            {
                string type = ((string)param["special"]["type"]).ToLower();
                special = Special.Create(type);
                special.SetParam(param["special"]);
                special.Effect = param["effect"];
                special.Prob = param.GetOrDefault("prob", 100);
                special.targetFang = targetFang;
            }

            special.SetScope(scope);
            return special;
        }

        /// <summary>
        /// Returns 0 for a null or empty path. Otherwise the default step is min(1/count, 0.2): 4
        /// cells give 0.2 and 10 cells give 0.1. SELF and PLAYER scopes return 0 without drawing.
        /// ROOM and AROUND both use ShowRoomEffect with the panel effect.
        /// </summary>
        public static float TestEffect(SpecialScope scope,string effectName= "54_EffectLight", float delay=-1,string panelEffect= "23_EffectFloorFlash")
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            int n = 0;
            if (scope.Path == null || scope.Path.Count() <= 0) return 0;
            if (delay < 0) delay = Math.Min(1.0f / scope.Path.Count(), 0.2f);
            switch (scope.Scope)
            {
                case SpecialScope.ScopeType.SELF:
                    return 0;
                case SpecialScope.ScopeType.PLAYER:
                    return 0;
                case SpecialScope.ScopeType.ROOM:
                    return ShowRoomEffect(scope, panelEffect);
                case SpecialScope.ScopeType.AROUND:
                    return ShowRoomEffect(scope, panelEffect);
                default:
                    // Each cell is delayed by its index times the step, so the returned n*delay is
                    // the full run, e.g. 10 cells at 0.1 gives 1.0 second.
                    scope.Path.ForEach(pos =>
                    {
                        e.Delay(n * delay, () =>
                        {
                            if (panelEffect != null)
                                e.CreateEffectOnMapRoot(panelEffect, pos.x, pos.y, Vector3.one, null);
                            if (effectName != null)
                                e.CreateEffectOnMapRoot(effectName, pos.x, pos.y, Vector3.one, null);
                        });
                        n++;
                    });
                    return n * delay;
            }
            
        }

        #region LuaEffect
        public static float ShowJsonEffect(SpecialScope scope, JToken json)
        {
            // The -1 default is passed through, so each Show method applies its own default delay.
            float delay = json.GetOrDefault<float>("delay", -1);
            switch ((string)json["type"])
            {
                case "none": return 0;
                case "self":
                    return ShowSelfEffect(scope, (string)json["effect"],(string)json["sound"], delay);
                case "rotate":
                    return ShowRotateEffect(scope, (string)json["effect"], json.GetOrDefault("rotate", 0), json.GetOrDefault("num", 1), json.GetOrDefault("speed",1.0f), (string)json["sound"]  , delay);
                case "wave":
                    return ShowWaveEffect(scope, (string)json["effect"], json.GetOrDefault("speed", -1f), (string)json["sound"] , delay);
                case "throw":
                    return ShowThrowEffect(scope, (string)json["effect"], (string)json["hit_effect"], json.GetOrDefault("rotate",false), json.GetOrDefault("speed", -1f), (string)json["sound"] , delay);
                case "around":
                    return ShowAroundEffect(scope, (string)json["effect"], json.GetOrDefault("speed", -1f), (string)json["sound"]  , delay);
                case "room":
                    return ShowRoomEffect(scope, (string)json["effect"], json.GetOrDefault("speed", -1f), (string)json["sound"]  , delay);
                case "team_wave":
                    return ShowTeamWaveEffect(scope, (string)json["effect"], json.GetOrDefault("speed", -1f), json.GetOrDefault("num", -1), (string)json["sound"] , delay);
                case "team_rotate":
                    return ShowTeamRotateEffect(scope, (string)json["effect"], (string)json["sound"] , delay);
                default:
                    // Lua effects report 0 seconds here. The wait is held by the
                    // waitFromLuaCoroutine flag, which only the completion callback clears.
                    MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = true;
                    ScriptMachine.Instance.ExecuteThread("Effects." + (string)json["type"], new object[] { scope, json }, () =>
                    {
                        MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = false;
                    });
                    return 0;
            }
        }
        /// <summary>
        /// Parses the string with Json.NET and dispatches through the JToken overload.
        /// </summary>
        public static float ShowJsonEffect(SpecialScope scope, string json)
        {
            return ShowJsonEffect(scope, JsonConvert.DeserializeObject<JToken>(json));
        }

        public static float ShowSelfEffect(SpecialScope scope, string effectName = null, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (effectName == null) effectName = "72_EffectMagicWand";
            // Only the -1 sentinel becomes 0, so any other negative delay is returned unchanged.
            if (delay == -1) delay = 0;
            e.CreateEffectOnMapRoot(effectName, scope.From.x, scope.From.y, Vector3.one, null);
            if (sound != null) SoundManager.PlaySE(sound);
            return delay;
        }

        public static float ShowRotateEffect(SpecialScope scope, string effectName = null, int rotate = 0, int num = 1, float speed = 1, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (effectName == null) effectName = "72_EffectMagicWand";
            if (delay == -1) delay = 0;
            // Uses one spin per straight path, with a minimum of one even when there are no paths.
            int wind = scope.StraightPaths != null ? scope.StraightPaths.Count() : 1;
            if (wind <= 0) wind = 1;
            float t = 0;
            for (int i=0;i<num;i++)
            {
                for (int n=0;n<wind;n++)
                {
                    // The integer division centres the fan: 3 winds give offsets -45, 0 and 45,
                    // while 2 winds give -45 and 0.
                    float w = n * 45 - wind/ 2*45;
                    e.Delay(t, () => {
                        e.CreateEffectOnMapRoot(effectName, scope.From.x, scope.From.y, (effect) =>
                        {
                            // The base angle follows the scope direction in 45-degree steps, plus
                            // the fixed rotate value and the fan offset.
                            effect.transform.Rotate(0, 0, -180 - scope.Dir.ToNumber() * 45 + rotate+w);
                        });
                    });
                    // Every spin starts 0.3/speed after the previous one, across all rounds, so
                    // with num 1, 3 winds and speed 1 the method returns delay + 0.9.
                    t += 0.3f / speed;
                }
            }
            if (sound != null) SoundManager.PlaySE(sound);
            return delay + t;
        }

        public static float ShowWaveEffect(SpecialScope scope, string effectName = "54_EffectLight", float speed = -1, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (effectName == null) effectName = "54_EffectLight";
            if (speed < 0) speed = 1;
            if (delay < 0) delay = 0;
            float maxTime = 0;
            // Walks each straight path one cell at a time toward its end. The loop stops after ten
            // cells, so cells beyond the tenth are not drawn.
            foreach(var path in scope.StraightPaths)
            {
                float time = 0;
                var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
                var pos = path.From;
                for (int i = 0; i < 10; i++)
                {
                    // Copies the position because pos keeps advancing after the delayed lambda is
                    // queued.
                    POINT p = pos;
                    // Skips the caster's own cell, but that cell still takes its time slot.
                    if (pos != scope.From)
                        e.Delay(time, () =>
                        {
                            e.CreateEffectOnMapRoot(effectName, p.x, p.y, Vector3.one, null);
                        });
                    time += 0.2f / speed;
                    if (pos == path.To) break;
                    pos += dir.ToPos();
                }
                // Returns the slowest path's time. For example, an end three steps from the origin
                // spawns at 0.2, 0.4 and 0.6, and the loop ends with time 0.8.
                maxTime = Math.Max(time, maxTime);
            }
            if (sound != null) SoundManager.PlaySE(sound);
            return maxTime + delay;
        }

        public static float ShowThrowEffect(SpecialScope scope, string throwEffect = null, string hitEffect = null, bool rotate = false, float speed = -1, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (delay < 0) delay = 0;
            if (speed < 0) speed = 1;
            if (throwEffect == null) throwEffect = "54_EffectLight";
            float maxWait = 0f;
            foreach (var path in scope.StraightPaths)
            {
                // Flight time is the larger axis distance divided by 7, then by speed, so 7 cells
                // at speed 1 take 1 second.
                float wait = Math.Max(Math.Abs(path.From.x - path.To.x), Math.Abs(path.From.y - path.To.y)) / 7f;
                wait /= speed;
                e.CreateEffectOnMapRoot(throwEffect, path.From.x, path.From.y, (GameObject effect) =>
                {
                    if (rotate)
                    {
                        var dir = DirectionHelper.CalcDirectionLong(path.From, path.To);
                        effect.transform.Rotate(0, 0, -180 - dir.ToNumber() * 45);
                    }
                    var wd = MonoSingleton<GameManager>.instance.MC_WIDTH;
                    // Tweens to the target in world units of MC_WIDTH per cell, with the row index
                    // negated for the on-screen y, then destroys the projectile when it lands.
                    TweenPosition.Begin(effect, wait, new Vector3(path.To.x * wd, -path.To.y * wd));
                    UnityEngine.Object.Destroy(effect, wait);
                    POINT toPos = path.To;
                    if (hitEffect != null)
                        e.Delay(wait, () =>
                        {
                            e.CreateEffectOnMapRoot(hitEffect, toPos.x, toPos.y);
                        });

                    maxWait = Math.Max(wait, maxWait);
                });
            }
            if (sound != null)SoundManager.PlaySE(sound);
            // The extra 0.1 seconds is added after the longest flight and before the caller's
            // delay.
            return maxWait + 0.1f + delay;
        }

        public static float ShowRoomEffect(SpecialScope scope, string effectName = null, float speed = -1, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (delay == -1) delay = 0;
            if (speed == -1) speed = 1;
            if (effectName == null) effectName = "23_EffectFloorFlash";
            float maxTime = 0;
            foreach (var pos in scope.Path)
            {
                // Uses Manhattan distance, so the flash spreads out as a diamond. A cell 2 across
                // and 1 down starts after 0.3/speed seconds.
                int dist = Math.Abs(scope.From.x - pos.x) + Math.Abs(scope.From.y - pos.y);
                float time= dist*0.1f / speed;
                var pos2 = pos;
                e.Delay(time, () =>
                {
                    e.CreateEffectOnMapRoot(effectName, pos2.x, pos2.y, Vector3.one, null);
                });
                maxTime = Math.Max(time, maxTime);
            }
            if (sound != null) SoundManager.PlaySE(sound);
            return maxTime + delay;
        }

        public static float ShowAroundEffect(SpecialScope scope, string effectName = null, float speed = -1, string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (delay == -1) delay = 0;
            if (speed == -1) speed = 1;
            if (effectName == null) effectName = "23_EffectFloorFlash";
            float maxTime = 0;
            foreach (var pos in scope.Path)
            {
                // Uses the larger axis distance instead, so the flash spreads out as square rings.
                // The same cell 2 across and 1 down starts after 0.2/speed seconds.
                int dist = Math.Max(Math.Abs(scope.From.x - pos.x),Math.Abs(scope.From.y - pos.y));
                float time = dist * 0.1f / speed;
                var pos2 = pos;
                e.Delay(time, () =>
                {
                    e.CreateEffectOnMapRoot(effectName, pos2.x, pos2.y, Vector3.one, null);
                });
                maxTime = Math.Max(time, maxTime);
            }
            if (sound != null) SoundManager.PlaySE(sound);
            return maxTime+delay;
        }

        public static float ShowTeamWaveEffect(SpecialScope scope, string effectName = null, float speed = -1, int num = -1,string sound = null, float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (delay == -1) delay = 0;
            if (speed == -1) speed = 1;
            if (num == -1) num = 10;
            if (effectName == null) effectName = "23_EffectFloorFlash";
            float maxTime = 0;
            // Draws num rows of roughly num/2 effects each, placed in local coordinates on the
            // effect root rather than on map cells. Row y starts after y/num/speed seconds.
            for (int y = 0; y < num; y++)
            {
                for (int x = 0; x < num; x += 2)
                {
                    float wait = 1.0f * y / num;
                    float time = wait * 1 / speed;
                    float y2 = y;
                    float x2 = x;
                    e.Delay(time, () =>
                    {
                        e.CreateEffectOnEffectRoot(effectName, (GameObject obj) =>
                            {
                                // The y%2 term shifts odd rows by one column, and both axes get up
                                // to 30 units of jitter from UnityEngine.Random rather than
                                // RogueDataManager.Random. TeamDir flips the vertical sweep. With
                                // num 10, row 0 sits at 600 and row 9 at -480, before the flip.
                                Vector3 v = new Vector3((-0.5f + ((y2%2f) + x2) / num) * 640f+ UnityEngine.Random.Range(-30f,30f), ((0.5f-wait) * 1200f+ UnityEngine.Random.Range(-30f, 30f)) * scope.TeamDir);
                                obj.transform.localPosition = v;
                            });
                    });
                    maxTime = Math.Max(time, maxTime);
                }
            }
            if (sound != null) SoundManager.PlaySE(sound);
            // The last row's start, (num-1)/num/speed, is the reported length, e.g. 0.9 for num 10
            // at speed 1.
            return maxTime + delay;
        }

        public static float ShowTeamRotateEffect(SpecialScope scope, string effectName = null,string sound = null,float delay=-1)
        {
            var e = MonoSingleton<GameEffectCreator>.instance;
            if (effectName == null) effectName = "72_EffectMagicWand";
            if (delay == -1) delay = 0;
            // TeamDir 1 gives a final rotation of 0 degrees and TeamDir -1 gives 180 degrees.
            int dir = -scope.TeamDir * 90;
            e.CreateEffectOnEffectRoot(effectName, (GameObject effect) =>
            {
                effect.transform.Rotate(0, 0, 90 + dir);
            });
            if (sound != null) SoundManager.PlaySE(sound);
            return delay;
        }

        /// <summary>
        /// Queues the effect as a command entry at a copy of pos instead of spawning it here, and
        /// returns no duration.
        /// </summary>
        public static void ShowEffect(POINT pos, string effectName=null,string soundName=null, float delay=-1,string message=null)
        {
            COMMAND.DATA data = new COMMAND.DATA("P152");
            data.fromPosition = new POINT(pos);
            data.obj =new ShowEffectParam {
                EffectName=effectName,
                SoundName=soundName,
                Delay=delay,
                Message=message,
            };
            Helper.Add(data);
        }

        public static void ShowMessage(string messageCode,params string[] strs)
        {
            var sb = new System.Text.StringBuilder();
            int i = 0;
            foreach (var s in strs)
            {
                // Builds an object keyed by argument index: ("X", "a", "b") yields
                // {"0":"a","1":"b"}.
                sb.Append("\"").Append(i).Append("\":\"").Append(s).Append("\",");
                i++;
            }
            var str = sb.ToString();
            // Trims the trailing comma. With no arguments the Math.Max guard keeps the Substring
            // length at zero, which gives "{}".
            var data = new COMMAND.DATA(messageCode, "{" + str.Substring(0, Math.Max(0,str.Length - 1)) + "}");
            Helper.Add(data);
        }
        #endregion
    }
}
