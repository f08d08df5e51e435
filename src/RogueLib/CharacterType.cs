using SLua;

namespace RogueLib
{
	/// <summary>
	/// キャラクターの種類
	/// </summary>
	[CustomLuaClass]
	public enum CharacterType
	{
		/// <summary>
		/// CustomLuaClass exports these names to Lua, so renaming a member changes what scripts
		/// see.
		/// </summary>
		Player	= 0,
		Enemy	= 1,
	}
}
