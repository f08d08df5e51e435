/*
 * Builds a floor from fixed room templates laid out on a grid of three columns and five rows, then
 * writes it into the MapManager map array. GenerateMap repeats CreateFloor until it returns true
 * and then calls WriteMap, which reads roomDataList, roomRectList and hallwayList as the last
 * successful CreateFloor left them. CreateFloor random-walks a graph of room links across the
 * grid, picks a template whose door sides fit each room's links, places rectangles by nudging them
 * around collisions, lays hallways, may add extra hallways, centres the floor and registers rooms
 * and marked points with MapManager. ParseRoom and refPickupRoom split a template into separate
 * room regions. getDoorList and isHitHallwayAndWrite serve the three hallway builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RogueLib.MAP.Generator
{
    // 固定型ダンジョン生成タイプ
    internal class MapTypeC : MapBase
    {
        /// <summary>
        /// MapManager singleton, fetched again at the start of each CreateFloor. It receives
        /// maxRoomNo, the per-room dictionaries and point lists, and its mapArray is written by
        /// both CreateFloor and WriteMap.
        /// </summary>
        private MapManager rmm;
        /// <summary>
        /// StageDataManager singleton. It supplies the room template list, the decoded TMX data and
        /// the map chip number tables.
        /// </summary>
        private StageDataManager sdm;

        /// <summary>
        /// Template chosen for each room index, indexed the same way as connectionRoomList and
        /// roomRectList. WriteMap reads it after CreateFloor has returned true.
        /// </summary>
        private List<StageDataManager.RoomData> roomDataList;
        private int roomCountMax;
        /// <summary>
        /// Placed rectangle of each room in map cells. refFloorMapping fills it, CreateFloor shifts
        /// it twice, and WriteMap uses it to offset every template cell.
        /// </summary>
        private List<CRECT> roomRectList;
        /// <summary>
        /// Hallways laid so far. refCreateHallway adds those for walk links and the Ex1/Ex2
        /// builders add extra ones; WriteMap carves every entry.
        /// </summary>
        private List<HALLWAY> hallwayList;
        /// <summary>
        /// Gives the opposite of each direction index. Indices are 0 north, 1 south, 2 east and 3
        /// west throughout, so north (0) maps to south (1) and east (2) maps to west (3).
        /// </summary>
        private int[] reverseDirection = { 1, 0, 3, 2 };
        /// <summary>
        /// Grid step in x for each direction index. Only east (+1) and west (−1) change x.
        /// </summary>
        private int[] linkX = { 0, 0, 1, -1 };
        /// <summary>
        /// Grid step in y for each direction index. North is −1 and south is +1, so y grows
        /// southward.
        /// </summary>
        private int[] linkY = { -1, 1, 0, 0 };
        /// <summary>
        /// Inclusive x bounds of the room grid: three columns, −1 to 1, around room 0 at the
        /// origin.
        /// </summary>
        private int[] minmaxX = { -1, 1 };
        /// <summary>
        /// Inclusive y bounds of the room grid: five rows, −2 to 2.
        /// </summary>
        private int[] minmaxY = { -2, 2 };
        /// <summary>
        /// Occupancy grid for the extra-hallway pass: 1 marks room cells, 2 marks hallway cells and
        /// 0 is free. isHitHallwayAndWrite tests new paths against it and reserves them in it.
        /// </summary>
        private int[,] floorMap = new int[MAP.CONST.MAX_WIDTH, MAP.CONST.MAX_HEIGHT];
        /// <summary>
        /// Picks a random template from lotsList whose door mask contains every side the room is
        /// linked on. Each linked slot in directionArray (not −1) sets one bit: north 0x1, south
        /// 0x2, east 0x4, west 0x8. A room linked north and east needs 0x5, so templates with 0x5,
        /// 0x7, 0xD or 0xF qualify, because extra door sides are allowed. Returns null when the
        /// list is empty or nothing qualifies; CreateFloor then falls back to another pool or
        /// abandons the attempt.
        /// </summary>
        private StageDataManager.RoomData LotsRoom(ref List<StageDataManager.RoomData> lotsList, int[] directionArray, bool removeFlag = false)
        {
            if (lotsList.Count == 0)
            {
                return null;
            }
            Byte direction = 0;
            if (directionArray[0] != -1)
            {
                direction |= 0x1;
            }
            if (directionArray[1] != -1)
            {
                direction |= 0x2;
            }
            if (directionArray[2] != -1)
            {
                direction |= 0x4;
            }
            if (directionArray[3] != -1)
            {
                direction |= 0x8;
            }
            // Superset test: (mask & required) == required keeps templates that have at least the
            // required doors.
            List<StageDataManager.RoomData> backupList = lotsList.FindAll(dt => (dt.direction & direction) == direction);
            if (backupList.Count == 0)
            {
                return null;
            }
            int at = RogueDataManager.Random.RangeInt(0, backupList.Count);
            if (removeFlag)
            {
                StageDataManager.RoomData ret = backupList[at];
                backupList.Remove(ret);
                return ret;
            }
            return backupList[at];
        }
        /// <summary>
        /// Swaps two values through a temporary and returns true; the catch path returns false.
        /// WriteMap ignores the result and uses the swap only to put segment end points in order.
        /// </summary>
        private bool SwapValue<T>(ref T a, ref T b)
        {
            try
            {
                T work = a;
                a = b;
                b = work;
                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Retries CreateFloor until it returns true, then writes the result. Each retry reads
        /// driverParam again, so the room count and the boss room are drawn anew. The loop has no
        /// attempt limit.
        /// </summary>
        public override bool GenerateMap()
        {
            while (true)
            {
                if (CreateFloor())
                {
                    // WriteMap must follow a successful CreateFloor because it reads the fields
                    // that call filled.
                    WriteMap();
                    return true;
                }
            }
        }
        /// <summary>
        /// Builds one candidate floor and returns false only when no template fits the doors some
        /// room needs. It reads driverParam, draws the room count and an optional boss room, and
        /// random-walks the link graph. Failed walks and oversized layouts restart at reCreate. It
        /// then picks templates, optionally adds extra links, places rectangles, lays and slides
        /// hallways, centres the floor, adds extra hallways, and registers room regions and their
        /// marked points with MapManager.
        /// </summary>
        private bool CreateFloor()
        {
            rmm = MapManager.Instance;
            sdm = StageDataManager.Instance;
            StageDataManager.StageData stageData = rmm.StageData;
            // driverParam is a JSON object. roomCount is required; extraHallway and
            // bossRoomGroupId are optional.
            Newtonsoft.Json.Linq.JObject jobject = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(stageData.driverParam);
            // roomCount is either a single number or a range "min-max". For example, "4-6" splits
            // into ["4","6"] and RangeInt(4, 7) is drawn. The upper bound is passed one past max,
            // matching how RangeInt(0, Count) is used for list indices elsewhere.
            string[] roomCountStringArray = jobject["roomCount"].ToString().Split('-');
            if (roomCountStringArray.Length > 1)
            {
                rmm.maxRoomNo = RogueDataManager.Random.RangeInt(int.Parse(roomCountStringArray[0]), (int.Parse(roomCountStringArray[1]) + 1));
            }
            else
            {
                rmm.maxRoomNo = int.Parse(roomCountStringArray[0]);
            }
            // Extra hallways are on by default and are turned off only by an explicit extraHallway
            // of 0.
            bool extraHallway = true;
            if ((jobject["extraHallway"] != null) && (int.Parse(jobject["extraHallway"].ToString()) == 0))
            {
                extraHallway = false;
            }
            StageDataManager.RoomData bossRoomData = null;
            DIRECTION bossDirection = DIRECTION.NONE;
            // With a boss group, one of its templates is chosen and becomes an extra room at the
            // last index. bossDirection records on which side of its parent that room must sit.
            if (jobject["bossRoomGroupId"] != null)
            {
                int roomGroupId = int.Parse(jobject["bossRoomGroupId"].ToString().Trim());
                List<StageDataManager.RoomData> tmpBossRoomDataList = sdm.roomDataList.FindAll(dt => dt.groupId == roomGroupId);
                if (tmpBossRoomDataList.Count != 0)
                {
                    int rndBossRoomDataId = RogueDataManager.Random.RangeInt(0, tmpBossRoomDataList.Count);
                    bossRoomData = tmpBossRoomDataList[rndBossRoomDataId];
                    List<DIRECTION> bossDirectionList = new List<DIRECTION>();
                    // A north door (0x1) on the boss template means the boss room sits south of
                    // its parent, so that door faces the parent. Likewise south 0x2 gives NORTH,
                    // east 0x4 gives WEST and west 0x8 gives EAST.
                    if ((bossRoomData.direction & 0x1) != 0)
                    {
                        bossDirectionList.Add(DIRECTION.SOUTH);
                    }
                    if ((bossRoomData.direction & 0x2) != 0)
                    {
                        bossDirectionList.Add(DIRECTION.NORTH);
                    }
                    if ((bossRoomData.direction & 0x4) != 0)
                    {
                        bossDirectionList.Add(DIRECTION.WEST);
                    }
                    if ((bossRoomData.direction & 0x8) != 0)
                    {
                        bossDirectionList.Add(DIRECTION.EAST);
                    }
                    // When the template has doors on several sides, one of the matching placements
                    // is drawn at random.
                    bossDirection = RogueDataManager.Random.Lots(ref bossDirectionList);
                    // The boss adds one room to the count. A roomCount of 5 gives 6 rooms, with
                    // the boss at index 5.
                    rmm.maxRoomNo++;
                }
            }
        // Restart point for the whole layout. The link graph, templates, rectangles and hallways
        // are rebuilt, while maxRoomNo and the boss choice are kept. retryCount is reset to 10 on
        // each jump because its declaration comes after the label.
        reCreate:
            List<CCONNECTION> connectionRoomList = new List<CCONNECTION>(rmm.maxRoomNo);
            // One CCONNECTION per room, with roomNo equal to its index. The code treats −1 in its
            // direction arrays as "no link".
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                CCONNECTION connectRoom = new CCONNECTION();
                connectRoom.roomNo = i;
                connectionRoomList.Add(connectRoom);
            }
            // The walk starts on room 0 in grid cell (0,0). parentRoomId is the room the walk
            // stands on, and childRoomId is the next index to place.
            int parentRoomId = 0;
            int childRoomId = 0 + 1;
            int direction = 0;
            int posX = 0;
            int posY = 0;
            // Number of walk restarts allowed before the whole graph is rebuilt at reCreate.
            int retryCount = 10;
            List<int> dictionList = new List<int>(4);
            // Each pass picks a direction from the current room. A free slot there places the next
            // room one cell away; an occupied slot moves the walk into that neighbour. The loop
            // ends once every room index has been placed.
            while (true)
            {
                if (childRoomId >= rmm.maxRoomNo)
                {
                    break;
                }
                // Candidate directions keep the walk inside the grid. On the west edge (x = −1)
                // only east (2) is offered, and on the east edge only west (3).
                dictionList.Clear();
                if (posX == minmaxX[0])
                {
                    dictionList.Add(2);
                }
                else if (posX == minmaxX[1])
                {
                    dictionList.Add(3);
                }
                else
                {
                    dictionList.Add(2);
                    dictionList.Add(3);
                }
                // Vertical moves are entered twice so they are favoured. In the middle cell the
                // list is [2,3,0,0,1,1], giving north or south a 4-in-6 chance. At the north edge
                // (y = −2) only south is offered, and at the south edge only north.
                if (posY == minmaxY[0])
                {
                    dictionList.Add(1);
                    dictionList.Add(1);
                }
                else if (posY == minmaxY[1])
                {
                    dictionList.Add(0);
                    dictionList.Add(0);
                }
                else
                {
                    dictionList.Add(0);
                    dictionList.Add(0);
                    dictionList.Add(1);
                    dictionList.Add(1);
                }
                if (dictionList.Count == 0)
                {
                    retryCount--;
                    if (retryCount < 0)
                    {
                        goto reCreate;
                    }
                    posX = 0;
                    posY = 0;
                    parentRoomId = 0;
                    continue;
                }
                bool exFlag = false;
                // Entries are drawn by position in dictionList, so a direction listed twice is
                // twice as likely.
                direction = dictionList[RogueDataManager.Random.RangeInt(0, dictionList.Count)];
                // The parent has no link on this side, so a new room goes there.
                if (connectionRoomList[parentRoomId].direction[direction] == -1)
                {
                    // The last index is the boss room. The random direction is replaced by the
                    // side fixed in bossDirection, so the template door it was derived from faces
                    // the parent.
                    if ((childRoomId == rmm.maxRoomNo - 1) && (bossDirection != DIRECTION.NONE))
                    {
                        exFlag = true;
                        if (bossDirection == DIRECTION.NORTH)
                        {
                            // North maps to 0, south to 1, east to 2 and west to 3, the same
                            // indices used by linkX and linkY.
                            direction = 0;
                        }
                        else if (bossDirection == DIRECTION.SOUTH)
                        {
                            direction = 1;
                        }
                        else if (bossDirection == DIRECTION.EAST)
                        {
                            direction = 2;
                        }
                        else if (bossDirection == DIRECTION.WEST)
                        {
                            direction = 3;
                        }
                        // If the parent already uses the boss side, the walk restarts from room 0
                        // and spends one retry. The eleventh such failure drives retryCount below
                        // 0 and rebuilds the graph.
                        if (connectionRoomList[parentRoomId].direction[direction] != -1)
                        {
                            retryCount--;
                            if (retryCount < 0)
                            {
                                goto reCreate;
                            }
                            posX = 0;
                            posY = 0;
                            parentRoomId = 0;
                            continue;
                        }
                    }
                    // The link is written on both rooms, in direction and in hallwayDirection. The
                    // hallwayDirection links form the tree that refFloorMapping follows and
                    // refCreateHallway turns into hallways.
                    connectionRoomList[parentRoomId].direction[direction] = childRoomId;
                    connectionRoomList[parentRoomId].hallwayDirection[direction] = childRoomId;
                    connectionRoomList[childRoomId].direction[reverseDirection[direction]] = parentRoomId;
                    connectionRoomList[childRoomId].hallwayDirection[reverseDirection[direction]] = parentRoomId;
                    // posX and posY become the child's grid cell; for example, going east from
                    // (0,−1) gives (1,−1).
                    posX += linkX[direction];
                    posY += linkY[direction];
                    connectionRoomList[childRoomId].position.x = posX;
                    connectionRoomList[childRoomId].position.y = posY;
                    // The new room becomes the room the walk stands on.
                    parentRoomId = childRoomId;
                    // An ordinary new room is linked on each free side to any room found in the
                    // neighbouring cell. Only direction is set, not hallwayDirection, so these
                    // links get a hallway only through the extra-hallway stage. The boss room
                    // skips this step.
                    if (!exFlag)
                    {
                        // posY and posX visit the north, south, east and west neighbours in turn:
                        // −1 and +2 in y, then −1 in y with +1 in x, then −2 in x. The final +1
                        // restores the room's own cell.
                        posY -= 1;
                        if (connectionRoomList[parentRoomId].direction[0] == -1)
                        {
                            CCONNECTION unionCon = connectionRoomList.Find(dt => (dt.position.x == posX) && (dt.position.y == posY));
                            if (unionCon != null)
                            {
                                connectionRoomList[parentRoomId].direction[0] = unionCon.roomNo;
                                connectionRoomList[unionCon.roomNo].direction[1] = parentRoomId;
                            }
                        }
                        posY += 2;
                        if (connectionRoomList[parentRoomId].direction[1] == -1)
                        {
                            CCONNECTION unionCon = connectionRoomList.Find(dt => (dt.position.x == posX) && (dt.position.y == posY));
                            if (unionCon != null)
                            {
                                connectionRoomList[parentRoomId].direction[1] = unionCon.roomNo;
                                connectionRoomList[unionCon.roomNo].direction[0] = parentRoomId;
                            }
                        }
                        posY -= 1;
                        posX += 1;
                        if (connectionRoomList[parentRoomId].direction[2] == -1)
                        {
                            CCONNECTION unionCon = connectionRoomList.Find(dt => (dt.position.x == posX) && (dt.position.y == posY));
                            if (unionCon != null)
                            {
                                connectionRoomList[parentRoomId].direction[2] = unionCon.roomNo;
                                connectionRoomList[unionCon.roomNo].direction[3] = parentRoomId;
                            }
                        }
                        posX -= 2;
                        if (connectionRoomList[parentRoomId].direction[3] == -1)
                        {
                            CCONNECTION unionCon = connectionRoomList.Find(dt => (dt.position.x == posX) && (dt.position.y == posY));
                            if (unionCon != null)
                            {
                                connectionRoomList[parentRoomId].direction[3] = unionCon.roomNo;
                                connectionRoomList[unionCon.roomNo].direction[2] = parentRoomId;
                            }
                        }
                        posX += 1;
                    }
                    // The next room index is used only after a room has actually been placed.
                    childRoomId += 1;
                }
                else
                {
                    // Following an existing link: the walk moves into that room and takes its grid
                    // cell as the current position.
                    parentRoomId = connectionRoomList[parentRoomId].direction[direction];
                    posX = connectionRoomList[parentRoomId].position.x;
                    posY = connectionRoomList[parentRoomId].position.y;
                }
            }
            // Fixed groups each get one attempt to supply a room. Random groups form a shared pool
            // whose templates may be drawn more than once.
            List<int> fixRoomGroupIdList = DriverParamRoomSplitter(stageData.fixedRoomGroupParam);
            List<int> rndRoomGroupIdList = DriverParamRoomSplitter(stageData.randomRoomGroupParam);
            List<StageDataManager.RoomData> backupRoomDataList = new List<StageDataManager.RoomData>();
            for (int i = 0; i < rndRoomGroupIdList.Count; i++)
            {
                backupRoomDataList.AddRange(sdm.roomDataList.FindAll(dt => dt.groupId == rndRoomGroupIdList[i]));
            }
            roomDataList = new List<StageDataManager.RoomData>(rmm.maxRoomNo);
            // Picks a template for each room index in order, using that room's link sides as the
            // required door mask.
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                StageDataManager.RoomData setData = null;
                // The boss room keeps the template chosen earlier, whose door side bossDirection
                // was derived from.
                if ((i == rmm.maxRoomNo - 1) && (bossDirection != DIRECTION.NONE))
                {
                    roomDataList.Add(bossRoomData);
                }
                else
                {
                    // A random remaining fixed group is tried first. It is removed from the list
                    // whether or not one of its templates fits.
                    if (fixRoomGroupIdList.Count > 0)
                    {
                        int fixGroupId = RogueDataManager.Random.Lots(ref fixRoomGroupIdList);
                        List<StageDataManager.RoomData> fixList = sdm.roomDataList.FindAll(dt => dt.groupId == fixGroupId);
                        fixRoomGroupIdList.Remove(fixGroupId);
                        setData = LotsRoom(ref fixList, connectionRoomList[i].direction, true);
                        if (setData != null)
                        {
                            roomDataList.Add(setData);
                            continue;
                        }
                    }
                    // Otherwise the random pool is used. A null here means no template has doors
                    // on every side this room is linked on, so the attempt fails and GenerateMap
                    // starts over.
                    setData = LotsRoom(ref backupRoomDataList, connectionRoomList[i].direction);
                    if (setData == null)
                    {
                        // The failure is logged only under the "Dev" condition.
                        Configure.Condition("Dev", () =>
                                           {
                                               UnityEngine.Debug.Log("生成する方法が無い :" + stageData.dungeonId + " " + stageData.randomRoomGroupParam);
                                           });
                        return false;
                    }
                    roomDataList.Add(setData);
                }
            }
            // Extra links: the grid is copied into floorRoom, and unlinked rooms with facing door
            // sides get a link. Straight links go into direction and L-shaped ones into
            // exdirection; hallways for them are laid later.
            if (extraHallway == true)
            {
                // floorRoom[x, y] holds the room in grid cell (x−1, y−2), or −1 when the cell is
                // empty. For example, floorRoom[0,0] is the north-west corner cell (−1,−2).
                int[,] floorRoom = new int[3, 5];
                for (int y = 0; y < 5; y++)
                {
                    for (int x = 0; x < 3; x++)
                    {
                        CCONNECTION connect = connectionRoomList.Find(dt => dt.isPosition(new CPOINT(x - 1, y - 2)));
                        if (connect != null)
                        {
                            floorRoom[x, y] = connect.roomNo;
                        }
                        else
                        {
                            floorRoom[x, y] = -1;
                        }
                    }
                }
                // Only rows 0 to 3 are scanned because every check looks one or two rows further
                // south. Row 4 takes part only as a partner.
                for (int y = 0; y < 4; y++)
                {
                    for (int x = 0; x < 3; x++)
                    {
                        if (floorRoom[x, y] != -1)
                        {
                            CCONNECTION connect = connectionRoomList.Find(dt => dt.isRoom(floorRoom[x, y]));
                            // Eastward straight link. This room must be free on the east with an
                            // east door (0x4), and the partner free on the west with a west door
                            // (0x8). The next column is tried first, then the one after it.
                            if ((connect.isAnyDirection(2) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x4) != 0))
                            {
                                if ((x < 2) && (floorRoom[x + 1, y] != -1) && (connectionRoomList[floorRoom[x + 1, y]].isAnyDirection(3) == false) && ((roomDataList[floorRoom[x + 1, y]].direction & 0x8) != 0))
                                {
                                    connect.direction[2] = floorRoom[x + 1, y];
                                    connectionRoomList[floorRoom[x + 1, y]].direction[3] = floorRoom[x, y];
                                }
                                else if ((x < 1) && (floorRoom[x + 2, y] != -1) && (connectionRoomList[floorRoom[x + 2, y]].isAnyDirection(3) == false) && ((roomDataList[floorRoom[x + 2, y]].direction & 0x8) != 0))
                                {
                                    connect.direction[2] = floorRoom[x + 2, y];
                                    connectionRoomList[floorRoom[x + 2, y]].direction[3] = floorRoom[x, y];
                                }
                            }
                            // Southward straight link, needing a south door (0x2) here and a north
                            // door (0x1) on the partner. The rooms one and two rows down are both
                            // tested.
                            if ((connect.isAnyDirection(1) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x2) != 0))
                            {
                                if ((floorRoom[x, y + 1] != -1) && (connectionRoomList[floorRoom[x, y + 1]].isAnyDirection(0) == false) && ((roomDataList[floorRoom[x, y + 1]].direction & 0x1) != 0))
                                {
                                    connect.direction[1] = floorRoom[x, y + 1];
                                    connectionRoomList[floorRoom[x, y + 1]].direction[0] = floorRoom[x, y];
                                }
                                // y < 3 keeps y + 2 inside the five rows.
                                if ((y < 3) && (floorRoom[x, y + 2] != -1) && (connectionRoomList[floorRoom[x, y + 2]].isAnyDirection(0) == false) && ((roomDataList[floorRoom[x, y + 2]].direction & 0x1) != 0))
                                {
                                    connect.direction[1] = floorRoom[x, y + 2];
                                    connectionRoomList[floorRoom[x, y + 2]].direction[0] = floorRoom[x, y];
                                }
                            }
                            // L-shaped links to the room one column west and one row south. Each
                            // needs the corner cell between them empty: the west cell for a link
                            // from this west door to its north door, or the cell below for this
                            // south door to its east door.
                            if (x > 0)
                            {
                                if (floorRoom[x - 1, y + 1] != -1)
                                {
                                    if ((floorRoom[x - 1, y] == -1) && (connect.isAnyDirection(3) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x8) != 0) && (connectionRoomList[floorRoom[x - 1, y + 1]].isAnyDirection(0) == false) && ((roomDataList[floorRoom[x - 1, y + 1]].direction & 0x1) != 0))
                                    {
                                        connect.exdirection[3] = floorRoom[x - 1, y + 1];
                                        connectionRoomList[floorRoom[x - 1, y + 1]].exdirection[0] = floorRoom[x, y];
                                    }
                                    if ((floorRoom[x, y + 1] == -1) && (connect.isAnyDirection(1) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x2) != 0) && (connectionRoomList[floorRoom[x - 1, y + 1]].isAnyDirection(2) == false) && ((roomDataList[floorRoom[x - 1, y + 1]].direction & 0x4) != 0))
                                    {
                                        connect.exdirection[1] = floorRoom[x - 1, y + 1];
                                        connectionRoomList[floorRoom[x - 1, y + 1]].exdirection[2] = floorRoom[x, y];
                                    }
                                }
                            }
                            // Mirror of the previous case for the room one column east and one row
                            // south. This east door links to its north door when the east cell is
                            // empty, or this south door to its west door when the cell below is
                            // empty.
                            if (x < 2)
                            {
                                if (floorRoom[x + 1, y + 1] != -1)
                                {
                                    if ((floorRoom[x + 1, y] == -1) && (connect.isAnyDirection(2) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x4) != 0) && (connectionRoomList[floorRoom[x + 1, y + 1]].isAnyDirection(0) == false) && ((roomDataList[floorRoom[x + 1, y + 1]].direction & 0x1) != 0))
                                    {
                                        connect.exdirection[2] = floorRoom[x + 1, y + 1];
                                        connectionRoomList[floorRoom[x + 1, y + 1]].exdirection[0] = floorRoom[x, y];
                                    }
                                    if ((floorRoom[x, y + 1] == -1) && (connect.isAnyDirection(1) == false) && ((roomDataList[floorRoom[x, y]].direction & 0x2) != 0) && (connectionRoomList[floorRoom[x + 1, y + 1]].isAnyDirection(3) == false) && ((roomDataList[floorRoom[x + 1, y + 1]].direction & 0x8) != 0))
                                    {
                                        connect.exdirection[1] = floorRoom[x + 1, y + 1];
                                        connectionRoomList[floorRoom[x + 1, y + 1]].exdirection[3] = floorRoom[x, y];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Rectangles start empty, and the flags stop refFloorMapping from placing a room
            // twice.
            roomRectList = new List<CRECT>(rmm.maxRoomNo);
            bool[] roomMappingFlagArray = new bool[rmm.maxRoomNo];
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                roomRectList.Add(new CRECT());
                roomMappingFlagArray[i] = false;
            }
            // Places room 0, then every room reachable through hallwayDirection links, each
            // relative to its parent.
            refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, 0, 0, -1);
            // Starting from int.MaxValue, this finds the smallest x and y over all rectangles.
            CPOINT xyOffset = new CPOINT(int.MaxValue, int.MaxValue);
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                xyOffset.x = Math.Min(xyOffset.x, roomRectList[i].x);
                xyOffset.y = Math.Min(xyOffset.y, roomRectList[i].y);
            }
            // Shifts every room so the smallest x becomes 3 and the smallest y becomes 5. For
            // example, a minimum x of −12 gives an offset of 2 + 12 + 1 = 15.
            xyOffset.x = 2 - xyOffset.x + 1;
            xyOffset.y = 4 - xyOffset.y + 1;
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                roomRectList[i].moveDifference(xyOffset);
            }
            // One hallway per walk link. refCreateHallway skips pairs that already have one, so
            // each pair gets a single hallway even though the link is stored on both rooms.
            hallwayList = new List<HALLWAY>();
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                refCreateHallway(ref roomDataList, ref connectionRoomList, ref roomRectList, ref hallwayList, i);
            }
            // A hallway whose inner path (point[1] to point[pointCount − 2]) crosses any room gets
            // a slider. The slider is moved until its span from point[3] to point[4] clears every
            // room.
            for (int i = 0; i < hallwayList.Count; i++)
            {
                bool isHitFlag = false;
                for (int j = 0; j < rmm.maxRoomNo; j++)
                {
                    if (roomRectList[j].isCollision(hallwayList[i].point[1], hallwayList[i].point[hallwayList[i].pointCount - 2]) == true)
                    {
                        isHitFlag = true;
                        break;
                    }
                }
                if (isHitFlag == true)
                {
                    hallwayList[i].createSlider();
                    int slidingDirection = -1;
                    do
                    {
                        isHitFlag = false;
                        hallwayList[i].moveSlider(slidingDirection);
                        for (int j = 0; j < rmm.maxRoomNo; j++)
                        {
                            if (roomRectList[j].isCollision(hallwayList[i].point[3], hallwayList[i].point[4]) == true)
                            {
                                isHitFlag = true;
                                if (slidingDirection > 0)
                                {
                                    slidingDirection = -(slidingDirection + 1);
                                }
                                else
                                {
                                    slidingDirection = -slidingDirection + 1;
                                }
                                break;
                            }
                        }
                    } while (isHitFlag == true);
                }
            }
            // CheckSize grows floorMinMax over all rooms. The code then treats w and h as far
            // edges, so w − x and h − y are the floor's width and height.
            CRECT floorMinMax = new CRECT();
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                floorMinMax.CheckSize(roomRectList[i].x, roomRectList[i].y, roomRectList[i].w, roomRectList[i].h);
            }
            // Floors narrower than 37 and shorter than 59 are centred in the MAX_WIDTH ×
            // MAX_HEIGHT map; larger ones restart at reCreate. Example: x of 3 and w of 33 give a
            // width of 30, and translationX = (MAX_WIDTH − 30)/2 − 3 moves the left edge to
            // (MAX_WIDTH − 30)/2.
            if (((floorMinMax.w - floorMinMax.x) < 37) && ((floorMinMax.h - floorMinMax.y) < 59))
            {
                int translationX = ((MAP.CONST.MAX_WIDTH - (floorMinMax.w - floorMinMax.x)) / 2) - floorMinMax.x;
                int translationY = ((MAP.CONST.MAX_HEIGHT - (floorMinMax.h - floorMinMax.y)) / 2) - floorMinMax.y;
                for (int i = 0; i < rmm.maxRoomNo; i++)
                {
                    roomRectList[i].moveDifference(translationX, translationY);
                }
                // Hallways move by the same amount as rooms so their end points still sit on the
                // doors.
                for (int i = 0; i < hallwayList.Count; i++)
                {
                    hallwayList[i].moveDifference(translationX, translationY);
                }
            }
            else
            {
                goto reCreate;
            }
            // Second extra-hallway stage. floorMap is filled with the rooms and hallways already
            // laid, and then each extra link may receive a hallway.
            if (extraHallway == true)
            {
                for (int room = 0; room < rmm.maxRoomNo; room++)
                {
                    // Room cells are marked from x to dx and from y to dy, both ends inclusive.
                    for (int y = roomRectList[room].y; y <= roomRectList[room].dy; y++)
                    {
                        for (int x = roomRectList[room].x; x <= roomRectList[room].dx; x++)
                        {
                            floorMap[x, y] = 1;
                        }
                    }
                }
                // Only segments from point[1] to point[pointCount − 2] are marked, the same span
                // isHitHallwayAndWrite tests, so door cells are left unmarked.
                for (int hallway = 0; hallway < hallwayList.Count; hallway++)
                {
                    for (int position = 1; position < hallwayList[hallway].pointCount - 2; position++)
                    {
                        int x1 = hallwayList[hallway].point[position].x;
                        int y1 = hallwayList[hallway].point[position].y;
                        int x2 = hallwayList[hallway].point[position + 1].x;
                        int y2 = hallwayList[hallway].point[position + 1].y;
                        if (x1 == x2)
                        {
                            if (y1 < y2)
                            {
                                for (int y = y1; y <= y2; y++)
                                {
                                    floorMap[x1, y] = 2;
                                }
                            }
                            else
                            {
                                for (int y = y2; y <= y1; y++)
                                {
                                    floorMap[x1, y] = 2;
                                }
                            }
                        }
                        else if (x1 < x2)
                        {
                            for (int x = x1; x <= x2; x++)
                            {
                                floorMap[x, y1] = 2;
                            }
                        }
                        else
                        {
                            for (int x = x2; x <= x1; x++)
                            {
                                floorMap[x, y1] = 2;
                            }
                        }
                    }
                }
                // Straight links that still lack a hallway go to refCreateHallwayEx1, and L-shaped
                // exdirection links go to refCreateHallwayEx2. Both test floorMap and roll a
                // probability, so some of these links end up without a hallway.
                for (int room = 0; room < rmm.maxRoomNo; room++)
                {
                    for (int dir = 0; dir < 4; dir++)
                    {
                        if ((connectionRoomList[room].direction[dir] != -1) && (connectionRoomList[room].hallwayDirection[dir] == -1))
                        {
                            refCreateHallwayEx1(ref floorMap, ref roomDataList, ref connectionRoomList, ref roomRectList, ref hallwayList, room, dir);
                        }
                        if (connectionRoomList[room].exdirection[dir] != -1)
                        {
                            refCreateHallwayEx2(ref floorMap, ref roomDataList, ref connectionRoomList, ref roomRectList, ref hallwayList, room, dir);
                        }
                    }
                }
            }
            // A template may contain several separate room regions. roomNo numbers them from 1
            // across all templates and is the key for every per-room dictionary in MapManager.
            int roomNo = 0;
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                sdm.DecodeTmx(roomDataList[i].tmxFileName);
                StageDataManager.TmxData tmxData = sdm.tmxDataDict[roomDataList[i].tmxFileName];
                // ParseRoom returns cells in template coordinates; adding roomRectList[i].x and .y
                // gives map coordinates.
                List<List<POINT>> roomListList = ParseRoom(tmxData);
                foreach (List<POINT> roomList in roomListList)
                {
                    // The counter is incremented before use, so the first region is room 1.
                    roomNo += 1;
                    // Entries are created only when missing. Existing lots counts are kept, while
                    // an existing room entry is reused and its eventCommand overwritten.
                    if (!rmm.roomDict.ContainsKey(roomNo))
                    {
                        rmm.roomDict.Add(roomNo, new ROOM.DATA());
                    }
                    rmm.roomDict[roomNo].eventCommand = roomDataList[i].eventCommand;
                    if (!rmm.roomLotsCountDict.ContainsKey(roomNo))
                    {
                        MapManager.LotsCount lotsCount = default(MapManager.LotsCount);
                        lotsCount.enemy = roomDataList[i].enemyLotsCount;
                        lotsCount.item = roomDataList[i].itemLotsCount;
                        lotsCount.trap = roomDataList[i].trapLotsCount;
                        rmm.roomLotsCountDict.Add(roomNo, lotsCount);
                    }
                    // mapChipDataId walks the template's chip list row by row and restarts for
                    // each region. It advances on every cell, inside the region or not, so each
                    // cell is matched to its data by its position in the scan.
                    int mapChipDataId = 0;
                    for (int y = 0; y < roomDataList[i].height; y++)
                    {
                        for (int x = 0; x < roomDataList[i].width; x++)
                        {
                            if (roomList.Contains(new POINT(x, y)))
                            {
                                // The low nibble of startgoal marks a start: 1 adds a start point
                                // and a teleport point, and 2 also sets the forced start.
                                if ((tmxData.mapChipDataList[mapChipDataId].startgoal & 0xF) == 1)
                                {
                                    rmm.startPointList.Add(new POINT(roomRectList[i].x + x, roomRectList[i].y + y));
                                    rmm.teleportPointList.Add(new POINT(roomRectList[i].x + x, roomRectList[i].y + y));
                                }
                                if ((tmxData.mapChipDataList[mapChipDataId].startgoal & 0xF) == 2)
                                {
                                    rmm.startForcedPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    rmm.startPointList.Add(new POINT(roomRectList[i].x + x, roomRectList[i].y + y));
                                    rmm.teleportPointList.Add(new POINT(roomRectList[i].x + x, roomRectList[i].y + y));
                                }
                                // The high nibble is a goal value. For example, startgoal 0x31
                                // gives a start point and a goal whose Value is 3.
                                if ((tmxData.mapChipDataList[mapChipDataId].startgoal & 0xF0) != 0)
                                {
                                    POINTINT goalPoint = new POINTINT();
                                    goalPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    goalPoint.Value = (tmxData.mapChipDataList[mapChipDataId].startgoal & 0xF0) >> 4;
                                    rmm.goalPointList.Add(goalPoint);
                                }
                                // Control bit 0x1 clears the teleport bit on that map cell.
                                if ((tmxData.mapChipDataList[mapChipDataId].control & 0x1) != 0)
                                {
                                    rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].isTeleportBit = 0;
                                }
                                // The high nibble of control sets the enemy facing: 0x10 west,
                                // 0x20 east, 0x30 north, 0x40 south, and 0x50 to 0x80 the
                                // diagonals. Other values leave the facing unchanged.
                                if ((tmxData.mapChipDataList[mapChipDataId].control & 0xF0) != 0)
                                {
                                    Byte no = (Byte)(tmxData.mapChipDataList[mapChipDataId].control & 0xF0);
                                    if (no == 0x10)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.WEST;
                                    }
                                    else if (no == 0x20)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.EAST;
                                    }
                                    else if (no == 0x30)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.NORTH;
                                    }
                                    else if (no == 0x40)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.SOUTH;
                                    }
                                    else if (no == 0x50)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.NORTHWEST;
                                    }
                                    else if (no == 0x60)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.NORTHEAST;
                                    }
                                    else if (no == 0x70)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.SOUTHWEST;
                                    }
                                    else if (no == 0x80)
                                    {
                                        rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].enemyDirection = DIRECTION.SOUTHEAST;
                                    }
                                }
                                // specialtype 3 sets monsterHouse to 2; any other odd value sets
                                // it to 1.
                                if (tmxData.mapChipDataList[mapChipDataId].specialtype == 3)
                                {
                                    mapTempArray[roomRectList[i].x + x, roomRectList[i].y + y].monsterHouse = 2;
                                }
                                else if ((tmxData.mapChipDataList[mapChipDataId].specialtype & 0x1) != 0)
                                {
                                    mapTempArray[roomRectList[i].x + x, roomRectList[i].y + y].monsterHouse = 1;
                                }
                                // Enemy, trap and item types and event commands are collected per
                                // room number, with each list created on first use.
                                if (tmxData.mapChipDataList[mapChipDataId].enemyType != 0)
                                {
                                    POINTINT enemyPoint = new POINTINT();
                                    enemyPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    enemyPoint.Value = tmxData.mapChipDataList[mapChipDataId].enemyType;
                                    if (!rmm.enemyPointDictList.ContainsKey(roomNo))
                                    {
                                        rmm.enemyPointDictList.Add(roomNo, new List<POINTINT>());
                                    }
                                    rmm.enemyPointDictList[roomNo].Add(enemyPoint);
                                }
                                if (tmxData.mapChipDataList[mapChipDataId].trapType != 0)
                                {
                                    POINTINT trapPoint = new POINTINT();
                                    trapPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    trapPoint.Value = tmxData.mapChipDataList[mapChipDataId].trapType;
                                    if (!rmm.trapPointDictList.ContainsKey(roomNo))
                                    {
                                        rmm.trapPointDictList.Add(roomNo, new List<POINTINT>());
                                    }
                                    rmm.trapPointDictList[roomNo].Add(trapPoint);
                                }
                                if (tmxData.mapChipDataList[mapChipDataId].itemType != 0)
                                {
                                    POINTINT itemPoint = new POINTINT();
                                    itemPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    itemPoint.Value = tmxData.mapChipDataList[mapChipDataId].itemType;
                                    if (!rmm.itemPointDictList.ContainsKey(roomNo))
                                    {
                                        rmm.itemPointDictList.Add(roomNo, new List<POINTINT>());
                                    }
                                    rmm.itemPointDictList[roomNo].Add(itemPoint);
                                }
                                if (tmxData.mapChipDataList[mapChipDataId].eventCommand != string.Empty)
                                {
                                    POINTSTRING eventPoint = new POINTSTRING();
                                    eventPoint.Set(roomRectList[i].x + x, roomRectList[i].y + y);
                                    eventPoint.Value = tmxData.mapChipDataList[mapChipDataId].eventCommand;
                                    if (!rmm.eventPointDictList.ContainsKey(roomNo))
                                    {
                                        rmm.eventPointDictList.Add(roomNo, new List<POINTSTRING>());
                                    }
                                    rmm.eventPointDictList[roomNo].Add(eventPoint);
                                }
                                // A cell joins the room's position list when it has a roomId, or
                                // when its floortype is neither 1 nor 3. WriteMap later writes
                                // roomNo on exactly these cells.
                                if ((tmxData.mapChipDataList[mapChipDataId].roomId != 0) || ((tmxData.mapChipDataList[mapChipDataId].floortype != 1) && (tmxData.mapChipDataList[mapChipDataId].floortype != 3)))
                                {
                                    rmm.roomDict[roomNo].position.Add(new POINT(roomRectList[i].x + x, roomRectList[i].y + y));
                                }
                            }
                            mapChipDataId++;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Splits a template into room regions. Cells with attribute bit 0x1 are marked in a grid
        /// padded by one cell on every side, each mark is grown by one ring including diagonals,
        /// and each 4-connected group is collected. The padding stays 0, so the flood fill in
        /// refPickupRoom never reads outside the array.
        /// </summary>
        private List<List<POINT>> ParseRoom(StageDataManager.TmxData tmxData)
        {
            int[,] roomNoArray = new int[tmxData.width + 2, tmxData.height + 2];
            int mapChipDataId = 0;
            for (int y = 0; y < tmxData.height; y++)
            {
                for (int x = 0; x < tmxData.width; x++)
                {
                    if ((tmxData.mapChipDataList[mapChipDataId].attribute & 0x1) != 0)
                    {
                        roomNoArray[x + 1, y + 1] = 1;
                    }
                    mapChipDataId++;
                }
            }
            // Cells reached by growth are marked 2 rather than 1, so they do not spread the growth
            // further within the same pass.
            for (int y = 1; y <= tmxData.height; y++)
            {
                for (int x = 1; x <= tmxData.width; x++)
                {
                    if (roomNoArray[x, y] == 0)
                    {
                        for (int y2 = y - 1; y2 <= y + 1; y2++)
                        {
                            for (int x2 = x - 1; x2 <= x + 1; x2++)
                            {
                                if (roomNoArray[x2, y2] == 1)
                                {
                                    roomNoArray[x, y] = 2;
                                    // Pushing both loop counters past their range ends the 3×3
                                    // scan as soon as one marked neighbour is found.
                                    x2 = 99;
                                    y2 = 99;
                                }
                            }
                        }
                    }
                }
            }
            // The grown cells now join the regions as ordinary marks.
            for (int y = 1; y <= tmxData.height; y++)
            {
                for (int x = 1; x <= tmxData.width; x++)
                {
                    if (roomNoArray[x, y] == 2)
                    {
                        roomNoArray[x, y] = 1;
                    }
                }
            }
            List<List<POINT>> roomListList = new List<List<POINT>>();
            // Each marked cell not yet collected starts a new region. refPickupRoom clears the
            // cells it gathers, so no cell lands in two regions.
            for (int y = 1; y <= tmxData.height; y++)
            {
                for (int x = 1; x <= tmxData.width; x++)
                {
                    if (roomNoArray[x, y] == 1)
                    {
                        List<POINT> roomList = new List<POINT>();
                        refPickupRoom(ref roomList, ref roomNoArray, x, y);
                        roomListList.Add(roomList);
                    }
                }
            }
            return roomListList;
        }
        /// <summary>
        /// Recursive 4-way flood fill. Each visited cell is cleared to 0 before recursing so it is
        /// not visited again, and it is stored minus the padding, so array cell (1,1) becomes
        /// template cell (0,0). Recursion depth can reach the number of cells in the region.
        /// </summary>
        private void refPickupRoom(ref List<POINT> roomList, ref int[,] roomNoArray, int x, int y)
        {
            if (roomNoArray[x, y] == 0)
            {
                return;
            }
            roomNoArray[x, y] = 0;
            roomList.Add(new POINT(x - 1, y - 1));
            refPickupRoom(ref roomList, ref roomNoArray, x - 1, y);
            refPickupRoom(ref roomList, ref roomNoArray, x, y - 1);
            refPickupRoom(ref roomList, ref roomNoArray, x + 1, y);
            refPickupRoom(ref roomList, ref roomNoArray, x, y + 1);
        }
        /// <summary>
        /// Writes the layout CreateFloor left in the fields into rmm.mapArray. The base fill comes
        /// first, then every template cell at its room's offset, then room numbers, then hallway
        /// cells with walls around them, and finally chip ids through WriteMapchipId.
        /// </summary>
        private void WriteMap()
        {
            StageDataManager.StageData stageData = rmm.StageData;
            StageDataManager.MapchipNoData mapChipNoData = sdm.mapchipNoDataDict[stageData.mapchipName];
            // The base fill runs first; everything below is written on top of it.
            FillBase(stageData.baseName);
            for (int i = 0; i < rmm.maxRoomNo; i++)
            {
                sdm.DecodeTmx(roomDataList[i].tmxFileName);
                StageDataManager.TmxData tmxData = sdm.tmxDataDict[roomDataList[i].tmxFileName];
                int mapChipDataId = 0;
                for (int y = 0; y < tmxData.height; y++)
                {
                    for (int x = 0; x < tmxData.width; x++)
                    {
                        // Cells with a base chip and a floortype other than 1 or 3 become floor.
                        // floortype 2 gives floorBit 0x2; any other gives walkable floor 0x1, plus
                        // a door when the attribute's high nibble is set. Every remaining cell
                        // gets floorBit 0x10, and floortype 3 is also marked as an obstacle.
                        if ((tmxData.mapChipDataList[mapChipDataId].mapchipBase != 0) && (tmxData.mapChipDataList[mapChipDataId].floortype != 1) && (tmxData.mapChipDataList[mapChipDataId].floortype != 3))
                        {
                            if (tmxData.mapChipDataList[mapChipDataId].floortype == 2)
                            {
                                rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].floorBit = 0x2;
                            }
                            else
                            {
                                rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].floorBit = 0x1;
                                rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].isWalkBit = 0x1;
                                if ((tmxData.mapChipDataList[mapChipDataId].attribute & 0xF0) != 0)
                                {
                                    rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].isDoorBit = 0x1;
                                }
                            }
                        }
                        else
                        {
                            rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].floorBit = 0x10;
                            if (tmxData.mapChipDataList[mapChipDataId].floortype == 3)
                            {
                                mapTempArray[roomRectList[i].x + x, roomRectList[i].y + y].isObstacles = true;
                            }
                        }
                        if (tmxData.mapChipDataList[mapChipDataId].mapchipBase != 0)
                        {
                            // On multi-base stages, floortype 1 cells using base chip 6 take the
                            // value stored in keepBaseMapChipId for that map cell instead of a
                            // newly drawn chip.
                            if (stageData.isMultiBaseName && ((tmxData.mapChipDataList[mapChipDataId].floortype == 1) && (tmxData.mapChipDataList[mapChipDataId].mapchipBase == 6)))
                            {
                                rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].baseMapChipId = keepBaseMapChipId[roomRectList[i].x + x, roomRectList[i].y + y];
                            }
                            else
                            {
                                rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].baseMapChipId = baseGetMapChipNo(tmxData.mapChipDataList[mapChipDataId].mapchipBase, ref mapChipNoData.randomChipNoDataDict);
                            }
                        }
                        // The back, back-front and front layers are copied only when non-zero, so
                        // 0 leaves the value already in mapArray.
                        if (tmxData.mapChipDataList[mapChipDataId].mapchipBack != 0)
                        {
                            rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].backMapChipId = tmxData.mapChipDataList[mapChipDataId].mapchipBack;
                        }
                        if (tmxData.mapChipDataList[mapChipDataId].mapchipBackFront != 0)
                        {
                            rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].backFrontMapChipId = tmxData.mapChipDataList[mapChipDataId].mapchipBackFront;
                        }
                        if (tmxData.mapChipDataList[mapChipDataId].mapchipFront != 0)
                        {
                            rmm.mapArray[roomRectList[i].x + x, roomRectList[i].y + y].frontMapChipId = tmxData.mapChipDataList[mapChipDataId].mapchipFront;
                        }
                        mapChipDataId++;
                    }
                }
            }
            // Room numbers are looked up as 1 to Count, which matches CreateFloor numbering
            // regions consecutively from 1. The number is stored as a Byte.
            for (int i = 1; i <= rmm.roomDict.Count; i++)
            {
                for (int j = 0; j < rmm.roomDict[i].position.Count; j++)
                {
                    rmm.mapArray[rmm.roomDict[i].position[j].x, rmm.roomDict[i].position[j].y].roomNo = (Byte)i;
                }
            }
            // From here on maxRoomNo counts room regions, not templates. Any code that uses it as
            // a template index must run before this line.
            rmm.maxRoomNo = rmm.roomDict.Count;
            // Both end points of every hallway are marked as doors.
            for (int i = 0; i < hallwayList.Count; i++)
            {
                rmm.mapArray[hallwayList[i].point[0].x, hallwayList[i].point[0].y].isDoorBit = 0x1;
                rmm.mapArray[hallwayList[i].point[hallwayList[i].pointCount - 1].x, hallwayList[i].point[hallwayList[i].pointCount - 1].y].isDoorBit = 0x1;
                // Each segment is carved as walkable floor with base chip group 1 and no back
                // chip. Neighbouring cells whose floorBit is still 0 become wall (0x10), and so do
                // the three cells just past each end.
                for (int position = 0; position < hallwayList[i].pointCount - 1; position++)
                {
                    int x1 = hallwayList[i].point[position].x;
                    int y1 = hallwayList[i].point[position].y;
                    int x2 = hallwayList[i].point[position + 1].x;
                    int y2 = hallwayList[i].point[position + 1].y;
                    if (x1 == x2)
                    {
                        if (y1 > y2)
                        {
                            // End points are ordered so the loop runs from low to high.
                            SwapValue<int>(ref y1, ref y2);
                        }
                        for (int y = y1; y <= y2; y++)
                        {
                            mapTempArray[x1, y].isMapChipFix = true;
                            rmm.mapArray[x1, y].floorBit = 0x1;
                            rmm.mapArray[x1, y].isWalkBit = 0x1;
                            rmm.mapArray[x1, y].baseMapChipId = baseGetMapChipNo(1, ref mapChipNoData.randomChipNoDataDict);
                            rmm.mapArray[x1, y].backMapChipId = 0;
                            mapTempArray[x1 - 1, y].isMapChipFix = false;
                            mapTempArray[x1 + 1, y].isMapChipFix = false;
                            if (rmm.mapArray[x1 - 1, y].floorBit == 0)
                            {
                                rmm.mapArray[x1 - 1, y].floorBit = 0x10;
                            }
                            if (rmm.mapArray[x1 + 1, y].floorBit == 0)
                            {
                                rmm.mapArray[x1 + 1, y].floorBit = 0x10;
                            }
                        }
                        // End caps for a vertical segment: the row above y1 and the row below y2,
                        // each from x1 − 1 to x1 + 1.
                        mapTempArray[x1 - 1, y1 - 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 - 1, y1 - 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 - 1, y1 - 1].floorBit = 0x10;
                        }
                        mapTempArray[x1, y1 - 1].isMapChipFix = false;
                        if (rmm.mapArray[x1, y1 - 1].floorBit == 0)
                        {
                            rmm.mapArray[x1, y1 - 1].floorBit = 0x10;
                        }
                        mapTempArray[x1 + 1, y1 - 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 + 1, y1 - 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 + 1, y1 - 1].floorBit = 0x10;
                        }
                        mapTempArray[x1 - 1, y2 + 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 - 1, y2 + 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 - 1, y2 + 1].floorBit = 0x10;
                        }
                        mapTempArray[x1, y2 + 1].isMapChipFix = false;
                        if (rmm.mapArray[x1, y2 + 1].floorBit == 0)
                        {
                            rmm.mapArray[x1, y2 + 1].floorBit = 0x10;
                        }
                        mapTempArray[x1 + 1, y2 + 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 + 1, y2 + 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 + 1, y2 + 1].floorBit = 0x10;
                        }
                    }
                    else
                    {
                        if (x1 > x2)
                        {
                            SwapValue<int>(ref x1, ref x2);
                        }
                        for (int x = x1; x <= x2; x++)
                        {
                            mapTempArray[x, y1].isMapChipFix = true;
                            rmm.mapArray[x, y1].floorBit = 0x1;
                            rmm.mapArray[x, y1].isWalkBit = 0x1;
                            rmm.mapArray[x, y1].baseMapChipId = baseGetMapChipNo(1, ref mapChipNoData.randomChipNoDataDict);
                            rmm.mapArray[x, y1].backMapChipId = 0;
                            mapTempArray[x, y1 - 1].isMapChipFix = false;
                            mapTempArray[x, y1 + 1].isMapChipFix = false;
                            if (rmm.mapArray[x, y1 - 1].floorBit == 0)
                            {
                                rmm.mapArray[x, y1 - 1].floorBit = 0x10;
                            }
                            if (rmm.mapArray[x, y1 + 1].floorBit == 0)
                            {
                                rmm.mapArray[x, y1 + 1].floorBit = 0x10;
                            }
                        }
                        // End caps for a horizontal segment: the column left of x1 and the column
                        // right of x2, each from y1 − 1 to y1 + 1.
                        mapTempArray[x1 - 1, y1 - 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 - 1, y1 - 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 - 1, y1 - 1].floorBit = 0x10;
                        }
                        mapTempArray[x1 - 1, y1].isMapChipFix = false;
                        if (rmm.mapArray[x1 - 1, y1].floorBit == 0)
                        {
                            rmm.mapArray[x1 - 1, y1].floorBit = 0x10;
                        }
                        mapTempArray[x1 - 1, y1 + 1].isMapChipFix = false;
                        if (rmm.mapArray[x1 - 1, y1 + 1].floorBit == 0)
                        {
                            rmm.mapArray[x1 - 1, y1 + 1].floorBit = 0x10;
                        }
                        mapTempArray[x2 + 1, y1 - 1].isMapChipFix = false;
                        if (rmm.mapArray[x2 + 1, y1 - 1].floorBit == 0)
                        {
                            rmm.mapArray[x2 + 1, y1 - 1].floorBit = 0x10;
                        }
                        mapTempArray[x2 + 1, y1].isMapChipFix = false;
                        if (rmm.mapArray[x2 + 1, y1].floorBit == 0)
                        {
                            rmm.mapArray[x2 + 1, y1].floorBit = 0x10;
                        }
                        mapTempArray[x2 + 1, y1 + 1].isMapChipFix = false;
                        if (rmm.mapArray[x2 + 1, y1 + 1].floorBit == 0)
                        {
                            rmm.mapArray[x2 + 1, y1 + 1].floorBit = 0x10;
                        }
                    }
                }
            }
            // Chip ids are resolved last, after all floor bits and fix flags have been set.
            WriteMapchipId();
        }
        /// <summary>
        /// Lays a hallway for each hallwayDirection link of roomNo, unless the pair already has one
        /// in either order. A random door is drawn from each room's doors on the facing sides. Each
        /// door gets an edge point moved to the first cell outside its room on that side, and
        /// createLine builds the path from the doors, the edges and the direction.
        /// </summary>
        private void refCreateHallway(ref List<StageDataManager.RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo)
        {
            for (int direction = 0; direction < 4; direction++)
            {
                int toLinkRoomId = connectionRoomList[roomNo].hallwayDirection[direction];
                if (toLinkRoomId != -1)
                {
                    HALLWAY linkRoom = hallwayList.Find(dt => ((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId)));
                    if (linkRoom == null)
                    {
                        linkRoom = new HALLWAY();
                        linkRoom.roomId[0] = roomNo;
                        linkRoom.roomId[1] = toLinkRoomId;
                        List<CPOINT> doorList1 = getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                        List<CPOINT> doorList2 = getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], reverseDirection[direction]);
                        CPOINT door1 = doorList1[RogueDataManager.Random.RangeInt(0, doorList1.Count)];
                        CPOINT door2 = doorList2[RogueDataManager.Random.RangeInt(0, doorList2.Count)];
                        CPOINT hallwayEdge1 = new CPOINT(door1);
                        CPOINT hallwayEdge2 = new CPOINT(door2);
                        // Example for north: a room at y 10 gets edge1.y = 9, and a partner at y 2
                        // with height 5 gets edge2.y = 7, the row just below it. Only the
                        // coordinate across the gap changes; the other coordinate stays the
                        // door's.
                        if (direction == 0)//北方向
                        {
                            hallwayEdge1.y = roomRectList[roomNo].y - 1;
                            hallwayEdge2.y = roomRectList[toLinkRoomId].y + roomDataList[toLinkRoomId].height;
                        }
                        else if (direction == 1)//南方向
                        {
                            hallwayEdge1.y = roomRectList[roomNo].y + roomDataList[roomNo].height;
                            hallwayEdge2.y = roomRectList[toLinkRoomId].y - 1;
                        }
                        else if (direction == 2)//東方向
                        {
                            hallwayEdge1.x = roomRectList[roomNo].x + roomDataList[roomNo].width;
                            hallwayEdge2.x = roomRectList[toLinkRoomId].x - 1;
                        }
                        else if (direction == 3)//西方向
                        {
                            hallwayEdge1.x = roomRectList[roomNo].x - 1;
                            hallwayEdge2.x = roomRectList[toLinkRoomId].x + roomDataList[toLinkRoomId].width;
                        }
                        linkRoom.createLine(roomNo, door1, toLinkRoomId, door2, direction, hallwayEdge1, hallwayEdge2);
                        hallwayList.Add(linkRoom);
                    }
                }
            }
        }
        /// <summary>
        /// Same door and edge choice as refCreateHallway, applied to a direction link that has no
        /// hallway yet. The hallway is kept only if its inner path is free in floorMap and
        /// Probability(80) passes. hallwayDirection is then set on both rooms, so the loop in
        /// CreateFloor does not try the pair again from the partner's side.
        /// </summary>
        private void refCreateHallwayEx1(ref int[,] floorMap, ref List<StageDataManager.RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo, int direction)
        {
            int toLinkRoomId = connectionRoomList[roomNo].direction[direction];
            HALLWAY linkRoom = hallwayList.Find(dt => ((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId)));
            if (linkRoom == null)
            {
                linkRoom = new HALLWAY();
                linkRoom.roomId[0] = roomNo;
                linkRoom.roomId[1] = toLinkRoomId;
                List<CPOINT> doorList1 = getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                List<CPOINT> doorList2 = getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], reverseDirection[direction]);
                CPOINT door1 = doorList1[RogueDataManager.Random.RangeInt(0, doorList1.Count)];
                CPOINT door2 = doorList2[RogueDataManager.Random.RangeInt(0, doorList2.Count)];
                CPOINT hallwayEdge1 = new CPOINT(door1);
                CPOINT hallwayEdge2 = new CPOINT(door2);
                if (direction == 0)//北方向
                {
                    hallwayEdge1.y = roomRectList[roomNo].y - 1;
                    hallwayEdge2.y = roomRectList[toLinkRoomId].y + roomDataList[toLinkRoomId].height;
                }
                else if (direction == 1)//南方向
                {
                    hallwayEdge1.y = roomRectList[roomNo].y + roomDataList[roomNo].height;
                    hallwayEdge2.y = roomRectList[toLinkRoomId].y - 1;
                }
                else if (direction == 2)//東方向
                {
                    hallwayEdge1.x = roomRectList[roomNo].x + roomDataList[roomNo].width;
                    hallwayEdge2.x = roomRectList[toLinkRoomId].x - 1;
                }
                else if (direction == 3)//西方向
                {
                    hallwayEdge1.x = roomRectList[roomNo].x - 1;
                    hallwayEdge2.x = roomRectList[toLinkRoomId].x + roomDataList[toLinkRoomId].width;
                }
                linkRoom.createLine(roomNo, door1, toLinkRoomId, door2, direction, hallwayEdge1, hallwayEdge2);
                bool isHit = isHitHallwayAndWrite(ref floorMap, ref linkRoom);
                // A clear path has already been marked in floorMap by this point. When the roll
                // fails, those cells stay reserved and block later hallways, even though no
                // hallway is added.
                if ((isHit == false) && (RogueDataManager.Random.Probability(80)))
                {
                    hallwayList.Add(linkRoom);
                    connectionRoomList[roomNo].hallwayDirection[direction] = toLinkRoomId;
                    connectionRoomList[toLinkRoomId].hallwayDirection[reverseDirection[direction]] = roomNo;
                }
            }
        }
        /// <summary>
        /// L-shaped version for exdirection links. The partner's side is its exdirection slot that
        /// points back to roomNo, and createLtype joins one door from each side. The hallway is
        /// kept only if its inner path is free in floorMap and Probability(60) passes;
        /// hallwayDirection is then set on both rooms on those sides.
        /// </summary>
        private void refCreateHallwayEx2(ref int[,] floorMap, ref List<StageDataManager.RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref List<HALLWAY> hallwayList, int roomNo, int direction)
        {
            int toLinkRoomId = connectionRoomList[roomNo].exdirection[direction];
            HALLWAY linkRoom = hallwayList.Find(dt => ((dt.roomId[0] == roomNo) && (dt.roomId[1] == toLinkRoomId)) || ((dt.roomId[1] == roomNo) && (dt.roomId[0] == toLinkRoomId)));
            if (linkRoom == null)
            {
                linkRoom = new HALLWAY();
                linkRoom.roomId[0] = roomNo;
                linkRoom.roomId[1] = toLinkRoomId;
                int new_direction = -1;
                // Slots are checked in the order north, south, east, west. If none points back to
                // roomNo, no hallway is made.
                if (connectionRoomList[toLinkRoomId].exdirection[0] == roomNo)
                {
                    new_direction = 0;
                }
                else if (connectionRoomList[toLinkRoomId].exdirection[1] == roomNo)
                {
                    new_direction = 1;
                }
                else if (connectionRoomList[toLinkRoomId].exdirection[2] == roomNo)
                {
                    new_direction = 2;
                }
                else if (connectionRoomList[toLinkRoomId].exdirection[3] == roomNo)
                {
                    new_direction = 3;
                }
                else
                {
                    return;
                }
                List<CPOINT> doorList1 = getDoorList(roomDataList[roomNo], roomRectList[roomNo], direction);
                List<CPOINT> doorList2 = getDoorList(roomDataList[toLinkRoomId], roomRectList[toLinkRoomId], new_direction);
                CPOINT door1 = doorList1[RogueDataManager.Random.RangeInt(0, doorList1.Count)];
                CPOINT door2 = doorList2[RogueDataManager.Random.RangeInt(0, doorList2.Count)];
                linkRoom.createLtype(roomNo, door1, toLinkRoomId, door2, direction, new_direction);
                bool isHit = isHitHallwayAndWrite(ref floorMap, ref linkRoom);
                // As in Ex1, the path is already reserved in floorMap when the roll is made.
                if ((isHit == false) && (RogueDataManager.Random.Probability(60)))
                {
                    hallwayList.Add(linkRoom);
                    connectionRoomList[roomNo].hallwayDirection[direction] = toLinkRoomId;
                    connectionRoomList[toLinkRoomId].hallwayDirection[new_direction] = roomNo;
                }
            }
        }
        /// <summary>
        /// Tests the hallway's inner path (segments from point[1] to point[pointCount − 2]) against
        /// floorMap and returns true at the first non-zero cell, writing nothing. Only when the
        /// whole path is clear is it marked 2 and false returned, so a rejected path leaves
        /// floorMap untouched.
        /// </summary>
        private bool isHitHallwayAndWrite(ref int[,] floorMap, ref HALLWAY hallway)
        {
            for (int position = 1; position < hallway.pointCount - 2; position++)
            {
                int x1 = hallway.point[position].x;
                int y1 = hallway.point[position].y;
                int x2 = hallway.point[position + 1].x;
                int y2 = hallway.point[position + 1].y;
                if (x1 == x2)
                {
                    if (y1 < y2)
                    {
                        for (int y = y1; y <= y2; y++)
                        {
                            if (floorMap[x1, y] != 0)
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        for (int y = y2; y <= y1; y++)
                        {
                            if (floorMap[x1, y] != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (x1 < x2)
                {
                    for (int x = x1; x <= x2; x++)
                    {
                        if (floorMap[x, y1] != 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    for (int x = x2; x <= x1; x++)
                    {
                        if (floorMap[x, y1] != 0)
                        {
                            return true;
                        }
                    }
                }
            }
            // The second pass repeats the same walk, so cells are written only after all of them
            // have passed the check.
            for (int position = 1; position < hallway.pointCount - 2; position++)
            {
                int x1 = hallway.point[position].x;
                int y1 = hallway.point[position].y;
                int x2 = hallway.point[position + 1].x;
                int y2 = hallway.point[position + 1].y;
                if (x1 == x2)
                {
                    if (y1 < y2)
                    {
                        for (int y = y1; y <= y2; y++)
                        {
                            floorMap[x1, y] = 2;
                        }
                    }
                    else
                    {
                        for (int y = y2; y <= y1; y++)
                        {
                            floorMap[x1, y] = 2;
                        }
                    }
                }
                else if (x1 < x2)
                {
                    for (int x = x1; x <= x2; x++)
                    {
                        floorMap[x, y1] = 2;
                    }
                }
                else
                {
                    for (int x = x2; x <= x1; x++)
                    {
                        floorMap[x, y1] = 2;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns, in map coordinates, the template cells usable as doors on one side: floortype
        /// non-zero and the attribute bit 0x10 &lt;&lt; direction set. That bit is 0x10 for north,
        /// 0x20 south, 0x40 east and 0x80 west; direction 2, for example, tests 0x40. An empty
        /// result is logged under Dev and returned as is.
        /// </summary>
        private List<CPOINT> getDoorList(StageDataManager.RoomData roomData, CRECT roomRect, int direction)
        {
            List<CPOINT> doorList = new List<CPOINT>();
            Byte directionBit = (Byte)(0x10 << direction);
            // Every method here calls DecodeTmx before looking up tmxDataDict.
            sdm.DecodeTmx(roomData.tmxFileName);
            StageDataManager.TmxData tmxData = sdm.tmxDataDict[roomData.tmxFileName];
            int mapChipDataId = 0;
            for (int y = 0; y < roomData.height; y++)
            {
                for (int x = 0; x < roomData.width; x++)
                {
                    // Cells with floortype 0 never count as doors, even when the side bit is set.
                    if ((tmxData.mapChipDataList[mapChipDataId].floortype != 0) && ((tmxData.mapChipDataList[mapChipDataId].attribute & directionBit) != 0))
                    {
                        doorList.Add(new CPOINT(roomRect.x + x, roomRect.y + y));
                    }
                    mapChipDataId++;
                }
            }
            if (doorList.Count == 0)
            {
                Configure.Condition("Dev", () =>
                                   {
                                       UnityEngine.Debug.Log("warning direction:" + roomData.tmxFileName + " dir:" + direction + " (" + directionBit + ")");
                                   });
            }
            return doorList;
        }
        /// <summary>
        /// Places roomNo next to its parent on the given side and nudges it until it overlaps no
        /// rectangle. It then recurses into each hallwayDirection neighbour not yet placed, in
        /// north, south, east, west order, so placement follows the walk tree depth first. When
        /// CreateFloor calls it, those links are the walk's parent–child links, which reach every
        /// room. Room 0 is the root; its position of width/2, height/2 is shifted later by
        /// CreateFloor.
        /// </summary>
        private void refFloorMapping(ref List<StageDataManager.RoomData> roomDataList, ref List<CCONNECTION> connectionRoomList, ref List<CRECT> roomRectList, ref bool[] roomMappingFlagArray, int roomNo, int parentRoomNo, int direction)
        {
            // connectionRoomList[roomNo].roomNo equals roomNo, as set when the list was built.
            int width = roomDataList[connectionRoomList[roomNo].roomNo].width;
            int height = roomDataList[connectionRoomList[roomNo].roomNo].height;
            if (roomNo == 0)
            {
                roomRectList[roomNo].setRect(width / 2, height / 2, width, height);
                roomMappingFlagArray[roomNo] = true;
            }
            else
            {
                CRECT collisionRect = new CRECT();
                bool isHitFlag;
                // Flag 0 records a push right (or down) and flag 1 a push left (or up). Once both
                // are set, the room is put back at its first spot and moved one cell away from the
                // parent, and every later hit moves it one more cell away.
                bool[] reAdjustmentFlagArray = new bool[2] { false, false };
                if (direction == 0)
                {
                    // Start position north of the parent: shifted left by width/2 from the point
                    // given by getNorthSide, and up by height + 3. For example, a 9-wide, 6-high
                    // room is moved 4 left and 9 up.
                    collisionRect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height);
                    do
                    {
                        isHitFlag = false;
                        for (int i = 0; i < roomRectList.Count; i++)
                        {
                            // After every move the scan starts again from the first rectangle;
                            // placement ends only when one full pass finds no overlap.
                            if (roomRectList[i].isCollision(collisionRect) == true)
                            {
                                if ((reAdjustmentFlagArray[0] == true) && (reAdjustmentFlagArray[1] == true))
                                {
                                    collisionRect.moveVertical(-1);
                                }
                                else if (roomRectList[i].cx < collisionRect.cx)
                                {
                                    reAdjustmentFlagArray[0] = true;
                                    if (reAdjustmentFlagArray[1] == false)
                                    {
                                        collisionRect.moveHorizontal(+1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height).moveVertical(-1);
                                    }
                                }
                                else
                                {
                                    reAdjustmentFlagArray[1] = true;
                                    if (reAdjustmentFlagArray[0] == false)
                                    {
                                        collisionRect.moveHorizontal(-1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getNorthSide(), width, height).moveDifference(-width / 2, -3 - height).moveVertical(-1);
                                    }
                                }
                                isHitFlag = true;
                                break;
                            }
                        }
                    } while (isHitFlag == true);
                    // The final rectangle takes the nudged position and the template's own size.
                    roomRectList[roomNo].setRect(collisionRect.x, collisionRect.y, width, height);
                    roomMappingFlagArray[roomNo] = true;
                }
                else if (direction == 1)
                {
                    // South: shifted left by width/2 and 4 down from getSouthSide. Moving away
                    // from the parent is +1 vertically.
                    collisionRect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, +4);
                    do
                    {
                        isHitFlag = false;
                        for (int i = 0; i < roomRectList.Count; i++)
                        {
                            if (roomRectList[i].isCollision(collisionRect) == true)
                            {
                                if ((reAdjustmentFlagArray[0] == true) && (reAdjustmentFlagArray[1] == true))
                                {
                                    collisionRect.moveVertical(1);
                                }
                                else if (roomRectList[i].cx < collisionRect.cx)
                                {
                                    reAdjustmentFlagArray[0] = true;
                                    if (reAdjustmentFlagArray[1] == false)
                                    {
                                        collisionRect.moveHorizontal(+1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, +4).moveVertical(+1);
                                    }
                                }
                                else
                                {
                                    reAdjustmentFlagArray[1] = true;
                                    if (reAdjustmentFlagArray[0] == false)
                                    {
                                        collisionRect.moveHorizontal(-1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getSouthSide(), width, height).moveDifference(-width / 2, +4).moveVertical(+1);
                                    }
                                }
                                isHitFlag = true;
                                break;
                            }
                        }
                    } while (isHitFlag == true);
                    roomRectList[roomNo].setRect(collisionRect.x, collisionRect.y, width, height);
                    roomMappingFlagArray[roomNo] = true;
                }
                else if (direction == 2)
                {
                    // East: 4 right of getEastSide and up by height/2. Sideways pushes are
                    // vertical here and compare cy; moving away from the parent is +1
                    // horizontally.
                    collisionRect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(+4, -height / 2);
                    do
                    {
                        isHitFlag = false;
                        for (int i = 0; i < roomRectList.Count; i++)
                        {
                            if (roomRectList[i].isCollision(collisionRect) == true)
                            {
                                if ((reAdjustmentFlagArray[0] == true) && (reAdjustmentFlagArray[1] == true))
                                {
                                    collisionRect.moveHorizontal(+1);
                                }
                                else if (roomRectList[i].cy < collisionRect.cy)
                                {
                                    reAdjustmentFlagArray[0] = true;
                                    if (reAdjustmentFlagArray[1] == false)
                                    {
                                        collisionRect.moveVertical(+1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(+4, -height / 2).moveHorizontal(+1);
                                    }
                                }
                                else
                                {
                                    reAdjustmentFlagArray[1] = true;
                                    if (reAdjustmentFlagArray[0] == false)
                                    {
                                        collisionRect.moveVertical(-1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getEastSide(), width, height).moveDifference(+4, -height / 2).moveHorizontal(+1);
                                    }
                                }
                                isHitFlag = true;
                                break;
                            }
                        }
                    } while (isHitFlag == true);
                    roomRectList[roomNo].setRect(collisionRect.x, collisionRect.y, width, height);
                    roomMappingFlagArray[roomNo] = true;
                }
                else
                {
                    // West: moved left by width + 3 and up by height/2. Moving away from the
                    // parent is −1 horizontally.
                    collisionRect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2);
                    do
                    {
                        isHitFlag = false;
                        for (int i = 0; i < roomRectList.Count; i++)
                        {
                            if (roomRectList[i].isCollision(collisionRect) == true)
                            {
                                if ((reAdjustmentFlagArray[0] == true) && (reAdjustmentFlagArray[1] == true))
                                {
                                    collisionRect.moveHorizontal(-1);
                                }
                                else if (roomRectList[i].cy < collisionRect.cy)
                                {
                                    reAdjustmentFlagArray[0] = true;
                                    if (reAdjustmentFlagArray[1] == false)
                                    {
                                        collisionRect.moveVertical(+1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2).moveHorizontal(-1);
                                    }
                                }
                                else
                                {
                                    reAdjustmentFlagArray[1] = true;
                                    if (reAdjustmentFlagArray[0] == false)
                                    {
                                        collisionRect.moveVertical(-1);
                                    }
                                    else
                                    {
                                        collisionRect.setRect(roomRectList[parentRoomNo].getWestSide(), width, height).moveDifference(-3 - width, -height / 2).moveHorizontal(-1);
                                    }
                                }
                                isHitFlag = true;
                                break;
                            }
                        }
                    } while (isHitFlag == true);
                    roomRectList[roomNo].setRect(collisionRect.x, collisionRect.y, width, height);
                    roomMappingFlagArray[roomNo] = true;
                }
            }
            // Only hallwayDirection links are followed, and the flag check stops a room from being
            // placed twice.
            if ((connectionRoomList[roomNo].hallwayDirection[0] != -1) && (roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[0]] == false))
            {
                refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[0], roomNo, 0);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[1] != -1) && (roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[1]] == false))
            {
                refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[1], roomNo, 1);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[2] != -1) && (roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[2]] == false))
            {
                refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[2], roomNo, 2);
            }
            if ((connectionRoomList[roomNo].hallwayDirection[3] != -1) && (roomMappingFlagArray[connectionRoomList[roomNo].hallwayDirection[3]] == false))
            {
                refFloorMapping(ref roomDataList, ref connectionRoomList, ref roomRectList, ref roomMappingFlagArray, connectionRoomList[roomNo].hallwayDirection[3], roomNo, 3);
            }
        }
    }
}
