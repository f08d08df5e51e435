/*
 * Defines a pair of points that calls Clone on both inputs when built, and a class attribute that
 * passes one or more string keys to its RegisterAttribute base.
 */
using RogueLib.COMMAND;
using RogueLib.ELEMENT;
using RogueLib.MAP;
using RogueLib.MAP.ITEM;
using System.Linq;
using PellevoLib.CS;

namespace RogueLib {
    public struct POINT2 {
        public POINT From;
        public POINT To;
        public POINT2(POINT from, POINT to) {
            From = from.Clone() as POINT;
            To = to.Clone() as POINT;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = true)]
    public class SpecialIDAttribute : RegisterAttribute {
        public SpecialIDAttribute(params string[] keys) : base(keys) {
        }
    }
}
