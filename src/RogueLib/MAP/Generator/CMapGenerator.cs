namespace RogueLib.MAP.Generator
{
	public class CMapGenerator
	{
		/// <summary>
		/// Sides of a room, in the order of CCONNECTION.direction and of RoomData.direction's bits.
		/// </summary>
		public class CONST_DIRECTION
		{
			public const int UP = 0;
			public const int DOWN = 1;
			public const int RIGHT = 2;
			public const int LEFT = 3;
		}
	}
}
