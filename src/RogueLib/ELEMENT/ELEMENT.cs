/*
 * Converts an element name to TYPE by exact enum-name parsing. When parsing throws, a few
 * alternate spellings are tried, and anything else becomes TYPE.NONE.
 */
using System;

namespace RogueLib.ELEMENT
{
    public static class Element
    {
        public static TYPE GetType(string name)
        {
            try
            {
                // A null name throws ArgumentNullException, which this catch also takes, so null
                // ends at TYPE.NONE.
                return (TYPE)Enum.Parse(typeof(TYPE), name);
            }
            catch (ArgumentException)
            {
                if (name == "COFUSE") return TYPE.CONFUSE;
                if (name == "TREE") return TYPE.WOOD;
                if (name == "NONE") return TYPE.LIGHT;
            }

            return TYPE.NONE;
        }
    }
}
