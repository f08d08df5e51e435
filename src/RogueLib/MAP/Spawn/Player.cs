/*
 * Sets MapManager.startPoint. A non-zero forced start wins; otherwise one point is drawn at random
 * from the start list. With neither, startPoint keeps whatever it already held. PlayerCamera
 * inherits this choice unchanged.
 */
using System.Collections.Generic;

namespace RogueLib.MAP.Spawn
{
    /// <summary>
    /// ステージのプレイヤー開始位置。固定の開始点があればそこ、無ければ開始点の中から抽選
    /// </summary>
    public class Player
    {
        public void generate()
        {
            MapManager mapManager = MapManager.Instance;
            if (!mapManager.startForcedPoint.IsZero)
            {
                mapManager.startPoint = new POINT(mapManager.startForcedPoint);
            }
            else if (mapManager.startPointList.Count > 0)
            {
                List<POINT> list = mapManager.startPointList;
                mapManager.startPoint = new POINT(RogueDataManager.Random.Lots(ref list));
            }
        }
    }

    /// <summary>
    /// PVP のカメラ開始位置。プレイヤーと同じ決め方
    /// </summary>
    public class PlayerCamera : Player
    {
    }
}
