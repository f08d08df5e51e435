/*
 * Parses a scope name by exact enum name. Names that fail to parse, including null or empty,
 * become TYPE.NONE.
 */
using System;


namespace RogueLib.SCOPE
{
    public static class Scope
    {
        public static TYPE getType(string name)
        {
            TYPE result;

            try
            {
                result = (TYPE)Enum.Parse(typeof(TYPE), name);
            }
            catch (ArgumentException)
            {
                result = TYPE.NONE;
            }

            return result;
        }
    }
}
