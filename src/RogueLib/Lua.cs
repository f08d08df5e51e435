/*
 * Sends a special's events and character effects to the script function "Specials." plus the
 * lua_type parameter, or plus the LuaType field when that parameter is absent.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;


namespace RogueLib
{
    [SpecialID("lua")]
    class Lua : Special
    {
        public string LuaType;

        public Lua() { }
        public Lua(string luaType)
        {
            this.LuaType = luaType;
        }

        public override JToken OnEvent(JToken arg)
        {
            object result = ScriptMachine.Instance.Execute("Specials." + param.GetOrDefault("lua_type", LuaType), this, arg);
            if (result != null)
            {
                // A non-null script result is wrapped as a JSON value, and a null result yields
                // null.
                return new JValue(result);
            }
            else
            {
                return null;
            }
        }

        public override void EffectToCharacter(CharacterData target)
        {
            ScriptMachine.Instance.Execute("Specials." + param.GetOrDefault("lua_type", LuaType), this, target);
        }
    }
}
