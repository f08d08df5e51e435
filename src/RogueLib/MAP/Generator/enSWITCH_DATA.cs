namespace RogueLib.MAP.Generator
{
	/// <summary>
	/// Values of the TMX layers (StageDataManager.TmxChipData).
	/// </summary>
	public class enSWITCH_DATA
	{
		// floortype の値、DOOR は attribute のビット
		public enum ATTR
		{
			DOOR = 0x01,
			OBSTACLE = 2,
			ROOM_HALL = 3,
			ROOM_COREDOOR = 4,
		}

		// startgoal: 下位 4 ビットがスタート、上位 4 ビットがゴール番号
		public enum STARTGOAL
		{
			START = 0x01,
			START_FORCED = 0x02,
			START_MASK = 0x0F,
			GOAL_MASK = 0xF0,
		}

		// control: 下位 8 ビットが敵の向き
		public enum CONTROL
		{
			DIRECITON_MASK = 0xFF,
			NO_TELEPORT = 0x100,
		}

		public enum DIRECTION
		{
			NORTHEAST = 0x01,
			NORTH = 0x02,
			NORTHWEST = 0x04,
			EAST = 0x08,
			WEST = 0x10,
			SOUTHEAST = 0x20,
			SOUTH = 0x40,
			SOUTHWEST = 0x80,
		}

		public enum SPECIALTYPE
		{
			MONSTER_HOUSE = 0x01,
			BOSS_HOUSE = 0x02,
		}
	}
}
