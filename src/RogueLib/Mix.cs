/*
 * Bundles several child specials into one, rebuilding them from param "specials" on each Execute
 * with this special's scope and origin. Execute must run before ShowEffect or EffectToCharacter,
 * because both read the child list that Execute builds. Only the first child's visuals play, but
 * every child rolls its own hit chance against each target.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using static ExcelItems;
using RogueLib.COMMAND;
using PellevoLib.CS;
using RogueLib.PLAYER;
namespace RogueLib
{
    [SpecialID("mix")]
    class Mix:Special
    {
        List<Special> specials;
        public Mix()
        {

        }
        /*
         * {
	"id":"confuse-a",
	"para": {
		"specials": [
			{
				"type":"memoryclear",
				"pow":70
			},{
				"type":"confuse"
			}
		]
	},
	"subdata":{"@id":"pow"}	
}
         */
        public override void Execute(POINT _from, List<POINT> targets, DIRECTION dir)
        {
            // Child types are lowercased before lookup, and every child shares this.Scope, so a
            // Mix built by SpecialUtil passes its skill-level scope down to its children.
            specials = (param["specials"] as JArray).Select(json =>
            {
                string type = ((string)json["type"]).ToLower();
                var special = Special.Create(type);
                special.SetParam(json);
                special.SetScope(this.Scope);
                special.SetFrom(_from);
                return special;
            }).ToList();
            base.Execute(_from, targets, dir);
        }

        public override void ShowEffect()
        {
            // The bundle shows only the first child's effect and waits for its Delay, so the
            // specials array needs at least one entry.
            specials[0].ShowEffect();
            Delay = specials[0].Delay;
        }
        public override void EffectToCharacter(CharacterData target)
        {
            foreach (var sp in specials)
            {
                if (!RogueDataManager.Random.Probability(sp.HitRate)) continue;
                // Hit points are checked before each child, so once an earlier child drops the
                // target to zero or below, the later children skip it.
                if (target.hitPoint <= 0) continue;
                sp.EffectToCharacter(target);
            }
        }
    }
}
