/*
 * Answers every event with its pow value, ignoring the argument.
 */
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
namespace RogueLib
{
    [SpecialID("value")]
    class Value:Special
    {
        public Value()
        {

        }
        public override JToken OnEvent(JToken arg)
        {
            return pow;
        }
    }
}
