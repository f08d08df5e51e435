/*
 * Returns true when a probability roll succeeds, or a debug setting forces it, and the event's
 * element is in the configured list; otherwise returns null.
 */
using System.Linq;
using static ExcelItems;
using Newtonsoft.Json.Linq;
using RogueLib.COMMAND;
using RogueLib.PLAYER;
using PellevoLib.CS;
namespace RogueLib
{
    [SpecialID("guard")]
    class Guard:Special
    {
        public Guard()
        {

        }
        public override JToken OnEvent(JToken arg)
        {
            string element = (string)arg;
            // A pow of zero falls back to Prob, so pow overrides the base chance whenever it is
            // set.
            var p = pow==0 ? Prob : pow;
            if (RogueDataManager.Random.Probability(p)||Configure.GetBool("Game.DebugAlwaysInvokeSoul",false))
            {
                // Only the list entries are upper-cased, so the incoming element matches only if
                // it is already upper case.
                if (param["element"].ToJArray().Any(t => ((string)t).ToUpper() == element))
                {
                    return true;
                }
            }
            return null;
        }
    }
}
