/// <summary>マップチップの層です。値は MapChipObject.type と同じです。</summary>
public enum MapChipType
{
	BASE = 1,		// 通常床
	BACK = 2,		// 床以下
	BACK_FRONT = 3,	// 床以下の手前
	FRONT = 4,		// 床以上壁
}

/// <summary>
/// マップチップの層の描画順 (UIWidget.depth) です。Base, BackBack, FrontBack は
/// MapChipObject の Load の既定値と同じで、BackBack の 5 が床以下の印です。
/// </summary>
public enum MapChipLayerDepth
{
	Base = 1,
	BackBack = 5,
	BackFront = 10,
	FrontBack = 30,
}

/// <summary>RogueEngine.GetMapMaskType の値です。0 は暗闇なしです。</summary>
public enum MapMaskType
{
	None = 0,
}
