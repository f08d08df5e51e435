/*
 * Eight compass directions exposed to Lua, each given its own bit of a byte, laid out row by row
 * from the north-east corner, so directions combine into masks, for example NORTH|EAST gives 0x0A.
 */
using SLua;

namespace RogueLib
{
	#region 方向
	/// <summary>
	/// 方向
	/// </summary>
	[CustomLuaClass]
	public enum DIRECTION
	{
		NONE			= 0,		//0000_0000

		//斜め------------------
		SOUTHWEST		= 0x80,		//1000_0000
		SOUTHEAST		= 0x20,		//0010_0000
		NORTHWEST		= 0x04,		//0000_0100
		NORTHEAST		= 0x01,		//0000_0001

		//縦------------------
		SOUTH			= 0x40,		//0100_0000
		NORTH			= 0x02,		//0000_0010

		//横------------------
		WEST			= 0x10,		//0001_0000
		EAST			= 0x08,		//0000_1000
	}
	#endregion
}
