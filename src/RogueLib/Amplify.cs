/*
 * Computes an extra damage amount from the special's JSON parameters. Each key under "target" that
 * matches an enemy's status, driver parameter, race type or property adds its value minus one.
 * Each key under "area" that equals the current dungeon area id also adds its value minus one, and
 * a matched status additionally requests a flash.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace RogueLib
{
    [SpecialID("amplify")]
    class Amplify : Special
    {

        public Amplify()
        {
        }

        public override AmplifyDamageInfo AmplifyDamage(CharacterData target)
        {
            float amp = 0f;
            bool show_flash = false;

            if (param["target"] != null)
            {
                foreach (var kv in (JObject)param["target"])
                {
                    if (target.Type == CharacterType.Enemy)
                    {
                        if (target.IsStatus(kv.Key))
                        {
                            show_flash = true;
                            // Values act as multipliers and their excess is summed, so 1.5 and 1.2
                            // give 0.5 + 0.2 = 0.7, not 0.8.
                            amp += (float)kv.Value - 1f;
                        }
                        else if (target.IsDriverParam(kv.Key) || target.IsRaceType(kv.Key) || target.IsProperty(kv.Key))
                        {
                            amp += (float)kv.Value - 1f;
                        }
                    }
                }
            }

            {
                // The area id is turned into a string because JSON object keys are strings.
                string area_name = "" + MapManager.Instance.DungeonData.area.areaId;
                if (param["area"] != null)
                {
                    foreach (var kv in (JObject)param["area"])
                    {
                        if (kv.Key == area_name)
                        {
                            amp += (float)kv.Value - 1f;
                        }
                    }
                }
            }

            return new AmplifyDamageInfo() { Amplifier = amp, ShowFlash = show_flash };
        }
    }
}
