namespace RogueLib.MAP.EVENT
{
	/// <summary>
	/// イベントタイプ
	/// </summary>
	public enum TYPE : byte
	{
		//以下の値を作る時は「_」を使わないこと
		NONE				= 0x00,			//0x0000_0000
		STAIRS				= 0x01,			//0x0000_0001
		/// <summary>
		/// PITFALL (0x03) contains the STAIRS bit. Both SYSTEM values set the top bit, 0x80.
		/// </summary>
		PITFALL				= 0x03,			//0x0000_0011
		ACTION				= 0x10,			//0x0001_0000
		MESSAGE				= 0x20,			//0x0010_0000
		NOTIFICATION		= 0x40,			//0x0100_0000

		//以下はシステム
		SYSTEM_DOOR			= 0xA0,			//0x1010_0000
		SYSTEM_MONSTERHOUSE	= 0xC0,			//0x1100_0000
	}
}
