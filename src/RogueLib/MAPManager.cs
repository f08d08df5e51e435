namespace RogueLib
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using static ExcelItems;
    using static ExcelTraps;
    using MiniJSON;
    using RogueLib.FLOOR;
    using RogueLib.MAP;
    using RogueLib.MAP.DELAYEVENT;
    using RogueLib.MAP.Generator;
    using RogueLib.MAP.Spawn;
    using RogueLib.MAP.TRIGGEREVENT;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using PellevoLib.CS;
    using UnityEngine;

    /// <summary>
    /// Scene component with one shared instance: Awake stores this object in the static field that
    /// Instance and every static variable helper below read. Those helpers therefore fail until
    /// some MapManager has woken. GetPathFinder satisfies IScopePathFinder by handing out the
    /// PathFinder field.
    /// </summary>
    public class MapManager : MonoBehaviour, IScopePathFinder
    {
        /// <summary>
        /// Events waiting for their delayTime to run out. AddDelayEvent appends, OnUpdateDelayEvent
        /// counts each down every frame and removes the fired ones, and Reset swaps in an empty
        /// list through ClearDelayEvent, so pending delays never carry over into a regenerated
        /// stage.
        /// </summary>
        public List<DelayEvent> delayEventList = new List<DelayEvent>();

        /// <summary>
        /// Shared state of the arithmetic parser. CommandExecuteCalc clears the stack and resets
        /// the string and index. CommandExecuteCalcRef then advances the index character by
        /// character and pushes intermediate values, so a recursive call for a parenthesised group
        /// resumes exactly where the outer call stopped, and its result is left on the same stack
        /// for the outer group to use.
        /// </summary>
        private Stack<int> commandExecuteCalcStack = new Stack<int>();
        private string commandExecuteCalcString;
        private int commandExecuteCalcStringIndex;

        /// <summary>
        /// Sizes mapArray. Most loops here touch only x 2..40 and y 4..64 and read one cell beyond
        /// on each side as a neighbour; that is why WriteMoveData and WriteMoveDataEx can index x±1
        /// and y±1 without bounds checks.
        /// </summary>
        public const int MAP_WIDTH = MAP.CONST.MAX_WIDTH;
        public const int MAP_HEIGHT = MAP.CONST.MAX_HEIGHT;

        /// <summary>
        /// Set by Awake; read by Instance and by the static variable helpers, and used directly in
        /// a few instance methods, for example EventCommandDriverParam and
        /// EventCommandDirectTeleport.
        /// </summary>
        private static MapManager instance;

        /// <summary>
        /// Both fields are filled by LoadExcelStage from StageDataManager and stay unchanged across
        /// Reset. CreateStage and generateFromStateLoad read stageData's driverName, animationName
        /// and mapchipName, so a successful LoadExcelStage must come first.
        /// </summary>
        private StageDataManager.DungeonData dungeonData;
        private StageDataManager.StageData stageData;
        /// <summary>
        /// Reports whether the last LoadExcelStage found its stage id. loadedStageId keeps the
        /// requested id even when the load failed.
        /// </summary>
        private bool isStageLoaded;
        private int loadedStageId;

        /// <summary>
        /// Filled from StageDataManager by animationName in CreateStage and generateFromStateLoad.
        /// When no entry exists, each field holds a freshly constructed AnimationData rather than
        /// null.
        /// </summary>
        public StageDataManager.AnimationData mapAnimationData;
        public StageDataManager.AnimationData mapEventAnimationData;

        /// <summary>
        /// Reset clears this point through Clear() instead of replacing it. The lists and
        /// dictionaries that follow get new empty instances from Reset on every generation attempt,
        /// so any external reference taken before a regeneration goes stale.
        /// </summary>
        public POINT startForcedPoint = new POINT();
        /// <summary>
        /// Must contain at least one point after generation, or CheckTest1 rejects the layout.
        /// </summary>
        public List<POINT> startPointList;
        /// <summary>
        /// Candidates for getPlayerTeleportPosition, which works on a copy so this list itself is
        /// never shrunk.
        /// </summary>
        public List<POINT> teleportPointList;
        public POINT startPoint = new POINT();
        private int nextStageId;
        public List<POINTINT> goalPointList;
        public List<int> spawnGoalRoom;
        public Dictionary<int, List<POINTINT>> enemyPointDictList;
        public Dictionary<int, List<POINTINT>> trapPointDictList;
        public Dictionary<int, List<POINTINT>> itemPointDictList;
        public Dictionary<int, List<POINTSTRING>> eventPointDictList;
        /// <summary>
        /// Checked on every enemy death (ENEMY_DEAD and CLEARANCE_ROOM types) and when a room is
        /// entered (EVENT_HOOK_ROOM types). Only entries with a non-zero isActiveBit are
        /// considered.
        /// </summary>
        public List<TriggerEvent> triggerEventList;
        /// <summary>
        /// Maps chip indexes that event commands give as 1000 or less to real chip ids (see
        /// EventCommandChangeBase). It is looked up by stageData.mapchipName, and that lookup
        /// throws when the name is missing from StageDataManager.
        /// </summary>
        public StageDataManager.MapchipNoData mapchipNoData;
        /// <summary>
        /// Per-room counts keyed by room number; Reset replaces it with an empty dictionary.
        /// </summary>
        public Dictionary<int, LotsCount> roomLotsCountDict;

        /// <summary>
        /// Used by MoveEnemy to look for the nearest free cell when an enemy's destination cannot
        /// be stood on.
        /// </summary>
        public PathFinder PathFinder = new PathFinder();

        /// <summary>
        /// Both are emptied by Reset but not filled anywhere in this class.
        /// </summary>
        public List<Item> floorAvailableItems = new List<Item>();
        public List<EXOBJECT> exObjectList = new List<EXOBJECT>();

        /// <summary>
        /// Indexed [x, y] throughout. Every cell carries floor type, derived direction masks, room
        /// and door flags, occupant numbers, chip layers and the cell's eventCommand and
        /// goalCommand JSON strings.
        /// </summary>
        public RogueLib.MAP.FLOOR[,] mapArray = new RogueLib.MAP.FLOOR[MAP_WIDTH, MAP_HEIGHT];
        /// <summary>
        /// Keyed by item number. Cells store that number in a byte, so only numbers up to 255 fit;
        /// FindNewItemNoForHaveEnemy allocates 170..199 and FindNewItemNoForFloor allocates
        /// 200..254.
        /// </summary>
        public Dictionary<int, RogueLib.MAP.ITEM.DATA> itemDict = new Dictionary<int, RogueLib.MAP.ITEM.DATA>(0x20);
        public int maxRoomNo;
        /// <summary>
        /// Keyed by room number. Each entry's maskPattern keys pack a cell as y * 0x80 + x. For
        /// example, key 652 decodes to x 652 % 128 = 12 and y 652 / 128 = 5, the way UpdatePlayer
        /// and EventCommandRoomEnemy unpack it. A cell's roomNo must be a key here whenever it is
        /// non-zero.
        /// </summary>
        public Dictionary<int, RogueLib.MAP.ROOM.DATA> roomDict = new Dictionary<int, RogueLib.MAP.ROOM.DATA>();
        /// <summary>
        /// Incremented by turnStart and zeroed by Reset at each generation attempt.
        /// </summary>
        public int stageTurnCounter;
        /// <summary>
        /// Chip indexes placed by the generator; CheckTest2 rejects a layout that used any index
        /// from its list.
        /// </summary>
        public List<int> usedMapchipIndex = new List<int>();

        /// <summary>
        /// True while any event is still queued. Fired events are removed at the end of each
        /// OnUpdateDelayEvent, so between frames the list holds only events that have not run yet.
        /// </summary>
        public bool ExecDelayEvent
        {
            get
            {
                return (this.delayEventList.Count != 0);
            }
        }

        /// <summary>
        /// Counts down every queued event by deltaTime and fires each one whose delay reaches zero
        /// or below. The target is a method of this object, called by name through SendMessage.
        /// Fired events are flagged first and removed in a second pass.
        /// </summary>
        public void OnUpdateDelayEvent(float deltaTime)
        {
            // The count is taken before the loop, so events that a fired command queues itself are
            // skipped this frame and start counting down on the next call.
            int count = this.delayEventList.Count;
            for (int i = 0; i < count; i++)
            {
                if (!this.delayEventList[i].deleteFlag)
                {
                    // For example, an event queued with delay 0.5 fires on the frame where the
                    // summed deltaTime first reaches 0.5, so it runs late by at most one frame.
                    this.delayEventList[i].delayTime -= deltaTime;
                    if (this.delayEventList[i].delayTime <= 0f)
                    {
                        // Flagging before dispatch means that, even if the called method throws,
                        // the event is still removed on the next pass and is not retried.
                        this.delayEventList[i].deleteFlag = true;
                        // A point with either coordinate 0 is treated as "no point". The receiver
                        // then gets just the string, the shape taken by the EventCommand* methods
                        // with a string parameter. Otherwise it gets object[] { param, point },
                        // matching the overloads that take object[]. Cells in row 0 and column 0
                        // therefore cannot be passed as a point.
                        if ((this.delayEventList[i].point.x == 0) || (this.delayEventList[i].point.y == 0))
                        {
                            // SendMessage looks the method up by name on every component of this
                            // GameObject; with the default options, Unity logs an error when
                            // nothing receives it.
                            base.SendMessage(this.delayEventList[i].function, this.delayEventList[i].param);
                        }
                        else
                        {
                            base.SendMessage(this.delayEventList[i].function, new object[] { this.delayEventList[i].param, this.delayEventList[i].point });
                        }
                    }
                }
            }
            // Walks backwards so that removing an entry does not shift the indexes still to be
            // visited.
            for (int i = this.delayEventList.Count - 1; i >= 0; i--)
            {
                if (this.delayEventList[i].deleteFlag)
                {
                    this.delayEventList.Remove(this.delayEventList[i]);
                }
            }
        }

        /// <summary>
        /// Queues an event without a point. The function string must exactly name a method
        /// reachable through SendMessage, such as "EventCommandMessage", whose parameter is a
        /// single string.
        /// </summary>
        private void AddDelayEvent(string function, float delayTime, string param)
        {
            DelayEvent item = new DelayEvent();
            item.delayTime = delayTime;
            item.function = function;
            item.param = param;
            this.delayEventList.Add(item);
        }

        /// <summary>
        /// Queues an event whose target takes object[] { param, point }; the point is the event's
        /// origin, against which the param's offsets are later resolved.
        /// </summary>
        private void AddDelayEvent(string function, float delayTime, string param, POINT point)
        {
            DelayEvent item = new DelayEvent();
            item.delayTime = delayTime;
            item.function = function;
            item.param = param;
            item.point = point;
            this.delayEventList.Add(item);
        }

        /// <summary>
        /// Swaps in a new list rather than clearing the old one, so a list captured by a caller
        /// keeps its events but no longer drives OnUpdateDelayEvent.
        /// </summary>
        private void ClearDelayEvent()
        {
            this.delayEventList = new List<DelayEvent>();
        }

        /// <summary>
        /// param[0] is a comma list of coordinate pairs "dx,dy,...", each relative to param[1]. For
        /// example "0,-1,1,0" at (10,20) plays the one-shot animation at (10,19) and (11,20). An
        /// odd count of numbers makes the last pair read past the array, and a non-numeric entry
        /// makes int.Parse throw.
        /// </summary>
        public void EventCommandAnimation(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                MapChipManager.Instance.DrawOneshotAnimation(targetX, targetY);
            }
        }

        /// <summary>
        /// param[0] holds triples "dx,dy,chip". The base chip layer is set on the renderer and in
        /// mapArray together, so the drawn map and the grid stay in step. Only the chip id changes;
        /// floor type and move bits are left as they were.
        /// </summary>
        public void EventCommandChangeBase(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 3)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                int mapChipId = numArray[i + 2];
                // Values above 1000 are absolute chip ids offset by 1000, for example 1005 becomes
                // chip 5. Values of 1000 or less are indexes into the stage's mapChipNoDataList,
                // so 5 becomes mapChipNoDataList[5].
                if (mapChipId > 0x3e8)
                {
                    mapChipId -= 0x3e8;
                }
                else
                {
                    mapChipId = this.mapchipNoData.mapChipNoDataList[mapChipId];
                }
                MapChipManager.Instance.ChangeMapchipBase(targetX, targetY, mapChipId);
                this.mapArray[targetX, targetY].baseMapChipId = mapChipId;
            }
        }

        /// <summary>
        /// Same triple format and 1000 rule as EventCommandChangeBase, applied to the back layer.
        /// </summary>
        public void EventCommandChangeBack(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 3)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                int mapChipId = numArray[i + 2];
                if (mapChipId > 0x3e8)
                {
                    mapChipId -= 0x3e8;
                }
                else
                {
                    mapChipId = this.mapchipNoData.mapChipNoDataList[mapChipId];
                }
                MapChipManager.Instance.ChangeMapchipBack(targetX, targetY, mapChipId);
                this.mapArray[targetX, targetY].backMapChipId = mapChipId;
            }
        }

        /// <summary>
        /// Same triple format and 1000 rule as EventCommandChangeBase, applied to the back-front
        /// layer.
        /// </summary>
        public void EventCommandChangeBackFront(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 3)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                int mapChipId = numArray[i + 2];
                if (mapChipId > 0x3e8)
                {
                    mapChipId -= 0x3e8;
                }
                else
                {
                    mapChipId = this.mapchipNoData.mapChipNoDataList[mapChipId];
                }
                MapChipManager.Instance.ChangeMapchipBackFront(targetX, targetY, mapChipId);
                this.mapArray[targetX, targetY].backFrontMapChipId = mapChipId;
            }
        }

        /// <summary>
        /// Same triple format and 1000 rule as EventCommandChangeBase, applied to the front layer.
        /// </summary>
        public void EventCommandChangeFront(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 3)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                int mapChipId = numArray[i + 2];
                if (mapChipId > 0x3e8)
                {
                    mapChipId -= 0x3e8;
                }
                else
                {
                    mapChipId = this.mapchipNoData.mapChipNoDataList[mapChipId];
                }
                MapChipManager.Instance.ChangeMapchipFront(targetX, targetY, mapChipId);
                this.mapArray[targetX, targetY].frontMapChipId = mapChipId;
            }
        }

        /// <summary>
        /// param[0] holds "dx,dy" pairs relative to param[1]. Each target loses its base chip on
        /// the renderer and has baseMapChipId set to 0; walkability is untouched.
        /// </summary>
        public void EventCommandEraseBase(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                MapChipManager.Instance.RemoveMapchipBase(targetX, targetY);
                this.mapArray[targetX, targetY].baseMapChipId = 0;
            }
        }

        /// <summary>
        /// Pair format as in EventCommandEraseBase; clears the back layer on the renderer and in
        /// the grid.
        /// </summary>
        public void EventCommandEraseBack(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                MapChipManager.Instance.RemoveMapchipBack(targetX, targetY);
                this.mapArray[targetX, targetY].backMapChipId = 0;
            }
        }

        /// <summary>
        /// Pair format as in EventCommandEraseBase; clears the back-front layer.
        /// </summary>
        public void EventCommandEraseBackFront(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                MapChipManager.Instance.RemoveMapchipBackFront(targetX, targetY);
                this.mapArray[targetX, targetY].backFrontMapChipId = 0;
            }
        }

        /// <summary>
        /// Pair format as in EventCommandEraseBase; clears the front layer.
        /// </summary>
        public void EventCommandEraseFront(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                MapChipManager.Instance.RemoveMapchipFront(targetX, targetY);
                this.mapArray[targetX, targetY].frontMapChipId = 0;
            }
        }

        /// <summary>
        /// Pair format as in EventCommandEraseBase. It empties the eventCommand of each target cell
        /// so that those cells stop firing; nothing is redrawn.
        /// </summary>
        public void EventCommandEraseEvent(object[] param)
        {
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string text){
                return int.Parse(text);
            });
            for (int i = 0; i < numArray.Length; i += 2)
            {
                int targetX = x + numArray[i];
                int targetY = y + numArray[i + 1];
                this.mapArray[targetX, targetY].eventCommand = string.Empty;
            }
        }

        /// <summary>
        /// param[0] holds triples "condition,dx,dy". Each condition is evaluated independently by
        /// CommandExecuteBoolean, and only where it holds is the event at the offset cell erased.
        /// For example "count&gt;=3,1,0,true,0,2" clears (x+1,y) when count is at least 3 and
        /// always clears (x,y+2). A condition cannot itself contain a comma.
        /// </summary>
        public void EventCommandClear(object[] param)
        {
            string str = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = str.Trim().Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i += 3)
            {
                if (this.CommandExecuteBoolean(strArray[i]))
                {
                    this.mapArray[int.Parse(strArray[i + 1]) + x, int.Parse(strArray[i + 2]) + y].eventCommand = string.Empty;
                }
            }
        }

        /// <summary>
        /// param[0] holds triples "dx,dy,typeName". Each target whose floorBit differs from the
        /// named type is retyped. Minimap and move bits around it are refreshed, and after all
        /// triples WriteMoveDataEx reruns and the player is told to reroute. Cells already of the
        /// requested type are skipped entirely.
        /// </summary>
        public void EventCommandFloorTypeEvent(object[] param)
        {
            EnemyManager manager = EnemyManager.Instance;
            string value = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = value.Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i += 3)
            {
                int targetX = x + int.Parse(strArray[i]);
                int targetY = y + int.Parse(strArray[i + 1]);
                // The name is lowercased before lookup, so "Water" and "water" give the same type.
                RogueLib.FLOOR.TYPE bit = RogueLib.FLOOR.Floor.GetType(strArray[i + 2].ToLower());
                if (this.mapArray[targetX, targetY].floorBit != (byte)bit)
                {
                    this.mapArray[targetX, targetY].floorBit = (byte)bit;
                    if (bit == RogueLib.FLOOR.TYPE.FLOOR)
                    {
                        this.mapArray[targetX, targetY].isWalkBit = 1;
                    }
                    else if (bit == RogueLib.FLOOR.TYPE.DOOR)
                    {
                        this.mapArray[targetX, targetY].floorBit = 1;
                        bit = RogueLib.FLOOR.TYPE.FLOOR;
                        this.mapArray[targetX, targetY].isWalkBit = 1;
                        this.mapArray[targetX, targetY].isDoorBit = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            int nextX = targetX + DirectionHelper.vec4[j, 0];
                            int nextY = targetY + DirectionHelper.vec4[j, 1];
                            if ((this.mapArray[nextX, nextY].roomNo != 0) && (this.mapArray[nextX, nextY].isDoorBit == 0))
                            {
                                this.mapArray[targetX, targetY].roomNo = this.mapArray[nextX, nextY].roomNo;
                                this.mapArray[targetX, targetY].isDoorBit = 1;
                                this.mapArray[targetX, targetY].isPlusTurnBit = 1;
                            }
                        }
                    }
                    else
                    {
                        // Any other type makes the cell unwalkable. An enemy standing there is
                        // forced away by a self-targeted "forced_event_teleport" skill, unless the
                        // new type is WATER and the enemy flies.
                        this.mapArray[targetX, targetY].isWalkBit = 0;
                        if (this.mapArray[targetX, targetY].enemyNo != 0)
                        {
                            bool forceTeleport = true;
                            if ((bit == RogueLib.FLOOR.TYPE.WATER) && (manager.enemyClasses[this.mapArray[targetX, targetY].enemyNo].WalkFlyType == WALKFLY.FLY))
                            {
                                forceTeleport = false;
                            }
                            if (forceTeleport)
                            {
                                manager.enemyClasses[this.mapArray[targetX, targetY].enemyNo].UseSkill("{\"scope\":\"self\", \"range\":1, \"special\":{\"type\":\"forced_event_teleport\"}}");
                            }
                        }
                    }
                    // WriteMoveData with a non-zero point recomputes only the 3x3 block around it.
                    // Because that recompute drops corrections WriteMoveDataEx had made nearby,
                    // WriteMoveDataEx is run again once the loop ends.
                    MiniMapManager.Instance.UpdateFloor(targetX, targetY, (byte)bit);
                    this.WriteMoveData(targetX, targetY);
                }
            }
            this.WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        /// <summary>
        /// Accepts "true" or "false" in any letter case. Any other value leaves isTeleportReadyFlag
        /// unchanged.
        /// </summary>
        public void EventCommandTeleport(string cmdvalue)
        {
            if (cmdvalue.ToLower() == "true")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = true;
            }
            else if (cmdvalue.ToLower() == "false")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = false;
            }
        }

        /// <summary>
        /// "default" switches to the stage's own bgmName and clears SystemData.bgmAfterContinue.
        /// Any other name is played and also stored there, so a later continue can pick it back up.
        /// </summary>
        public void EventCommandBgm(string bgmName)
        {
            if (bgmName == "default")
            {
                bgmName = StageData.bgmName;
                RogueEngine.Instance.SystemData.bgmAfterContinue = string.Empty;
            }
            else
            {
                RogueEngine.Instance.SystemData.bgmAfterContinue = bgmName;
            }
            RogueLib.COMMAND.Helper.AddBGM(bgmName);
        }

        /// <summary>
        /// Queues a sound effect by name through the command helper; nothing plays directly from
        /// here.
        /// </summary>
        public void EventCommandSound(string soundName)
        {
            RogueLib.COMMAND.Helper.AddSE(soundName);
        }

        /// <summary>
        /// messageId is passed on as an id for the command helper to resolve, unlike
        /// EventCommandTextMessage, which shows its text as given.
        /// </summary>
        public void EventCommandMessage(string messageId)
        {
            RogueLib.COMMAND.Helper.Add(messageId);
        }

        /// <summary>
        /// Wraps the literal text in a PLAINTEXT command, so no id lookup takes place.
        /// </summary>
        public void EventCommandTextMessage(string message)
        {
            RogueLib.COMMAND.DATA command = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.PLAINTEXT);
            command.messageId = message;
            RogueLib.COMMAND.Helper.Add(command);
        }

        /// <summary>
        /// The message is pasted into a JSON literal as it is. It must therefore not contain a
        /// double quote or backslash, or the command's JSON becomes malformed.
        /// </summary>
        public void EventCommandFairy(string message)
        {
            RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S10", "{\"0\":\"" + message + "\"}");
        }

        /// <summary>
        /// Same raw-concatenation rule as EventCommandFairy; the file name must not need JSON
        /// escaping, and skip is always sent as false.
        /// </summary>
        public void EventCommandMovie(string fileName)
        {
            RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S17", "{\"fileName\":\"" + fileName + "\",\"skip\":false}");
        }

        /// <summary>
        /// A value that parses to zero or more (for example "0.5") sets the map-chip animation time
        /// scale. An unparsable or negative value such as "-1" restores the default instead.
        /// float.TryParse uses the current culture's decimal separator.
        /// </summary>
        public void EventCommandMapChipAnimationSpeed(string speed)
        {
            float result = 0f;
            if (float.TryParse(speed, out result) && (result >= 0f))
            {
                GameManagerParam.Instance.ChangeSpeed("TimeScale.MapChipAnimation", result);
            }
            else
            {
                GameManagerParam.Instance.ResetSpeed("TimeScale.MapChipAnimation");
            }
        }

        public void EventCommandDriverParam(object[] param)
        {
            string json = (string)param[0];
            json = json.Replace('@', '"');
            JToken option = JsonUtil.Deserialize<JToken>(json);
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
            {
                Debug.Log("Event DriverParam:" + json);
            }
            bool force = option.GetOrDefault<bool>("updateStatus", false);
            if (option.GetOrDefault<string>("target", "enemy") == "enemy")
            {
                List<POINT> list = new List<POINT>();
                // A non-zero enemyId bypasses the scope completely. If no live enemy with that id
                // is found, the target list stays empty and nothing changes.
                if (option.GetOrDefault<int>("enemyId", 0) != 0)
                {
                    int number = EnemyManager.Instance.FindEnemyNo(option.GetOrDefault<int>("enemyId", 0));
                    if (number != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[number];
                        list.Add(new POINT(enemy.position));
                    }
                }
                else
                {
                    SpecialScope scope = new SpecialScope(Instance, option, SpecialScope.TargetType.ENEMY);
                    // 0xff is passed as the third FindTargets argument; the option JSON itself
                    // decides the scope's shape.
                    list = scope.FindTargets(new POINT(x, y), DIRECTION.NORTH, 0xff);
                }
                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                {
                    Debug.Log("Event DriverParam Target数:" + list.Count);
                }
                if (option.GetOrDefault<string>("add", string.Empty) != string.Empty)
                {
                    string driverParam = option.GetOrDefault<string>("add", string.Empty);
                    foreach (POINT point in list)
                    {
                        // Targets are points, so the enemy is looked up again from the grid; a
                        // point whose enemy has since moved away or died is skipped.
                        int enemyNo = instance.mapArray[point.x, point.y].enemyNo;
                        if (enemyNo != 0)
                        {
                            EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                            if ((enemy != null) && !enemy.IsDead)
                            {
                                enemy.AddDriverParam(driverParam);
                                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                                {
                                    Debug.Log(string.Concat(new object[] { "Event Add DriverParam:", enemyNo, " ", driverParam }));
                                }
                                // With updateStatus, each param present after the add switches on
                                // its live effect: INVISIBLE through UpdateInvisible, ESCAPE
                                // through IsEscapePlayer, AWAKE through WakedUp, and BIND2 and
                                // SILENCE2 through their rate counters.
                                if (force)
                                {
                                    if (enemy.IsDriverParam("INVISIBLE"))
                                    {
                                        enemy.UpdateInvisible(Calculation.ContinuousState);
                                    }
                                    if (enemy.IsDriverParam("ESCAPE"))
                                    {
                                        enemy.IsEscapePlayer = true;
                                    }
                                    if (enemy.IsDriverParam("AWAKE"))
                                    {
                                        enemy.WakedUp();
                                    }
                                    if (enemy.IsDriverParam("BIND2"))
                                    {
                                        Dictionary<string, string> dictionary = enemy.GetDriverParam("BIND2");
                                        if (dictionary.Count != 0)
                                        {
                                            int dcount;
                                            // The BIND2 entry's value is parsed as an integer
                                            // count; a non-numeric value leaves bind2RateCount as
                                            // it was.
                                            if (int.TryParse(dictionary["BIND2"], out dcount))
                                            {
                                                Configure.Condition("Game.System.DriverParam", delegate {
                                                    Debug.Log("BIND2:" + dcount);
                                                });
                                                enemy.bind2RateCount = dcount;
                                            }
                                        }
                                    }
                                    if (enemy.IsDriverParam("SILENCE2"))
                                    {
                                        Dictionary<string, string> silence2Params = enemy.GetDriverParam("SILENCE2");
                                        foreach (KeyValuePair<string, string> pair in silence2Params)
                                        {
                                            // The count is read from either the "SILENCE2" key or
                                            // the "t" key. When both are present they are applied
                                            // in dictionary order, so the later one overwrites the
                                            // earlier.
                                            if ((pair.Key == "SILENCE2") || (pair.Key == "t"))
                                            {
                                                int dcount;
                                                if (int.TryParse(pair.Value, out dcount))
                                                {
                                                    Configure.Condition("Game.System.DriverParam", delegate {
                                                        Debug.Log(string.Concat(new object[] { "[DriverParam] SILENCE2 t発動:", dcount, " enemyNo;", enemy.enemyNo }));
                                                    });
                                                    enemy.silence2RateCount = dcount;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (option.GetOrDefault<string>("remove", string.Empty) != string.Empty)
                {
                    string driverParam = option.GetOrDefault<string>("remove", string.Empty);
                    foreach (POINT point in list)
                    {
                        int enemyNo = instance.mapArray[point.x, point.y].enemyNo;
                        if (enemyNo != 0)
                        {
                            EnemyClass enemy = EnemyManager.Instance.enemyClasses[enemyNo];
                            if ((enemy != null) && !enemy.IsDead)
                            {
                                enemy.RemoveDriverParam(driverParam);
                                if (Configure.GetBool("Game.DebugMap.Event.DriverParam", false))
                                {
                                    Debug.Log(string.Concat(new object[] { "Event Remove DriverParam:", enemyNo, " ", driverParam }));
                                }
                                // After removal, each state whose param is now absent is reset:
                                // visibility to 0, escape off, and both rate counts to 0. Nothing
                                // reverses an earlier WakedUp.
                                if (force)
                                {
                                    if (!enemy.IsDriverParam("INVISIBLE"))
                                    {
                                        enemy.UpdateInvisible(0);
                                    }
                                    if (!enemy.IsDriverParam("ESCAPE"))
                                    {
                                        enemy.IsEscapePlayer = false;
                                    }
                                    if (!enemy.IsDriverParam("BIND2"))
                                    {
                                        enemy.bind2RateCount = 0;
                                    }
                                    if (!enemy.IsDriverParam("SILENCE2"))
                                    {
                                        enemy.silence2RateCount = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Special from the same JSON (with '@' turned into '"') and executes it as coming
        /// from the player. Target "enemy", "both" or "player" selects the scope's target type; any
        /// other or missing target does nothing. Targets are found from the player's position and
        /// facing, not from the event cell, and param[1] is not read.
        /// </summary>
        public void EventCommandEnchantParam(object[] param)
        {
            string json = (string)param[0];
            json = json.Replace('@', '"');
            JToken option = JsonUtil.Deserialize<JToken>(json);
            if (Configure.GetBool("Game.DebugMap.Event.EnchantParam", false))
            {
                Debug.Log("Event EnchantParam:" + json);
            }
            JObject jSkill = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(json);
            Special special = null;
            if (option.GetOrDefault<string>("target", string.Empty) == "enemy")
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(jSkill, Instance, SpecialScope.TargetType.ENEMY, null);
            }
            else if (option.GetOrDefault<string>("target", string.Empty) == "both")
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(jSkill, Instance, SpecialScope.TargetType.BOTH, null);
            }
            else if (option.GetOrDefault<string>("target", string.Empty) == "player")
            {
                special = SpecialUtil.CreateSpecialFromSkillJson(jSkill, Instance, SpecialScope.TargetType.PLAYER, null);
            }
            if (special != null)
            {
                List<POINT> list = special.Scope.FindTargets(PlayerManager.Instance.playerClass.position, PlayerManager.Instance.playerClass.direction, 0xff);
                // A non-zero enemyId replaces the scope's result with that one enemy. When the
                // enemy is not found, Execute still runs, but with an empty list.
                if (option.GetOrDefault<int>("enemyId", 0) != 0)
                {
                    list.Clear();
                    int number = EnemyManager.Instance.FindEnemyNo(option.GetOrDefault<int>("enemyId", 0));
                    if (number != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[number];
                        list.Add(new POINT(enemy.position));
                    }
                }
                if (Configure.GetBool("Game.DebugMap.Event.EnchantParam", false))
                {
                    Debug.Log("Event EnchantParam Target数:" + list.Count);
                }
                special.fromCharacter = PlayerManager.Instance.playerClass;
                special.Execute(PlayerManager.Instance.playerClass.position, list, PlayerManager.Instance.playerClass.direction);
            }
        }

        /// <summary>
        /// Places a goal only on a cell without one, and notifies with S09 only when it does; a
        /// second call on the same cell does nothing. ExecuteEventCommandForEnemyDead reaches this
        /// through a delayed createGoal.
        /// </summary>
        public void EventCommandGoal(object[] param)
        {
            string goalCommand = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            if (this.mapArray[x, y].goalCommand == string.Empty)
            {
                this.mapArray[x, y].goalCommand = goalCommand;
                RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S09");
            }
        }

        /// <summary>
        /// param[0] is a comma list of entries, each beginning with a condition. An entry whose
        /// second field has no ':' reads "cond,dx,dy" (3 fields) and targets an offset from
        /// param[1]. Otherwise it reads "cond,label:start" or "cond,label:name" (2 fields) and
        /// targets the start point or the cell whose event JSON has that "name". For example
        /// "true,2,-3,flag==1,to:gate" tests both entries in turn. Every entry whose condition
        /// holds teleports the player.
        /// </summary>
        public void EventCommandDirectTeleport(object[] param)
        {
            string str = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = str.Trim().Split(new char[] { ',' });
            int index = 0;
            while (index < strArray.Length)
            {
                // The field is split before the condition is tested, because its shape decides
                // whether the entry is 2 or 3 fields long and so where the next entry starts.
                string[] strArray2 = strArray[index + 1].Trim().Split(new char[] { ':' });
                if (this.CommandExecuteBoolean(strArray[index]))
                {
                    int destX;
                    int destY;
                    if (strArray2.Length < 2)
                    {
                        destX = int.Parse(strArray[index + 1]) + x;
                        destY = int.Parse(strArray[index + 2]) + y;
                    }
                    else if (strArray2[1].ToLower() == "start")
                    {
                        destX = instance.startPoint.x;
                        destY = instance.startPoint.y;
                    }
                    else
                    {
                        FindEventCommandName(strArray2[1], out destX, out destY);
                    }
                    // A destination with a zero coordinate (an unfound name, for example, leaves
                    // 0,0) is skipped without any message.
                    if ((destX != 0) && (destY != 0))
                    {
                        Trap trapDataFromTrapCode = ExcelDataManager.Instance.getTrapDataFromTrapCode("T13");
                        // Queues a display command tagged with trap T13's excel id before the
                        // teleport skill itself runs, so it is queued ahead of anything the skill
                        // adds.
                        RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA("P51@", "{\"0\":\"\"}");
                        data.trapExcelId = trapDataFromTrapCode.id;
                        data.FromDirection(new POINT(x, y), PlayerManager.Instance.playerClass.direction);
                        RogueLib.COMMAND.Helper.Add(data);
                        string json = "{\"scope\":\"self\", \"range\":1, \"special\":{\"type\":\"direct_teleport\",\"x\":" + destX + ",\"y\":" + destY + "}}";
                        PlayerManager.Instance.UseSkill(json, false, -1);
                    }
                }
                if (strArray2.Length < 2)
                {
                    index += 3;
                }
                else
                {
                    index += 2;
                }
            }
        }

        /// <summary>
        /// param[0] holds 4-field entries "cond,templateType[:key=value],dx,dy". The first cell
        /// whose event JSON has "type" equal to templateType is copied into the cell at the offset,
        /// retyped to "action" and, when given, has one key overridden or added.
        /// executeEventCommand ignores every type other than "message" and "action", so a cell with
        /// another type is inert and works purely as a template. For example
        /// "true,door:oneshot=false,1,0" copies the "door" template one cell to the right as a
        /// reusable action.
        /// </summary>
        public void EventCommandCopy(object[] param)
        {
            string str = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            string[] strArray = str.Trim().Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i += 4)
            {
                if (this.CommandExecuteBoolean(strArray[i]))
                {
                    string[] strArray2 = strArray[i + 1].Trim().Split(new char[] { ':' });
                    string typeName = strArray2[0];
                    Dictionary<string, object> dictionary = this.FindEventCommandType(typeName);
                    if (dictionary != null)
                    {
                        dictionary["type"] = "action";
                        if (strArray2.Length > 1)
                        {
                            // Only the first '=' split pair is used and the value is stored as a
                            // string, matching how executeEventCommand casts option values with
                            // (string).
                            string[] strArray3 = strArray2[1].Trim().Split(new char[] { '=' });
                            if (dictionary.ContainsKey(strArray3[0]))
                            {
                                dictionary[strArray3[0]] = strArray3[1];
                            }
                            else
                            {
                                dictionary.Add(strArray3[0], strArray3[1]);
                            }
                        }
                        this.mapArray[int.Parse(strArray[i + 2]) + x, int.Parse(strArray[i + 3]) + y].eventCommand = Json.Serialize(dictionary);
                    }
                }
            }
        }

        /// <summary>
        /// cmdvalue is a comma list of "name=expr" items. A value starting with '#' is stored as
        /// the literal text after it, for example "label=#abc". Anything else is computed as an
        /// integer by CommandExecuteCalc, so "a=b*2+1" with b 3 stores 7. An item without '=' or
        /// with an empty right side makes the indexing throw.
        /// </summary>
        public void EventCommandSetValue(string cmdvalue)
        {
            string[] strArray = cmdvalue.Trim().Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray2 = strArray[i].Trim().Split(new char[] { '=' });
                if (strArray2[1][0] == '#')
                {
                    SetEventCommandVariable(strArray2[0].Trim(), strArray2[1].Substring(1));
                }
                else
                {
                    int num = this.CommandExecuteCalc(strArray2[1]);
                    SetEventCommandVariable(strArray2[0].Trim(), num);
                }
            }
        }

        /// <summary>
        /// cmdvalue is "condition,templateType". When the condition holds, the first template of
        /// that type runs as an "action" at the template's own coordinates. Unless the template
        /// sets oneshot to false, that run clears the template cell, so later executes of the same
        /// type find the next match or nothing.
        /// </summary>
        public void EventCommandExecute(string cmdvalue)
        {
            string[] strArray = cmdvalue.Trim().Split(new char[] { ',' });
            if (this.CommandExecuteBoolean(strArray[0]))
            {
                int foundX;
                int foundY;
                Dictionary<string, object> dictionary = this.FindEventCommandType(strArray[1], out foundX, out foundY);
                if (dictionary != null)
                {
                    dictionary["type"] = "action";
                    string commandJson = Json.Serialize(dictionary);
                    bool executeMonsterHouseEvent;
                    this.executeEventCommand(foundX, foundY, commandJson, true, out executeMonsterHouseEvent);
                }
            }
        }

        /// <summary>
        /// str holds colon-separated triples such as
        /// "driverparam:AWAKE:true:driverparam:ESCAPE:false". A third field of "true" adds the
        /// param and anything else removes it; triples whose first field does not start with
        /// "driverparam" are ignored. Every enemy standing on the room's mask cells is changed,
        /// including dead ones. Nothing happens when param[1] is not inside a room.
        /// </summary>
        public void EventCommandRoomEnemy(object[] param)
        {
            string str = (string)param[0];
            int x = ((POINT)param[1]).x;
            int y = ((POINT)param[1]).y;
            int key = this.mapArray[x, y].roomNo;
            if (key != 0)
            {
                List<string> addParams = new List<string>();
                List<string> removeParams = new List<string>();
                string[] strArray = str.Trim().Split(new char[] { ':' });
                for (int i = 0; i < strArray.Length; i += 3)
                {
                    if (strArray[i].ToLower().StartsWith("driverparam"))
                    {
                        if (strArray[i + 2].ToLower() == "true")
                        {
                            addParams.Add(strArray[i + 1]);
                        }
                        else
                        {
                            removeParams.Add(strArray[i + 1]);
                        }
                    }
                }
                foreach (KeyValuePair<int, int> pair in this.roomDict[key].maskPattern)
                {
                    POINT point = new POINT(pair.Key % 0x80, pair.Key / 0x80);
                    if (this.mapArray[point.x, point.y].enemyNo != 0)
                    {
                        EnemyClass enemy = EnemyManager.Instance.enemyClasses[this.mapArray[point.x, point.y].enemyNo];
                        for (int j = 0; j < addParams.Count; j++)
                        {
                            enemy.AddDriverParam(addParams[j]);
                        }
                        for (int k = 0; k < removeParams.Count; k++)
                        {
                            enemy.RemoveDriverParam(removeParams[k]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the "name=expr" assignments first, so the background rebuild already sees the
        /// new variables.
        /// </summary>
        public void EventCommandMapBGRefresh(string cmdvalue)
        {
            this.EventCommandSetValue(cmdvalue);
            if (MapBGManager.Instance != null)
            {
                MapBGManager.Instance.Modification(false);
            }
        }

        public void EventCommandStateSave()
        {
            RogueEngine.Instance.StateSave();
        }

        /// <summary>
        /// Starts ScriptMachine's ExecuteThreadWithString with param[0] and an empty completion
        /// callback; the point in param[1] is not used.
        /// </summary>
        public void EventCommandLuaCommand(object[] param)
        {
            string scriptFileName = (string)param[0];
            ScriptMachine.Instance.ExecuteThreadWithString(scriptFileName, delegate {
            });
        }

        /// <summary>
        /// Evaluates a condition string: "true" in any letter case, or "left OP right" with OP one
        /// of ==, !=, &gt;, &gt;=, &lt; and &lt;=. Each side is an integer literal or a variable
        /// read through CommandExecuteStringValue, with unknown variables counting as 0. The first
        /// =, &gt;, &lt; or ! found decides the operator. A lone '=' or '!', or a string without
        /// any operator such as "false", yields false. For example "count&gt;=3" with count 4 reads
        /// left 4, sees '=', reads right "3" and returns true. An operator as the very last
        /// character makes the look-ahead index past the string.
        /// </summary>
        private bool CommandExecuteBoolean(string cmdvalue)
        {
            if (cmdvalue.ToLower() == "true")
            {
                return true;
            }
            int left = 0;
            int right = 0;
            // This is a local of the same name as the parser field, so evaluating a condition does
            // not disturb a calculation's position.
            int commandExecuteCalcStringIndex = 0;
            while (cmdvalue.Length > commandExecuteCalcStringIndex)
            {
                char c = cmdvalue[commandExecuteCalcStringIndex];
                commandExecuteCalcStringIndex++;
                if (c == '=')
                {
                    left = this.CommandExecuteStringValue(cmdvalue.Substring(0, commandExecuteCalcStringIndex - 1));
                    if (cmdvalue[commandExecuteCalcStringIndex] == '=')
                    {
                        right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex + 1));
                        return (left == right);
                    }
                    return false;
                }
                if (c == '>')
                {
                    left = this.CommandExecuteStringValue(cmdvalue.Substring(0, commandExecuteCalcStringIndex - 1));
                    if (cmdvalue[commandExecuteCalcStringIndex] == '=')
                    {
                        right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex + 1));
                        return (left >= right);
                    }
                    right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex));
                    return (left > right);
                }
                if (c == '<')
                {
                    left = this.CommandExecuteStringValue(cmdvalue.Substring(0, commandExecuteCalcStringIndex - 1));
                    if (cmdvalue[commandExecuteCalcStringIndex] == '=')
                    {
                        right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex + 1));
                        return (left <= right);
                    }
                    right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex));
                    return (left < right);
                }
                if (c == '!')
                {
                    left = this.CommandExecuteStringValue(cmdvalue.Substring(0, commandExecuteCalcStringIndex - 1));
                    if (cmdvalue[commandExecuteCalcStringIndex] == '=')
                    {
                        right = this.CommandExecuteStringValue(cmdvalue.Substring(commandExecuteCalcStringIndex + 1));
                        return (left != right);
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Evaluates an integer expression through CommandExecuteCalcRef and returns the single
        /// value left on the stack, or 0 for an empty expression.
        /// </summary>
        private int CommandExecuteCalc(string cmdvalue)
        {
            this.commandExecuteCalcStack.Clear();
            this.commandExecuteCalcString = cmdvalue;
            this.commandExecuteCalcStringIndex = 0;
            this.CommandExecuteCalcRef();
            if (this.commandExecuteCalcStack.Count == 0)
            {
                return 0;
            }
            return this.commandExecuteCalcStack.Pop();
        }

        /// <summary>
        /// Parses one parenthesised group, recursing on '('. '*' and '/' apply as soon as the next
        /// operator or the end of the group arrives. '+', '-' and '%' are held and applied left to
        /// right, at the next of them or the end. Example: "2+3*4": 2 is pushed, '+' is held, 3 is pushed, '*' is
        /// pending, 4 is pushed, the end applies '*' giving 12, then '+' giving 14.
        /// </summary>
        private void CommandExecuteCalcRef()
        {
            // Holds at most one additive operator for this group only, so a parenthesised group
            // cannot apply the outer group's pending '+' too early.
            Stack<string> stack = new Stack<string>();
            string operand = string.Empty;
            string operato = string.Empty;
            bool groupClosed = false;
            while (!groupClosed && (this.commandExecuteCalcString.Length > this.commandExecuteCalcStringIndex))
            {
                string item = this.commandExecuteCalcString[this.commandExecuteCalcStringIndex].ToString();
                this.commandExecuteCalcStringIndex++;
                // The inner group's result is pushed onto the shared stack while operand stays
                // empty, so the group value acts as the next operand. For example "(1+2)*3" leaves
                // 3, then multiplies by 3 to give 9.
                if (item == "(")
                {
                    this.CommandExecuteCalcRef();
                }
                else if (item == ")")
                {
                    // A closing parenthesis ends only the current level. An unmatched '(' simply
                    // runs to the end of the string, and a stray ')' at the top level ends the
                    // whole calculation early.
                    groupClosed = true;
                }
                else if ((((item == "+") || (item == "-")) || (item == "%")))
                {
                    if (operand != string.Empty)
                    {
                        this.commandExecuteCalcStack.Push(this.CommandExecuteStringValue(operand));
                    }
                    if (operato != string.Empty)
                    {
                        this.CommandExecuteCalcOperate(operato);
                    }
                    while (0 < stack.Count)
                    {
                        this.CommandExecuteCalcOperate(stack.Pop());
                    }
                    stack.Push(item);
                    operato = string.Empty;
                    operand = string.Empty;
                }
                else if ((item == "*") || (item == "/"))
                {
                    if (operand != string.Empty)
                    {
                        this.commandExecuteCalcStack.Push(this.CommandExecuteStringValue(operand));
                    }
                    if (operato != string.Empty)
                    {
                        this.CommandExecuteCalcOperate(operato);
                    }
                    operato = item;
                    operand = string.Empty;
                }
                else if (!(item == " "))
                {
                    operand = operand + item;
                }
            }
            // Flushes the last operand and the pending operators at the end of the string or
            // group, mirroring what an additive operator does mid-expression.
            if (operand != string.Empty)
            {
                this.commandExecuteCalcStack.Push(this.CommandExecuteStringValue(operand));
            }
            if (operato != string.Empty)
            {
                this.CommandExecuteCalcOperate(operato);
            }
            while (0 < stack.Count)
            {
                this.CommandExecuteCalcOperate(stack.Pop());
            }
        }

        /// <summary>
        /// Pops the right operand first, so "-", "/" and "%" keep their written order: for "9-4",
        /// right is 4, left is 9, giving 5.
        /// </summary>
        private void CommandExecuteCalcOperate(string operato)
        {
            int right = this.commandExecuteCalcStack.Pop();
            int left = this.commandExecuteCalcStack.Pop();
            if (operato == "+")
            {
                this.commandExecuteCalcStack.Push(left + right);
            }
            else if (operato == "-")
            {
                this.commandExecuteCalcStack.Push(left - right);
            }
            else if (operato == "%")
            {
                this.commandExecuteCalcStack.Push(left % right);
            }
            else if (operato == "*")
            {
                this.commandExecuteCalcStack.Push(left * right);
            }
            else if (operato == "/")
            {
                this.commandExecuteCalcStack.Push(left / right);
            }
        }

        /// <summary>
        /// A trimmed integer literal is returned as is; anything else is taken as a variable name,
        /// and an unknown name gives 0 through GetEventCommandVariable.
        /// </summary>
        private int CommandExecuteStringValue(string data)
        {
            int value;
            if (int.TryParse(data.Trim(), out value))
            {
                return value;
            }
            return GetEventCommandVariable(data);
        }

        private Dictionary<string, object> FindEventCommandType(string typeName)
        {
            int foundX;
            int foundY;
            return this.FindEventCommandType(typeName, out foundX, out foundY);
        }

        /// <summary>
        /// Scans rows 0..59 and columns 0..37 in row order and returns the parsed event of the
        /// first cell whose "type" equals typeName, with its coordinates. Nothing found gives null
        /// and (0,0). Each non-empty event must carry a "type" key, or the lookup throws. The
        /// returned dictionary is a fresh parse, so editing it does not touch the cell.
        /// </summary>
        private Dictionary<string, object> FindEventCommandType(string typeName, out int foundX, out int foundY)
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 0x26; j++)
                {
                    if (this.mapArray[j, i].eventCommand != string.Empty)
                    {
                        Dictionary<string, object> dictionary = Json.Deserialize(this.mapArray[j, i].eventCommand) as Dictionary<string, object>;
                        if (dictionary["type"].ToString() == typeName)
                        {
                            foundX = j;
                            foundY = i;
                            return dictionary;
                        }
                    }
                }
            }
            foundX = 0;
            foundY = 0;
            return null;
        }

        /// <summary>
        /// Same scan as FindEventCommandType, but it matches the optional "name" key, so events
        /// without a name are skipped rather than failing.
        /// </summary>
        private Dictionary<string, object> FindEventCommandName(string nameName, out int foundX, out int foundY)
        {
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 0x26; j++)
                {
                    if (this.mapArray[j, i].eventCommand != string.Empty)
                    {
                        Dictionary<string, object> dictionary = Json.Deserialize(this.mapArray[j, i].eventCommand) as Dictionary<string, object>;
                        if (dictionary.ContainsKey("name") && (dictionary["name"].ToString() == nameName))
                        {
                            foundX = j;
                            foundY = i;
                            return dictionary;
                        }
                    }
                }
            }
            foundX = 0;
            foundY = 0;
            return null;
        }

        /// <summary>
        /// Variables live in the first cell among (0..3, 0) whose event has type "variable". The
        /// answer comes from that one cell only; true means the key exists there, whatever its
        /// value.
        /// </summary>
        public static bool IsEventCommandVariable(string name)
        {
            MapManager manager = instance;
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (dictionary.ContainsKey(name))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first variable cell's value for the trimmed name, parsed as an int. MiniJSON
        /// reads numbers back as long, and ToString followed by int.Parse accepts that. A value
        /// stored with SetValue's '#' text form that is not numeric makes int.Parse throw. A
        /// missing name gives 0.
        /// </summary>
        public static int GetEventCommandVariable(string name)
        {
            MapManager manager = instance;
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if ((dictionary["type"].ToString() == "variable") && dictionary.ContainsKey(name.Trim()))
                    {
                        return int.Parse(dictionary[name.Trim()].ToString());
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Updates the name in the first variable cell found, re-serializing the whole dictionary.
        /// With no variable cell, it creates one in the first empty cell among (0..3, 0). For
        /// example, on an empty map Set("count", 3) writes {"type":"variable","count":3} into
        /// (0,0). When all four cells hold other events, the value is dropped.
        /// </summary>
        public static void SetEventCommandVariable(string name, object value)
        {
            MapManager manager = instance;
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (dictionary.ContainsKey(name.Trim()))
                        {
                            dictionary[name.Trim()] = value;
                        }
                        else
                        {
                            dictionary.Add(name.Trim(), value);
                        }
                        manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                        return;
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand == string.Empty)
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add("type", "variable");
                    dictionary.Add(name.Trim(), value);
                    manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the value stored under name + "_col" as hex RRGGBB (alpha 255) or RRGGBBAA. For
        /// example "FF8000" becomes Color32(255,128,0,255), converted to a Color with channels in
        /// 0..1. A pair that fails to parse becomes 0 for that channel. A missing key or any other
        /// length returns new Color(), which is all zero, including alpha.
        /// </summary>
        public static Color GetEventCommandVariableColor(string name)
        {
            MapManager manager = instance;
            string key = name.Trim() + "_col";
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (!dictionary.ContainsKey(key))
                        {
                            return new Color();
                        }
                        string hex = dictionary[key].ToString();
                        if (hex.Length == 6)
                        {
                            string redHex = hex.Substring(0, 2);
                            string greenHex = hex.Substring(2, 2);
                            string blueHex = hex.Substring(4, 2);
                            byte red = 0;
                            byte green = 0;
                            byte blue = 0;
                            byte alpha = 0xff;
                            byte.TryParse(redHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out red);
                            byte.TryParse(greenHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out green);
                            byte.TryParse(blueHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out blue);
                            return new Color32(red, green, blue, alpha);
                        }
                        if (hex.Length == 8)
                        {
                            string redHex = hex.Substring(0, 2);
                            string greenHex = hex.Substring(2, 2);
                            string blueHex = hex.Substring(4, 2);
                            string alphaHex = hex.Substring(6, 2);
                            byte red = 0;
                            byte green = 0;
                            byte blue = 0;
                            byte alpha = 0xff;
                            byte.TryParse(redHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out red);
                            byte.TryParse(greenHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out green);
                            byte.TryParse(blueHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out blue);
                            byte.TryParse(alphaHex, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out alpha);
                            return new Color32(red, green, blue, alpha);
                        }
                    }
                }
            }
            return new Color();
        }

        /// <summary>
        /// Stores the string under name + "_col" without validating it, using the same
        /// first-variable-cell and create-if-missing rules as SetEventCommandVariable.
        /// </summary>
        public static void SetEventCommandVariableColor(string name, string rgba)
        {
            MapManager manager = instance;
            string key = name.Trim() + "_col";
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (dictionary.ContainsKey(key))
                        {
                            dictionary[key] = rgba;
                        }
                        else
                        {
                            dictionary.Add(key, rgba);
                        }
                        manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                        return;
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand == string.Empty)
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add("type", "variable");
                    dictionary.Add(key, rgba);
                    manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads "x:y" stored under name + "_vec2", for example "1.5:-2" becomes (1.5, -2). A
        /// missing key returns the zero vector. A value without ':' makes the second index throw,
        /// and a part that fails to parse becomes 0.
        /// </summary>
        public static Vector2 GetEventCommandVariableVector2(string name)
        {
            MapManager manager = instance;
            string key = name.Trim() + "_vec2";
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (!dictionary.ContainsKey(key))
                        {
                            break;
                        }
                        string[] strArray = dictionary[key].ToString().Split(new char[] { ':' });
                        float x = 0f;
                        float.TryParse(strArray[0], out x);
                        float y = 0f;
                        float.TryParse(strArray[1], out y);
                        return new Vector2(x, y);
                    }
                }
            }
            return new Vector2(0f, 0f);
        }

        /// <summary>
        /// string.Format and the float.TryParse in the getter both use the current culture, so a
        /// value written and read under the same culture round-trips even where the decimal
        /// separator is a comma.
        /// </summary>
        public static void SetEventCommandVariableVector2(string name, float fx, float fy)
        {
            MapManager manager = instance;
            string key = name.Trim() + "_vec2";
            string value = string.Format("{0}:{1}", fx, fy);
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand != string.Empty)
                {
                    Dictionary<string, object> dictionary = Json.Deserialize(manager.mapArray[i, 0].eventCommand) as Dictionary<string, object>;
                    if (dictionary["type"].ToString() == "variable")
                    {
                        if (dictionary.ContainsKey(key))
                        {
                            dictionary[key] = value;
                        }
                        else
                        {
                            dictionary.Add(key, value);
                        }
                        manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                        return;
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (manager.mapArray[i, 0].eventCommand == string.Empty)
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    dictionary.Add("type", "variable");
                    dictionary.Add(key, value);
                    manager.mapArray[i, 0].eventCommand = Json.Serialize(dictionary);
                    return;
                }
            }
        }

        /// <summary>
        /// Points outside the map array count as having no goal instead of throwing.
        /// </summary>
        public bool IsGoalCommand(POINT point)
        {
            if (!point.InMapArray())
            {
                return false;
            }
            return (this.mapArray[point.x, point.y].goalCommand != string.Empty);
        }

        /// <summary>
        /// Runs the goal stored under the player. "item" sets the next stage to 0 and moves on to
        /// the enemy phase. "goal", "stairs" and "magicgate" read stageId and wait for the event.
        /// "pitfall" plays a sound first and never sends the underfoot flag. Stairs and magic gates
        /// with a negative stageId do nothing. Returns true only when a stage change was queued; an
        /// empty cell, a negative id or an unknown type returns false.
        /// </summary>
        public bool ExecuteGoalCommandForPlayerPosition(bool underfootFLag = false)
        {
            PlayerManager manager = PlayerManager.Instance;
            RogueEngine engine = RogueEngine.Instance;
            string goalCommand = this.mapArray[manager.playerClass.position.x, manager.playerClass.position.y].goalCommand;
            if (goalCommand != string.Empty)
            {
                Dictionary<string, object> dictionary = Json.Deserialize(goalCommand) as Dictionary<string, object>;
                string goalType = (string)dictionary["type"];
                if ((goalType != "stairs") && (goalType != "magicgate"))
                {
                    if (goalType == "item")
                    {
                        manager.StopDashMode();
                        this.SetNextStageId(0);
                        RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A01");
                        data.FromDirection(manager.playerClass.position, manager.playerClass.direction);
                        // underfootFLag adds {"underfoot":true} to the notification's data so its
                        // handler can tell which case produced it.
                        if (underfootFLag)
                        {
                            data.dataYml = "{\"underfoot\":true}";
                        }
                        RogueLib.COMMAND.Helper.Add(data);
                        engine.phase = PHASE.ENEMY_MOVE;
                        return true;
                    }
                    if (goalType == "goal")
                    {
                        manager.StopDashMode();
                        // MiniJSON returns integers as a boxed long, and a boxed long must be
                        // unboxed as long before narrowing; a direct (int) cast would throw
                        // InvalidCastException.
                        int stageId = (int)((long)dictionary["stageId"]);
                        this.SetNextStageId(stageId);
                        RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A01");
                        data.FromDirection(manager.playerClass.position, manager.playerClass.direction);
                        if (underfootFLag)
                        {
                            data.dataYml = "{\"underfoot\":true}";
                        }
                        RogueLib.COMMAND.Helper.Add(data);
                        manager.isEventWaltFlag = true;
                        engine.phase = PHASE.EVENT_WAIT;
                        return true;
                    }
                    if (goalType == "pitfall")
                    {
                        manager.StopDashMode();
                        int stageId = (int)((long)dictionary["stageId"]);
                        this.SetNextStageId(stageId);
                        RogueLib.COMMAND.Helper.AddSE("trapPitfall");
                        RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A02");
                        data.FromDirection(manager.playerClass.position, manager.playerClass.direction);
                        RogueLib.COMMAND.Helper.Add(data);
                        manager.isEventWaltFlag = true;
                        engine.phase = PHASE.EVENT_WAIT;
                        return true;
                    }
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("unknown goalCommand : " + goalCommand);
                    }
                }
                else
                {
                    int stageId;
                    if (goalType == "stairs")
                    {
                        stageId = (int)((long)dictionary["stageId"]);
                        if (stageId >= 0)
                        {
                            manager.StopDashMode();
                            this.SetNextStageId(stageId);
                            RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A01");
                            data.FromDirection(manager.playerClass.position, manager.playerClass.direction);
                            if (underfootFLag)
                            {
                                data.dataYml = "{\"underfoot\":true}";
                            }
                            RogueLib.COMMAND.Helper.Add(data);
                            manager.isEventWaltFlag = true;
                            engine.phase = PHASE.EVENT_WAIT;
                            return true;
                        }
                    }
                    else
                    {
                        stageId = (int)((long)dictionary["stageId"]);
                        if (stageId >= 0)
                        {
                            manager.StopDashMode();
                            this.SetNextStageId(stageId);
                            RogueLib.COMMAND.DATA data = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.NOTIFICATION, "A13");
                            data.FromDirection(manager.playerClass.position, manager.playerClass.direction);
                            if (underfootFLag)
                            {
                                data.dataYml = "{\"underfoot\":true}";
                            }
                            RogueLib.COMMAND.Helper.Add(data);
                            manager.isEventWaltFlag = true;
                            engine.phase = PHASE.EVENT_WAIT;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Entry point for the tile the player is on. isPlayerMoved is passed on so that
        /// direct-teleport actions fire only when the player actually stepped onto the cell.
        /// </summary>
        public void ExecuteEventCommandForPlayerPosition(bool isPlayerMoved)
        {
            PlayerManager instance = PlayerManager.Instance;
            string commandJson = this.mapArray[instance.playerClass.position.x, instance.playerClass.position.y].eventCommand;
            if (commandJson != string.Empty)
            {
                bool executeMonsterHouseEvent;
                this.executeEventCommand(instance.playerClass.position.x, instance.playerClass.position.y, commandJson, isPlayerMoved, out executeMonsterHouseEvent);
            }
        }

        /// <summary>
        /// Runs the cell's own event with isPlayerMoved true; used by room hooks, where no step
        /// onto the cell took place.
        /// </summary>
        private void executeEventCommand(int targetX, int targetY, out bool executeMonsterHouseEvent)
        {
            string commandJson = this.mapArray[targetX, targetY].eventCommand;
            this.executeEventCommand(targetX, targetY, commandJson, true, out executeMonsterHouseEvent);
        }

        /// <summary>
        /// Dispatches one event JSON. Only types "message" and "action" act, and every other type
        /// is ignored. Each option may run now or, if a matching "&lt;key&gt;Delay" exists, be
        /// queued with that many seconds of delay. Delay values must be JSON strings because they
        /// are cast with (string) before float.Parse. An optional "isVariable" condition picks
        /// between the normal options and the "False_" alternatives.
        /// </summary>
        private void executeEventCommand(int targetX, int targetY, string commandJson, bool isPlayerMoved, out bool executeMonsterHouseEvent)
        {
            executeMonsterHouseEvent = false;
            if (commandJson != string.Empty)
            {
                Dictionary<string, object> dictionary = Json.Deserialize(commandJson) as Dictionary<string, object>;
                string eventType = (string)dictionary["type"];
                if (eventType == "message")
                {
                    bool conditionMet = true;
                    if (dictionary.ContainsKey("isVariable"))
                    {
                        conditionMet = this.CommandExecuteBoolean(dictionary["isVariable"].ToString());
                    }
                    if (conditionMet)
                    {
                        if (dictionary.ContainsKey("id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("idDelay"))
                            {
                                this.AddDelayEvent("EventCommandMessage", float.Parse((string)dictionary["idDelay"]), (string)dictionary["id"]);
                            }
                            else
                            {
                                this.EventCommandMessage((string)dictionary["id"]);
                            }
                        }
                        if (dictionary.ContainsKey("message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("messageDelay"))
                            {
                                this.AddDelayEvent("EventCommandTextMessage", float.Parse((string)dictionary["messageDelay"]), (string)dictionary["message"]);
                            }
                            else
                            {
                                this.EventCommandTextMessage((string)dictionary["message"]);
                            }
                        }
                        if (dictionary.ContainsKey("fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("fairyDelay"))
                            {
                                this.AddDelayEvent("EventCommandFairy", float.Parse((string)dictionary["fairyDelay"]), (string)dictionary["fairy"]);
                            }
                            else
                            {
                                this.EventCommandFairy((string)dictionary["fairy"]);
                            }
                        }
                        if (dictionary.ContainsKey("movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("movieDelay"))
                            {
                                this.AddDelayEvent("EventCommandMovie", float.Parse((string)dictionary["movieDelay"]), (string)dictionary["movie"]);
                            }
                            else
                            {
                                this.EventCommandMovie((string)dictionary["movie"]);
                            }
                        }
                        if (dictionary.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (dictionary.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                this.AddDelayEvent("EventCommandMapChipAnimationSpeed", float.Parse((string)dictionary["mapChipAnimationSpeedDelay"]), (string)dictionary["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                this.EventCommandMapChipAnimationSpeed((string)dictionary["mapChipAnimationSpeed"]);
                            }
                        }
                        // Clears every cell in x 2..40 and y 4..64 whose event text exactly equals
                        // this one, so identical message cells placed across a region fire only
                        // once. A message is cleared even without a oneshot key, and a failed
                        // condition leaves it in place.
                        for (int i = 4; i <= 0x40; i++)
                        {
                            for (int j = 2; j <= 40; j++)
                            {
                                if (this.mapArray[j, i].eventCommand == commandJson)
                                {
                                    this.mapArray[j, i].eventCommand = string.Empty;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (dictionary.ContainsKey("False_id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_idDelay"))
                            {
                                this.AddDelayEvent("EventCommandMessage", float.Parse((string)dictionary["False_idDelay"]), (string)dictionary["False_id"]);
                            }
                            else
                            {
                                this.EventCommandMessage((string)dictionary["False_id"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_messageDelay"))
                            {
                                this.AddDelayEvent("EventCommandTextMessage", float.Parse((string)dictionary["False_messageDelay"]), (string)dictionary["False_message"]);
                            }
                            else
                            {
                                this.EventCommandTextMessage((string)dictionary["False_message"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_fairyDelay"))
                            {
                                this.AddDelayEvent("EventCommandFairy", float.Parse((string)dictionary["False_fairyDelay"]), (string)dictionary["False_fairy"]);
                            }
                            else
                            {
                                this.EventCommandFairy((string)dictionary["False_fairy"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_movieDelay"))
                            {
                                this.AddDelayEvent("EventCommandMovie", float.Parse((string)dictionary["False_movieDelay"]), (string)dictionary["False_movie"]);
                            }
                            else
                            {
                                this.EventCommandMovie((string)dictionary["False_movie"]);
                            }
                        }
                        // The animation speed option runs whether or not the condition held.
                        if (dictionary.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (dictionary.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                this.AddDelayEvent("EventCommandMapChipAnimationSpeed", float.Parse((string)dictionary["mapChipAnimationSpeedDelay"]), (string)dictionary["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                this.EventCommandMapChipAnimationSpeed((string)dictionary["mapChipAnimationSpeed"]);
                            }
                        }
                    }
                }
                else if (eventType == "action")
                {
                    bool conditionMet = true;
                    if (dictionary.ContainsKey("isVariable"))
                    {
                        conditionMet = this.CommandExecuteBoolean(dictionary["isVariable"].ToString());
                    }
                    if (conditionMet)
                    {
                        // Only the string "true", in any letter case, stops dashing; the cell
                        // still fires either way.
                        if (dictionary.ContainsKey("stop"))
                        {
                            string stop = (string)dictionary["stop"];
                            if (stop.ToLower() == "true")
                            {
                                PlayerManager.Instance.StopDashMode();
                            }
                        }
                        // Actions are one-shot unless oneshot is "false"; the cell is cleared only
                        // after all options below have run, so options that erase or copy events
                        // still see it present while they run.
                        bool clearEvent = true;
                        if (dictionary.ContainsKey("oneshot"))
                        {
                            string oneshot = (string)dictionary["oneshot"];
                            if (oneshot.ToLower() == "false")
                            {
                                clearEvent = false;
                            }
                        }
                        if (dictionary.ContainsKey("lua"))
                        {
                            if (dictionary.ContainsKey("luaDelay"))
                            {
                                this.AddDelayEvent("EventCommandLuaCommand", float.Parse((string)dictionary["luaDelay"]), (string)dictionary["lua"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandLuaCommand(new object[] { (string)dictionary["lua"], new POINT(targetX, targetY) });
                            }
                        }
                        // Direct teleport runs only when the player stepped onto the cell. A room
                        // hook or an "execute" sends isPlayerMoved true, though, so it fires in
                        // those cases as well.
                        if (isPlayerMoved && dictionary.ContainsKey("directteleport"))
                        {
                            if (dictionary.ContainsKey("directteleportDelay"))
                            {
                                this.AddDelayEvent("EventCommandDirectTeleport", float.Parse((string)dictionary["directteleportDelay"]), (string)dictionary["directteleport"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandDirectTeleport(new object[] { (string)dictionary["directteleport"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("teleport"))
                        {
                            if (dictionary.ContainsKey("teleportDelay"))
                            {
                                this.AddDelayEvent("EventCommandTeleport", float.Parse((string)dictionary["teleportDelay"]), (string)dictionary["teleport"]);
                            }
                            else
                            {
                                this.EventCommandTeleport((string)dictionary["teleport"]);
                            }
                        }
                        if (dictionary.ContainsKey("animation"))
                        {
                            if (dictionary.ContainsKey("animationDelay"))
                            {
                                this.AddDelayEvent("EventCommandAnimation", float.Parse((string)dictionary["animationDelay"]), (string)dictionary["animation"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandAnimation(new object[] { (string)dictionary["animation"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("changebase"))
                        {
                            if (dictionary.ContainsKey("changebaseDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBase", float.Parse((string)dictionary["changebaseDelay"]), (string)dictionary["changebase"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandChangeBase(new object[] { (string)dictionary["changebase"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("changeback"))
                        {
                            if (dictionary.ContainsKey("changebackDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBack", float.Parse((string)dictionary["changebackDelay"]), (string)dictionary["changeback"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandChangeBack(new object[] { (string)dictionary["changeback"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("changebackfront"))
                        {
                            if (dictionary.ContainsKey("changebackfrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBackFront", float.Parse((string)dictionary["changebackfrontDelay"]), (string)dictionary["changebackfront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandChangeBackFront(new object[] { (string)dictionary["changebackfront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("changefront"))
                        {
                            if (dictionary.ContainsKey("changefrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeFront", float.Parse((string)dictionary["changefrontDelay"]), (string)dictionary["changefront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandChangeFront(new object[] { (string)dictionary["changefront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("erasebase"))
                        {
                            if (dictionary.ContainsKey("erasebaseDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBase", float.Parse((string)dictionary["erasebaseDelay"]), (string)dictionary["erasebase"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEraseBase(new object[] { (string)dictionary["erasebase"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("eraseback"))
                        {
                            if (dictionary.ContainsKey("erasebackDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBack", float.Parse((string)dictionary["erasebackDelay"]), (string)dictionary["eraseback"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEraseBack(new object[] { (string)dictionary["eraseback"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("erasebackfront"))
                        {
                            if (dictionary.ContainsKey("erasebackfrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBackFront", float.Parse((string)dictionary["erasebackfrontDelay"]), (string)dictionary["erasebackfront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEraseBackFront(new object[] { (string)dictionary["erasebackfront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("erasefront"))
                        {
                            if (dictionary.ContainsKey("erasefrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseFront", float.Parse((string)dictionary["erasefrontDelay"]), (string)dictionary["erasefront"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEraseFront(new object[] { (string)dictionary["erasefront"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("eraseevent"))
                        {
                            if (dictionary.ContainsKey("eraseeventDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseEvent", float.Parse((string)dictionary["eraseeventDelay"]), (string)dictionary["eraseevent"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEraseEvent(new object[] { (string)dictionary["eraseevent"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("floortype"))
                        {
                            if (dictionary.ContainsKey("floortypeDelay"))
                            {
                                this.AddDelayEvent("EventCommandFloorTypeEvent", float.Parse((string)dictionary["floortypeDelay"]), (string)dictionary["floortype"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandFloorTypeEvent(new object[] { (string)dictionary["floortype"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("bgm"))
                        {
                            if (dictionary.ContainsKey("bgmDelay"))
                            {
                                this.AddDelayEvent("EventCommandBgm", float.Parse((string)dictionary["bgmDelay"]), (string)dictionary["bgm"]);
                            }
                            else
                            {
                                this.EventCommandBgm((string)dictionary["bgm"]);
                            }
                        }
                        if (dictionary.ContainsKey("sound"))
                        {
                            if (dictionary.ContainsKey("soundDelay"))
                            {
                                this.AddDelayEvent("EventCommandSound", float.Parse((string)dictionary["soundDelay"]), (string)dictionary["sound"]);
                            }
                            else
                            {
                                this.EventCommandSound((string)dictionary["sound"]);
                            }
                        }
                        if (dictionary.ContainsKey("id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("idDelay"))
                            {
                                this.AddDelayEvent("EventCommandMessage", float.Parse((string)dictionary["idDelay"]), (string)dictionary["id"]);
                            }
                            else
                            {
                                this.EventCommandMessage((string)dictionary["id"]);
                            }
                        }
                        if (dictionary.ContainsKey("message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("messageDelay"))
                            {
                                this.AddDelayEvent("EventCommandTextMessage", float.Parse((string)dictionary["messageDelay"]), (string)dictionary["message"]);
                            }
                            else
                            {
                                this.EventCommandTextMessage((string)dictionary["message"]);
                            }
                        }
                        if (dictionary.ContainsKey("fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("fairyDelay"))
                            {
                                this.AddDelayEvent("EventCommandFairy", float.Parse((string)dictionary["fairyDelay"]), (string)dictionary["fairy"]);
                            }
                            else
                            {
                                this.EventCommandFairy((string)dictionary["fairy"]);
                            }
                        }
                        if (dictionary.ContainsKey("movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("movieDelay"))
                            {
                                this.AddDelayEvent("EventCommandMovie", float.Parse((string)dictionary["movieDelay"]), (string)dictionary["movie"]);
                            }
                            else
                            {
                                this.EventCommandMovie((string)dictionary["movie"]);
                            }
                        }
                        if (dictionary.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (dictionary.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                this.AddDelayEvent("EventCommandMapChipAnimationSpeed", float.Parse((string)dictionary["mapChipAnimationSpeedDelay"]), (string)dictionary["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                this.EventCommandMapChipAnimationSpeed((string)dictionary["mapChipAnimationSpeed"]);
                            }
                        }
                        if (dictionary.ContainsKey("driverParam"))
                        {
                            if (dictionary.ContainsKey("driverParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandDriverParam", float.Parse((string)dictionary["driverParamDelay"]), (string)dictionary["driverParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandDriverParam(new object[] { (string)dictionary["driverParam"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("enchantParam"))
                        {
                            if (dictionary.ContainsKey("enchantParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandEnchantParam", float.Parse((string)dictionary["enchantParamDelay"]), (string)dictionary["enchantParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEnchantParam(new object[] { (string)dictionary["enchantParam"], new POINT(targetX, targetY) });
                            }
                        }
                        // "roomtype" with value "boss" is reported to the caller through the out
                        // flag, and nothing else happens here; any other value is ignored.
                        if (dictionary.ContainsKey("roomtype"))
                        {
                            string roomType = (string)dictionary["roomtype"];
                            if (roomType == "boss")
                            {
                                executeMonsterHouseEvent = true;
                            }
                        }
                        // copy, setvalue, mapBGrefresh, stateSave, execute and clear have no
                        // delayed form and run in this fixed order after the other options.
                        if (dictionary.ContainsKey("copy"))
                        {
                            this.EventCommandCopy(new object[] { (string)dictionary["copy"], new POINT(targetX, targetY) });
                        }
                        if (dictionary.ContainsKey("setvalue"))
                        {
                            this.EventCommandSetValue((string)dictionary["setvalue"]);
                        }
                        if (dictionary.ContainsKey("mapBGrefresh"))
                        {
                            this.EventCommandMapBGRefresh((string)dictionary["mapBGrefresh"]);
                        }
                        if (dictionary.ContainsKey("stateSave"))
                        {
                            this.EventCommandStateSave();
                        }
                        // The executed template runs to completion, including its own clearing,
                        // before this cell's remaining options and its own clearing go ahead.
                        if (dictionary.ContainsKey("execute"))
                        {
                            this.EventCommandExecute((string)dictionary["execute"]);
                        }
                        if (dictionary.ContainsKey("clear"))
                        {
                            this.EventCommandClear(new object[] { (string)dictionary["clear"], new POINT(targetX, targetY) });
                        }
                        if (clearEvent)
                        {
                            this.mapArray[targetX, targetY].eventCommand = string.Empty;
                        }
                    }
                    else
                    {
                        // driverParam and enchantParam below run in both branches, using the same
                        // keys, so they do not depend on the condition.
                        if (dictionary.ContainsKey("False_id"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_idDelay"))
                            {
                                this.AddDelayEvent("EventCommandMessage", float.Parse((string)dictionary["False_idDelay"]), (string)dictionary["False_id"]);
                            }
                            else
                            {
                                this.EventCommandMessage((string)dictionary["False_id"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_message"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_messageDelay"))
                            {
                                this.AddDelayEvent("EventCommandTextMessage", float.Parse((string)dictionary["False_messageDelay"]), (string)dictionary["False_message"]);
                            }
                            else
                            {
                                this.EventCommandTextMessage((string)dictionary["False_message"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_fairy"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_fairyDelay"))
                            {
                                this.AddDelayEvent("EventCommandFairy", float.Parse((string)dictionary["False_fairyDelay"]), (string)dictionary["False_fairy"]);
                            }
                            else
                            {
                                this.EventCommandFairy((string)dictionary["False_fairy"]);
                            }
                        }
                        if (dictionary.ContainsKey("False_movie"))
                        {
                            PlayerManager.Instance.StopDashMode();
                            if (dictionary.ContainsKey("False_movieDelay"))
                            {
                                this.AddDelayEvent("EventCommandMovie", float.Parse((string)dictionary["False_movieDelay"]), (string)dictionary["False_movie"]);
                            }
                            else
                            {
                                this.EventCommandMovie((string)dictionary["False_movie"]);
                            }
                        }
                        if (dictionary.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (dictionary.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                this.AddDelayEvent("EventCommandMapChipAnimationSpeed", float.Parse((string)dictionary["mapChipAnimationSpeedDelay"]), (string)dictionary["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                this.EventCommandMapChipAnimationSpeed((string)dictionary["mapChipAnimationSpeed"]);
                            }
                        }
                        if (dictionary.ContainsKey("driverParam"))
                        {
                            if (dictionary.ContainsKey("driverParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandDriverParam", float.Parse((string)dictionary["driverParamDelay"]), (string)dictionary["driverParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandDriverParam(new object[] { (string)dictionary["driverParam"], new POINT(targetX, targetY) });
                            }
                        }
                        if (dictionary.ContainsKey("enchantParam"))
                        {
                            if (dictionary.ContainsKey("enchantParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandEnchantParam", float.Parse((string)dictionary["enchantParamDelay"]), (string)dictionary["enchantParam"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandEnchantParam(new object[] { (string)dictionary["enchantParam"], new POINT(targetX, targetY) });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called after an enemy dies. Each active trigger is checked. ENEMY_DEAD fires when its
        /// target ids include the dead enemy's excel id, or include 0 and the enemy's driverParam
        /// has an entry starting "BOSS". CLEARANCE_ROOM fires when no living enemy remains in the
        /// room under the trigger's point. A fired trigger runs its command with offsets resolved
        /// from the trigger point, except lua, which receives the dead enemy's cell. isActiveBit is
        /// not cleared here, so an active trigger is tested again on every later death.
        /// </summary>
        public void ExecuteEventCommandForEnemyDead(int targetX, int targetY, int targetExcelId)
        {
            EnemyManager instance = EnemyManager.Instance;
            bool goalCreated = false;
            for (int i = 0; i < this.triggerEventList.Count; i++)
            {
                if (this.triggerEventList[i].isActiveBit != 0)
                {
                    bool triggered = false;
                    if (this.triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.ENEMY_DEAD)
                    {
                        if (this.triggerEventList[i].FindTargetId(targetExcelId))
                        {
                            triggered = true;
                        }
                        else if (this.triggerEventList[i].FindTargetId(0))
                        {
                            ExcelEnemys.Enemy enemyData = ExcelDataManager.Instance.GetEnemyData(targetExcelId);
                            string[] strArray = enemyData.driverParam.Split(new char[] { ',' });
                            for (int j = 0; j < strArray.Length; j++)
                            {
                                if (strArray[j].StartsWith("BOSS"))
                                {
                                    triggered = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (this.triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.CLEARANCE_ROOM)
                    {
                        int key = this.mapArray[this.triggerEventList[i].point.x, this.triggerEventList[i].point.y].roomNo;
                        if (key != 0)
                        {
                            // Counts only enemies standing on the room's position cells that are
                            // not dead, so a room whose last enemy just died yields 0 and fires.
                            int livingEnemyCount = 0;
                            foreach (POINT point in this.roomDict[key].position)
                            {
                                if (this.mapArray[point.x, point.y].enemyNo != 0)
                                {
                                    EnemyClass enemy = instance.enemyClasses[this.mapArray[point.x, point.y].enemyNo];
                                    if (enemy.IsDead)
                                    {
                                        continue;
                                    }
                                    livingEnemyCount++;
                                }
                            }
                            if (livingEnemyCount == 0)
                            {
                                triggered = true;
                            }
                        }
                    }
                    if (triggered)
                    {
                        int x = this.triggerEventList[i].point.x;
                        int y = this.triggerEventList[i].point.y;
                        Dictionary<string, object> dictionary = Json.Deserialize(this.triggerEventList[i].command) as Dictionary<string, object>;
                        if (dictionary.ContainsKey("lua"))
                        {
                            if (dictionary.ContainsKey("luaDelay"))
                            {
                                this.AddDelayEvent("EventCommandLuaCommand", float.Parse((string)dictionary["luaDelay"]), (string)dictionary["lua"], new POINT(targetX, targetY));
                            }
                            else
                            {
                                this.EventCommandLuaCommand(new object[] { (string)dictionary["lua"], new POINT(targetX, targetY) });
                            }
                        }
                        // A goal is created only when the trigger point is free of goals and the
                        // trigger carries a goal command. The immediate form collects a single S09
                        // notice after the loop, however many goals appeared; the delayed form
                        // goes through EventCommandGoal, which sends its own.
                        if (((dictionary.ContainsKey("createGoal") && (this.mapArray[x, y].goalCommand == string.Empty)) && (this.triggerEventList[i].goalCommand != string.Empty)))
                        {
                            if (dictionary.ContainsKey("createGoalDelay"))
                            {
                                this.AddDelayEvent("EventCommandGoal", float.Parse((string)dictionary["createGoalDelay"]), this.triggerEventList[i].goalCommand, new POINT(x, y));
                            }
                            else
                            {
                                this.mapArray[x, y].goalCommand = this.triggerEventList[i].goalCommand;
                                goalCreated = true;
                            }
                        }
                        if (dictionary.ContainsKey("teleport"))
                        {
                            if (dictionary.ContainsKey("teleportDelay"))
                            {
                                this.AddDelayEvent("EventCommandTeleport", float.Parse((string)dictionary["teleportDelay"]), (string)dictionary["teleport"]);
                            }
                            else
                            {
                                this.EventCommandTeleport((string)dictionary["teleport"]);
                            }
                        }
                        if (dictionary.ContainsKey("animation"))
                        {
                            if (dictionary.ContainsKey("animationDelay"))
                            {
                                this.AddDelayEvent("EventCommandAnimation", float.Parse((string)dictionary["animationDelay"]), (string)dictionary["animation"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandAnimation(new object[] { (string)dictionary["animation"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("changebase"))
                        {
                            if (dictionary.ContainsKey("changebaseDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBase", float.Parse((string)dictionary["changebaseDelay"]), (string)dictionary["changebase"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandChangeBase(new object[] { (string)dictionary["changebase"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("changeback"))
                        {
                            if (dictionary.ContainsKey("changebackDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBack", float.Parse((string)dictionary["changebackDelay"]), (string)dictionary["changeback"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandChangeBack(new object[] { (string)dictionary["changeback"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("changebackfront"))
                        {
                            if (dictionary.ContainsKey("changebackfrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeBackFront", float.Parse((string)dictionary["changebackfrontDelay"]), (string)dictionary["changebackfront"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandChangeBackFront(new object[] { (string)dictionary["changebackfront"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("changefront"))
                        {
                            if (dictionary.ContainsKey("changefrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandChangeFront", float.Parse((string)dictionary["changefrontDelay"]), (string)dictionary["changefront"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandChangeFront(new object[] { (string)dictionary["changefront"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("erasebase"))
                        {
                            if (dictionary.ContainsKey("erasebaseDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBase", float.Parse((string)dictionary["erasebaseDelay"]), (string)dictionary["erasebase"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEraseBase(new object[] { (string)dictionary["erasebase"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("eraseback"))
                        {
                            if (dictionary.ContainsKey("erasebackDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBack", float.Parse((string)dictionary["erasebackDelay"]), (string)dictionary["eraseback"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEraseBack(new object[] { (string)dictionary["eraseback"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("erasebackfront"))
                        {
                            if (dictionary.ContainsKey("erasebackfrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseBackFront", float.Parse((string)dictionary["erasebackfrontDelay"]), (string)dictionary["erasebackfront"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEraseBackFront(new object[] { (string)dictionary["erasebackfront"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("erasefront"))
                        {
                            if (dictionary.ContainsKey("erasefrontDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseFront", float.Parse((string)dictionary["erasefrontDelay"]), (string)dictionary["erasefront"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEraseFront(new object[] { (string)dictionary["erasefront"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("eraseevent"))
                        {
                            if (dictionary.ContainsKey("eraseeventDelay"))
                            {
                                this.AddDelayEvent("EventCommandEraseEvent", float.Parse((string)dictionary["eraseeventDelay"]), (string)dictionary["eraseevent"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEraseEvent(new object[] { (string)dictionary["eraseevent"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("floortype"))
                        {
                            if (dictionary.ContainsKey("floortypeDelay"))
                            {
                                this.AddDelayEvent("EventCommandFloorTypeEvent", float.Parse((string)dictionary["floortypeDelay"]), (string)dictionary["floortype"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandFloorTypeEvent(new object[] { (string)dictionary["floortype"], new POINT(x, y) });
                            }
                        }
                        // roomEnemy has no delayed form and runs only from triggers, never from
                        // cell events.
                        if (dictionary.ContainsKey("roomEnemy"))
                        {
                            this.EventCommandRoomEnemy(new object[] { (string)dictionary["roomEnemy"], new POINT(x, y) });
                        }
                        if (dictionary.ContainsKey("bgm"))
                        {
                            if (dictionary.ContainsKey("bgmDelay"))
                            {
                                this.AddDelayEvent("EventCommandBgm", float.Parse((string)dictionary["bgmDelay"]), (string)dictionary["bgm"]);
                            }
                            else
                            {
                                this.EventCommandBgm((string)dictionary["bgm"]);
                            }
                        }
                        if (dictionary.ContainsKey("sound"))
                        {
                            if (dictionary.ContainsKey("soundDelay"))
                            {
                                this.AddDelayEvent("EventCommandSound", float.Parse((string)dictionary["soundDelay"]), (string)dictionary["sound"]);
                            }
                            else
                            {
                                this.EventCommandSound((string)dictionary["sound"]);
                            }
                        }
                        // Unlike cell events, trigger messages do not stop the player's dash.
                        if (dictionary.ContainsKey("id"))
                        {
                            if (dictionary.ContainsKey("idDelay"))
                            {
                                this.AddDelayEvent("EventCommandMessage", float.Parse((string)dictionary["idDelay"]), (string)dictionary["id"]);
                            }
                            else
                            {
                                this.EventCommandMessage((string)dictionary["id"]);
                            }
                        }
                        if (dictionary.ContainsKey("message"))
                        {
                            if (dictionary.ContainsKey("messageDelay"))
                            {
                                this.AddDelayEvent("EventCommandTextMessage", float.Parse((string)dictionary["messageDelay"]), (string)dictionary["message"]);
                            }
                            else
                            {
                                this.EventCommandTextMessage((string)dictionary["message"]);
                            }
                        }
                        if (dictionary.ContainsKey("fairy"))
                        {
                            if (dictionary.ContainsKey("fairyDelay"))
                            {
                                this.AddDelayEvent("EventCommandFairy", float.Parse((string)dictionary["fairyDelay"]), (string)dictionary["fairy"]);
                            }
                            else
                            {
                                this.EventCommandFairy((string)dictionary["fairy"]);
                            }
                        }
                        if (dictionary.ContainsKey("movie"))
                        {
                            if (dictionary.ContainsKey("movieDelay"))
                            {
                                this.AddDelayEvent("EventCommandMovie", float.Parse((string)dictionary["movieDelay"]), (string)dictionary["movie"]);
                            }
                            else
                            {
                                this.EventCommandMovie((string)dictionary["movie"]);
                            }
                        }
                        if (dictionary.ContainsKey("mapChipAnimationSpeed"))
                        {
                            if (dictionary.ContainsKey("mapChipAnimationSpeedDelay"))
                            {
                                this.AddDelayEvent("EventCommandMapChipAnimationSpeed", float.Parse((string)dictionary["mapChipAnimationSpeedDelay"]), (string)dictionary["mapChipAnimationSpeed"]);
                            }
                            else
                            {
                                this.EventCommandMapChipAnimationSpeed((string)dictionary["mapChipAnimationSpeed"]);
                            }
                        }
                        if (dictionary.ContainsKey("driverParam"))
                        {
                            if (dictionary.ContainsKey("driverParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandDriverParam", float.Parse((string)dictionary["driverParamDelay"]), (string)dictionary["driverParam"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandDriverParam(new object[] { (string)dictionary["driverParam"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("enchantParam"))
                        {
                            if (dictionary.ContainsKey("enchantParamDelay"))
                            {
                                this.AddDelayEvent("EventCommandEnchantParam", float.Parse((string)dictionary["enchantParamDelay"]), (string)dictionary["enchantParam"], new POINT(x, y));
                            }
                            else
                            {
                                this.EventCommandEnchantParam(new object[] { (string)dictionary["enchantParam"], new POINT(x, y) });
                            }
                        }
                        if (dictionary.ContainsKey("setvalue"))
                        {
                            this.EventCommandSetValue((string)dictionary["setvalue"]);
                        }
                        if (dictionary.ContainsKey("mapBGrefresh"))
                        {
                            this.EventCommandMapBGRefresh((string)dictionary["mapBGrefresh"]);
                        }
                        if (dictionary.ContainsKey("stateSave"))
                        {
                            this.EventCommandStateSave();
                        }
                        if (dictionary.ContainsKey("execute"))
                        {
                            this.EventCommandExecute((string)dictionary["execute"]);
                        }
                        if (dictionary.ContainsKey("clear"))
                        {
                            this.EventCommandClear(new object[] { (string)dictionary["clear"], new POINT(x, y) });
                        }
                    }
                }
            }
            if (goalCreated)
            {
                RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.SYSTEM, "S09");
            }
        }

        /// <summary>
        /// Room hooks keep the room number as their command text, so room 3 matches the command
        /// "3". Checks only and changes nothing, unlike ExecuteEventCommandForRoom. Room 0, meaning
        /// no room, never matches.
        /// </summary>
        public bool CheckTriggerEventForRoom(int roomNo)
        {
            if (roomNo == 0)
            {
                return false;
            }
            for (int i = 0; i < this.triggerEventList.Count; i++)
            {
                if (((this.triggerEventList[i].isActiveBit != 0) && (this.triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.EVENT_HOOK_ROOM)) && (this.triggerEventList[i].command == roomNo.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first matching hook is deactivated before its cell is examined. If that cell has no
        /// event, the loop moves on to the next matching hook, so one call can deactivate several
        /// hooks but runs at most one event. Returns true once an event has run;
        /// executeMonsterHouseEvent reports a boss roomtype.
        /// </summary>
        public bool ExecuteEventCommandForRoom(int roomNo, out bool executeMonsterHouseEvent)
        {
            executeMonsterHouseEvent = false;
            if (roomNo == 0)
            {
                return false;
            }
            for (int i = 0; i < this.triggerEventList.Count; i++)
            {
                if (((this.triggerEventList[i].isActiveBit != 0) && (this.triggerEventList[i].triggerType == RogueLib.MAP.TRIGGEREVENT.TYPE.EVENT_HOOK_ROOM)) && (this.triggerEventList[i].command == roomNo.ToString()))
                {
                    this.triggerEventList[i].isActiveBit = 0;
                    string commandJson = this.mapArray[this.triggerEventList[i].point.x, this.triggerEventList[i].point.y].eventCommand;
                    if (commandJson != string.Empty)
                    {
                        this.executeEventCommand(this.triggerEventList[i].point.x, this.triggerEventList[i].point.y, out executeMonsterHouseEvent);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fliers read rangeAttackBit and all others directAttackBit; both are masks of the
        /// neighbours reachable from p, in the bit layout WriteMoveData writes.
        /// </summary>
        public byte GetMapAttackBit(POINT p, WALKFLY walkflyType)
        {
            if (walkflyType == WALKFLY.FLY)
            {
                return this.mapArray[p.x, p.y].rangeAttackBit;
            }
            return this.mapArray[p.x, p.y].directAttackBit;
        }

        /// <summary>
        /// FIX_DIR_DATTACK narrows the terrain mask to the directions its value lists: the two
        /// masks are ANDed, so a direction must be allowed by both terrain and param.
        /// </summary>
        public byte GetMapAttackBit(EnemyClass target)
        {
            if (!target.IsDriverParam("FIX_DIR_DATTACK"))
            {
                return this.GetMapAttackBit(target.position, target.WalkFlyType);
            }
            byte terrainBit = this.GetMapAttackBit(target.position, target.WalkFlyType);
            byte fixedBit = DirectionHelper.Conv10KeyStringToBit(target.GetDriverParam("FIX_DIR_DATTACK")["FIX_DIR_DATTACK"]);
            return (byte)(terrainBit & fixedBit);
        }

        public byte GetMapAttackBit(PlayerClass target, WALKFLY walkflyType)
        {
            return this.GetMapAttackBit(target.position, walkflyType);
        }

        /// <summary>
        /// Fliers read flyMoveBit and all others walkMoveBit. Only the walk mask honours
        /// isSlantProtection, since WriteMoveDataEx clears diagonals in walkMoveBit alone.
        /// </summary>
        public byte GetMapMoveBit(POINT p, WALKFLY walkflyType)
        {
            if (walkflyType == WALKFLY.FLY)
            {
                return this.mapArray[p.x, p.y].flyMoveBit;
            }
            return this.mapArray[p.x, p.y].walkMoveBit;
        }

        /// <summary>
        /// FIX_DIR_MOVE narrows movement the same way FIX_DIR_DATTACK narrows attacks, through a
        /// bitwise AND with the terrain mask.
        /// </summary>
        public byte GetMapMoveBit(EnemyClass target)
        {
            if (!target.IsDriverParam("FIX_DIR_MOVE"))
            {
                return this.GetMapMoveBit(target.position, target.WalkFlyType);
            }
            byte terrainBit = this.GetMapMoveBit(target.position, target.WalkFlyType);
            byte fixedBit = DirectionHelper.Conv10KeyStringToBit(target.GetDriverParam("FIX_DIR_MOVE")["FIX_DIR_MOVE"]);
            return (byte)(terrainBit & fixedBit);
        }

        public static MapManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The last instance to wake replaces any earlier one in the static field.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Time.deltaTime is scaled by Time.timeScale, so event delays count scaled seconds and
        /// pause when the time scale is 0.
        /// </summary>
        private void Update()
        {
            this.OnUpdateDelayEvent(Time.deltaTime);
        }

        public StageDataManager.DungeonData DungeonData
        {
            get
            {
                return this.dungeonData;
            }
        }

        public StageDataManager.StageData StageData
        {
            get
            {
                return this.stageData;
            }
        }

        public bool StageLoaded
        {
            get
            {
                return this.isStageLoaded;
            }
        }

        public int LoadedStageId
        {
            get
            {
                return this.loadedStageId;
            }
        }

        public POINT PlayerStartPosition
        {
            get
            {
                return this.startPoint;
            }
        }

        public int NextStageId
        {
            get
            {
                return this.nextStageId;
            }
            set
            {
                this.nextStageId = value;
            }
        }

        public PathFinder GetPathFinder()
        {
            return this.PathFinder;
        }

        /// <summary>
        /// Returns 0 for a dungeon id missing from StageDataManager.
        /// </summary>
        public int GetFirstStageId(int dungeonId)
        {
            StageDataManager instance = StageDataManager.Instance;
            if (!instance.dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return instance.dungeonDataDict[dungeonId].startStageId;
        }

        public int GetNextDungeonId(int dungeonId)
        {
            StageDataManager instance = StageDataManager.Instance;
            if (!instance.dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return instance.dungeonDataDict[dungeonId].nextDungeonId;
        }

        public int GetStageCount(int dungeonId)
        {
            StageDataManager instance = StageDataManager.Instance;
            if (!instance.dungeonDataDict.ContainsKey(dungeonId))
            {
                return 0;
            }
            return instance.dungeonDataDict[dungeonId].maxStage;
        }

        /// <summary>
        /// On success, both stage and dungeon data are replaced; a stage whose dungeonId is absent
        /// from dungeonDataDict makes the second lookup throw after stageData has already changed.
        /// </summary>
        public bool LoadExcelStage(int stageId)
        {
            this.loadedStageId = stageId;
            StageDataManager instance = StageDataManager.Instance;
            if (!instance.stageDataDict.ContainsKey(stageId))
            {
                this.isStageLoaded = false;
                return false;
            }
            this.stageData = instance.stageDataDict[stageId];
            this.dungeonData = instance.dungeonDataDict[this.stageData.dungeonId];
            this.isStageLoaded = true;
            return true;
        }

        /// <summary>
        /// driverName is "GeneratorName[:flag...]". The first part is resolved as a type in
        /// RogueLib.MAP.Generator; when that fails, "MapTypeA" falls back to MapTypeA and any other
        /// name to MapTypeC. The flag DISABLE_TELEPORT turns off teleport readiness in the game
        /// scene. Returns false when no attempt was accepted, and the grid is then left holding the
        /// last rejected layout.
        /// </summary>
        public bool CreateStage()
        {
            StageDataManager instance = StageDataManager.Instance;
            string[] strArray = this.stageData.driverName.Split(new char[] { ':' });
            // Type.GetType with a namespace-qualified name and no assembly searches only the
            // calling assembly and the core library, so generators must be compiled into the same
            // assembly.
            Type type = Type.GetType(string.Format("RogueLib.MAP.Generator.{0}", strArray[0]));
            MapBase generator = null;
            if (type != null)
            {
                generator = (MapBase)Activator.CreateInstance(type);
            }
            else if (strArray[0] == "MapTypeA")
            {
                generator = new MapTypeA();
            }
            else
            {
                generator = new MapTypeC();
            }
            if (Application.loadedLevelName == "03_Game")
            {
                RogueEngine.Instance.Stage.isTeleportReadyFlag = true;
                if (Array.IndexOf<string>(strArray, "DISABLE_TELEPORT") != -1)
                {
                    RogueEngine.Instance.Stage.isTeleportReadyFlag = false;
                }
            }
            // Allows up to five attempts. Each one starts from a fully reset grid. A layout whose
            // name contains "MapTypeA" is accepted without checks. Any other needs both tests to
            // pass, except on the last attempt, where CheckTest1 alone is enough. For example, if
            // CheckTest1 fails on all five tries, i reaches 0 and the method returns false.
            int i = 5;
            while (i > 0)
            {
                this.Reset();
                generator.GenerateMap();
                if (strArray[0].Contains("MapTypeA"))
                {
                    break;
                }
                bool test = this.CheckTest1();
                bool test2 = this.CheckTest2();
                if (test && test2)
                {
                    break;
                }
                if (test && !test2 && (i == 1))
                {
                    break;
                }
                i--;
                Configure.Condition("Dev", delegate {
                    Debug.LogWarning("<color=red>retry generate map data</color>");
                });
            }
            if (i == 0)
            {
                return false;
            }
            // Move bits are derived only after CopyTempData, so they reflect the accepted layout;
            // WriteMoveData(0, 0) covers the whole playable area and WriteMoveDataEx then applies
            // the obstacle and slant rules on top.
            generator.CopyTempData();
            this.WriteMoveData(0, 0);
            this.WriteMoveDataEx();
            this.mapAnimationData = new StageDataManager.AnimationData();
            if (instance.animationDataDict.ContainsKey(this.stageData.animationName))
            {
                this.mapAnimationData = instance.animationDataDict[this.stageData.animationName];
            }
            this.mapEventAnimationData = new StageDataManager.AnimationData();
            if (instance.eventAnimationDataDict.ContainsKey(this.stageData.animationName))
            {
                this.mapEventAnimationData = instance.eventAnimationDataDict[this.stageData.animationName];
            }
            this.mapchipNoData = instance.mapchipNoDataDict[this.stageData.mapchipName];
            // Order matters here: plus-turn bits and goals exist before the player and enemies are
            // placed, and events are generated last because they receive the Goals object.
            // nextStageId comes from goals.NextStage(1).
            if (Application.loadedLevelName == "03_Game")
            {
                this.setAislePlusTurnBit();
                Goals goals = new Goals();
                goals.generate();
                this.nextStageId = goals.NextStage(1);
                PlayerManager.Instance.Generate();
                EnemyManager.Instance.Generate();
                Items items = new Items();
                items.generate();
                Traps traps = new Traps();
                traps.generate();
                Events events = new Events();
                events.generate(goals);
            }
            else
            {
                PVPEngine.enemyManager.GenerateFixedEnemy();
            }
            instance.ResetTmxBuffer();
            return true;
        }

        /// <summary>
        /// Rejects a layout that has floorBit 1 in rows 0..3 (columns 0..37) or in columns 0..1 or
        /// 40 onward of rows 4..64, which keeps the one-cell neighbour reads of the move-bit pass
        /// inside a floor-free border. It also rejects a layout with no start point.
        /// </summary>
        private bool CheckTest1()
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 0x26; j++)
                {
                    if (this.mapArray[j, i].floorBit == 1)
                    {
                        return false;
                    }
                }
            }
            for (int i = 4; i <= 0x40; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (this.mapArray[j, i].floorBit == 1)
                    {
                        return false;
                    }
                }
                for (int j = 40; j < MAP_WIDTH; j++)
                {
                    if (this.mapArray[j, i].floorBit == 1)
                    {
                        return false;
                    }
                }
            }
            for (int i = 0x40; i < 60; i++)
            {
                for (int j = 0; j < 0x26; j++)
                {
                    if (this.mapArray[j, i].floorBit == 1)
                    {
                        return false;
                    }
                }
            }
            if (this.startPointList.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects the layout as soon as the generator used any of the listed chip indexes; each
        /// hit is logged under the "Dev" condition.
        /// </summary>
        private bool CheckTest2()
        {
            int[] numArray = new int[] { 8, 9, 10, 11, 14, 15, 0x10, 0x11, 30, 0x1f, 0x20, 0x21 };
            foreach (int num in numArray)
            {
                if (this.usedMapchipIndex.Contains(num))
                {
                    int no = num;
                    Configure.Condition("Dev", delegate {
                        Debug.LogWarning("<color=red>Find NG mapchip NO:" + no + "</color>");
                    });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears every cell of the full array, not only the playable area, and replaces all
        /// per-stage collections. stageData, dungeonData, nextStageId and maxRoomNo are kept, so
        /// Reset can run between generation attempts for the same stage.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < MAP_HEIGHT; i++)
            {
                for (int j = 0; j < MAP_WIDTH; j++)
                {
                    this.mapArray[j, i].Reset();
                }
            }
            this.startForcedPoint.Clear();
            this.startPointList = new List<POINT>();
            this.teleportPointList = new List<POINT>();
            this.goalPointList = new List<POINTINT>();
            this.spawnGoalRoom = new List<int>();
            this.enemyPointDictList = new Dictionary<int, List<POINTINT>>();
            this.trapPointDictList = new Dictionary<int, List<POINTINT>>();
            this.itemPointDictList = new Dictionary<int, List<POINTINT>>();
            this.eventPointDictList = new Dictionary<int, List<POINTSTRING>>();
            this.triggerEventList = new List<TriggerEvent>();
            this.roomLotsCountDict = new Dictionary<int, LotsCount>();
            this.ClearDelayEvent();
            this.roomDict.Clear();
            this.itemDict.Clear();
            this.floorAvailableItems.Clear();
            this.exObjectList.Clear();
            this.stageTurnCounter = 0;
            this.usedMapchipIndex.Clear();
        }

        /// <summary>
        /// Counts turns since the last Reset.
        /// </summary>
        public void turnStart()
        {
            this.stageTurnCounter++;
        }

        /// <summary>
        /// Restores the derived lookups CreateStage would set, without generating anything;
        /// stageData must already be loaded, and a missing mapchipName throws.
        /// </summary>
        public void generateFromStateLoad()
        {
            StageDataManager instance = StageDataManager.Instance;
            this.mapAnimationData = new StageDataManager.AnimationData();
            if (instance.animationDataDict.ContainsKey(this.stageData.animationName))
            {
                this.mapAnimationData = instance.animationDataDict[this.stageData.animationName];
            }
            this.mapEventAnimationData = new StageDataManager.AnimationData();
            if (instance.eventAnimationDataDict.ContainsKey(this.stageData.animationName))
            {
                this.mapEventAnimationData = instance.eventAnimationDataDict[this.stageData.animationName];
            }
            this.mapchipNoData = instance.mapchipNoDataDict[this.stageData.mapchipName];
        }

        /// <summary>
        /// Marks every walkable cell in the playable area that is a corridor (roomNo 0) or a door.
        /// It only sets the bit and never clears it, so cells that stop being corridors keep it.
        /// </summary>
        public void setAislePlusTurnBit()
        {
            for (int y = 4; y <= 0x40; y++)
            {
                for (int i = 2; i <= 40; i++)
                {
                    int roomNo = this.mapArray[i, y].roomNo;
                    byte walkBit = this.mapArray[i, y].isWalkBit;
                    byte doorBit = this.mapArray[i, y].isDoorBit;
                    if (walkBit != 0)
                    {
                        if ((roomNo == 0) || (doorBit != 0))
                        {
                            this.mapArray[i, y].isPlusTurnBit = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes neighbour masks. Each neighbour sets one bit: x-1 gives 0x10, x+1 gives 8,
        /// y-1 gives 2, y+1 gives 0x40, and the diagonals (x-1,y-1), (x+1,y-1), (x-1,y+1),
        /// (x+1,y+1) give 4, 1, 0x80 and 0x20. calcStraightPosition and AddDirection test these
        /// same bits with a DIRECTION cast to byte. A diagonal counts only when both cells beside
        /// it have floorBit 1 or 2. With either argument 0, the whole area x 2..40, y 4..64 is
        /// recomputed; otherwise only the 3x3 block around the point.
        /// </summary>
        public void WriteMoveData(int _x = 0, int _y = 0)
        {
            int minX = 2;
            int maxX = 40;
            int minY = 4;
            int maxY = 0x40;
            if ((_x != 0) && (_y != 0))
            {
                minX = _x - 1;
                maxX = _x + 1;
                minY = _y - 1;
                maxY = _y + 1;
                // The centre is zeroed first because the assignments below skip cells whose
                // floorBit is no longer 1 or 2, and a cell that just became a wall would otherwise
                // keep its old masks.
                this.mapArray[_x, _y].walkMoveBit = 0;
                this.mapArray[_x, _y].directAttackBit = 0;
                this.mapArray[_x, _y].flyMoveBit = 0;
                this.mapArray[_x, _y].rangeAttackBit = 0;
            }
            for (int i = minY; i <= maxY; i++)
            {
                for (int j = minX; j <= maxX; j++)
                {
                    byte moveBit = 0;
                    if (this.mapArray[j - 1, i].floorBit == 1)
                    {
                        moveBit = (byte)(moveBit | 0x10);
                    }
                    if (this.mapArray[j + 1, i].floorBit == 1)
                    {
                        moveBit = (byte)(moveBit | 8);
                    }
                    if (this.mapArray[j, i - 1].floorBit == 1)
                    {
                        moveBit = (byte)(moveBit | 2);
                    }
                    if (this.mapArray[j, i + 1].floorBit == 1)
                    {
                        moveBit = (byte)(moveBit | 0x40);
                    }
                    if (this.mapArray[j - 1, i - 1].floorBit == 1)
                    {
                        if (((this.mapArray[j - 1, i].floorBit == 1) || (this.mapArray[j - 1, i].floorBit == 2)) && ((this.mapArray[j, i - 1].floorBit == 1) || (this.mapArray[j, i - 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 4);
                        }
                    }
                    if (this.mapArray[j + 1, i - 1].floorBit == 1)
                    {
                        if (((this.mapArray[j + 1, i].floorBit == 1) || (this.mapArray[j + 1, i].floorBit == 2)) && ((this.mapArray[j, i - 1].floorBit == 1) || (this.mapArray[j, i - 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 1);
                        }
                    }
                    if (this.mapArray[j - 1, i + 1].floorBit == 1)
                    {
                        if (((this.mapArray[j - 1, i].floorBit == 1) || (this.mapArray[j - 1, i].floorBit == 2)) && ((this.mapArray[j, i + 1].floorBit == 1) || (this.mapArray[j, i + 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 0x80);
                        }
                    }
                    if (this.mapArray[j + 1, i + 1].floorBit == 1)
                    {
                        if (((this.mapArray[j + 1, i].floorBit == 1) || (this.mapArray[j + 1, i].floorBit == 2)) && ((this.mapArray[j, i + 1].floorBit == 1) || (this.mapArray[j, i + 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 0x20);
                        }
                    }
                    // Walk masks count only floorBit 1 neighbours and are stored only on floorBit
                    // 1 cells. The floorBit 2 neighbours added next go into the fly and attack
                    // masks alone. For example, at (10,10) with left (9,10) floor, up (10,9) of
                    // type 2 and up-left (9,9) floor: walk is 0x10|0x04 = 0x14, and adding up
                    // gives fly 0x16. The diagonal is allowed because both side cells are 1 or 2.
                    if (this.mapArray[j, i].floorBit == 1)
                    {
                        this.mapArray[j, i].walkMoveBit = moveBit;
                    }
                    if (this.mapArray[j - 1, i].floorBit == 2)
                    {
                        moveBit = (byte)(moveBit | 0x10);
                    }
                    if (this.mapArray[j + 1, i].floorBit == 2)
                    {
                        moveBit = (byte)(moveBit | 8);
                    }
                    if (this.mapArray[j, i - 1].floorBit == 2)
                    {
                        moveBit = (byte)(moveBit | 2);
                    }
                    if (this.mapArray[j, i + 1].floorBit == 2)
                    {
                        moveBit = (byte)(moveBit | 0x40);
                    }
                    if (this.mapArray[j - 1, i - 1].floorBit == 2)
                    {
                        if (((this.mapArray[j - 1, i].floorBit == 1) || (this.mapArray[j - 1, i].floorBit == 2)) && ((this.mapArray[j, i - 1].floorBit == 1) || (this.mapArray[j, i - 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 4);
                        }
                    }
                    if (this.mapArray[j + 1, i - 1].floorBit == 2)
                    {
                        if (((this.mapArray[j + 1, i].floorBit == 1) || (this.mapArray[j + 1, i].floorBit == 2)) && ((this.mapArray[j, i - 1].floorBit == 1) || (this.mapArray[j, i - 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 1);
                        }
                    }
                    if (this.mapArray[j - 1, i + 1].floorBit == 2)
                    {
                        if (((this.mapArray[j - 1, i].floorBit == 1) || (this.mapArray[j - 1, i].floorBit == 2)) && ((this.mapArray[j, i + 1].floorBit == 1) || (this.mapArray[j, i + 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 0x80);
                        }
                    }
                    if (this.mapArray[j + 1, i + 1].floorBit == 2)
                    {
                        if (((this.mapArray[j + 1, i].floorBit == 1) || (this.mapArray[j + 1, i].floorBit == 2)) && ((this.mapArray[j, i + 1].floorBit == 1) || (this.mapArray[j, i + 1].floorBit == 2)))
                        {
                            moveBit = (byte)(moveBit | 0x20);
                        }
                    }
                    // All three masks receive the same value here; later passes and FIX_DIR_*
                    // driver params are what make them differ.
                    if ((this.mapArray[j, i].floorBit == 1) || (this.mapArray[j, i].floorBit == 2))
                    {
                        this.mapArray[j, i].flyMoveBit = this.mapArray[j, i].rangeAttackBit = this.mapArray[j, i].directAttackBit = moveBit;
                    }
                }
            }
        }

        /// <summary>
        /// Must run after WriteMoveData, which would overwrite its changes. Around each obstacle
        /// cell (floorBit 0x10 or 0x30 with isObstacles set), it reopens the diagonal step between
        /// each pair of open orthogonal neighbours; WriteMoveData had closed these because the
        /// obstacle is one of the step's two corner cells. Walk bits need floorBit 1 on both sides,
        /// while fly and attack bits accept 1 or 2. A second pass then strips diagonals from
        /// slant-protected cells.
        /// </summary>
        public void WriteMoveDataEx()
        {
            for (int y = 4; y <= 0x40; y++)
            {
                for (int i = 2; i <= 40; i++)
                {
                    if ((this.mapArray[i, y].floorBit != 0x10) && (this.mapArray[i, y].floorBit != 0x30))
                    {
                        continue;
                    }
                    if (this.mapArray[i, y].isObstacles == 0)
                    {
                        continue;
                    }
                    if (this.mapArray[i - 1, y].floorBit == 1)
                    {
                        if (this.mapArray[i, y - 1].floorBit == 1)
                        {
                            // Opens both directions of one diagonal: from above the obstacle
                            // (i,y-1) down-left gets 0x80, and from its left (i-1,y) up-right gets
                            // 1.
                            this.mapArray[i, y - 1].walkMoveBit = (byte)(this.mapArray[i, y - 1].walkMoveBit | 0x80);
                            this.mapArray[i - 1, y].walkMoveBit = (byte)(this.mapArray[i - 1, y].walkMoveBit | 1);
                        }
                        if (this.mapArray[i, y + 1].floorBit == 1)
                        {
                            this.mapArray[i, y + 1].walkMoveBit = (byte)(this.mapArray[i, y + 1].walkMoveBit | 4);
                            this.mapArray[i - 1, y].walkMoveBit = (byte)(this.mapArray[i - 1, y].walkMoveBit | 0x20);
                        }
                    }
                    if (this.mapArray[i + 1, y].floorBit == 1)
                    {
                        if (this.mapArray[i, y - 1].floorBit == 1)
                        {
                            this.mapArray[i, y - 1].walkMoveBit = (byte)(this.mapArray[i, y - 1].walkMoveBit | 0x20);
                            this.mapArray[i + 1, y].walkMoveBit = (byte)(this.mapArray[i + 1, y].walkMoveBit | 4);
                        }
                        if (this.mapArray[i, y + 1].floorBit == 1)
                        {
                            this.mapArray[i, y + 1].walkMoveBit = (byte)(this.mapArray[i, y + 1].walkMoveBit | 1);
                            this.mapArray[i + 1, y].walkMoveBit = (byte)(this.mapArray[i + 1, y].walkMoveBit | 0x80);
                        }
                    }
                    if (this.mapArray[i, y - 1].floorBit == 1)
                    {
                        if (this.mapArray[i - 1, y].floorBit == 1)
                        {
                            this.mapArray[i - 1, y].walkMoveBit = (byte)(this.mapArray[i - 1, y].walkMoveBit | 1);
                            this.mapArray[i, y - 1].walkMoveBit = (byte)(this.mapArray[i, y - 1].walkMoveBit | 0x80);
                        }
                        if (this.mapArray[i + 1, y].floorBit == 1)
                        {
                            this.mapArray[i + 1, y].walkMoveBit = (byte)(this.mapArray[i + 1, y].walkMoveBit | 4);
                            this.mapArray[i, y - 1].walkMoveBit = (byte)(this.mapArray[i, y - 1].walkMoveBit | 0x20);
                        }
                    }
                    if (this.mapArray[i, y + 1].floorBit == 1)
                    {
                        if (this.mapArray[i - 1, y].floorBit == 1)
                        {
                            this.mapArray[i - 1, y].walkMoveBit = (byte)(this.mapArray[i - 1, y].walkMoveBit | 0x20);
                            this.mapArray[i, y + 1].walkMoveBit = (byte)(this.mapArray[i, y + 1].walkMoveBit | 4);
                        }
                        if (this.mapArray[i + 1, y].floorBit == 1)
                        {
                            this.mapArray[i + 1, y].walkMoveBit = (byte)(this.mapArray[i + 1, y].walkMoveBit | 0x80);
                            this.mapArray[i, y + 1].walkMoveBit = (byte)(this.mapArray[i, y + 1].walkMoveBit | 1);
                        }
                    }
                    if ((this.mapArray[i - 1, y].floorBit == 1) || (this.mapArray[i - 1, y].floorBit == 2))
                    {
                        if ((this.mapArray[i, y - 1].floorBit == 1) || (this.mapArray[i, y - 1].floorBit == 2))
                        {
                            this.mapArray[i, y - 1].flyMoveBit = (byte)(this.mapArray[i, y - 1].flyMoveBit | 0x80);
                            this.mapArray[i - 1, y].flyMoveBit = (byte)(this.mapArray[i - 1, y].flyMoveBit | 1);
                            this.mapArray[i, y - 1].directAttackBit = (byte)(this.mapArray[i, y - 1].directAttackBit | 0x80);
                            this.mapArray[i - 1, y].directAttackBit = (byte)(this.mapArray[i - 1, y].directAttackBit | 1);
                            this.mapArray[i, y - 1].rangeAttackBit = (byte)(this.mapArray[i, y - 1].rangeAttackBit | 0x80);
                            this.mapArray[i - 1, y].rangeAttackBit = (byte)(this.mapArray[i - 1, y].rangeAttackBit | 1);
                        }
                        if ((this.mapArray[i, y + 1].floorBit == 1) || (this.mapArray[i, y + 1].floorBit == 2))
                        {
                            this.mapArray[i, y + 1].flyMoveBit = (byte)(this.mapArray[i, y + 1].flyMoveBit | 4);
                            this.mapArray[i - 1, y].flyMoveBit = (byte)(this.mapArray[i - 1, y].flyMoveBit | 0x20);
                            this.mapArray[i, y + 1].directAttackBit = (byte)(this.mapArray[i, y + 1].directAttackBit | 4);
                            this.mapArray[i - 1, y].directAttackBit = (byte)(this.mapArray[i - 1, y].directAttackBit | 0x20);
                            this.mapArray[i, y + 1].rangeAttackBit = (byte)(this.mapArray[i, y + 1].rangeAttackBit | 4);
                            this.mapArray[i - 1, y].rangeAttackBit = (byte)(this.mapArray[i - 1, y].rangeAttackBit | 0x20);
                        }
                    }
                    if ((this.mapArray[i + 1, y].floorBit == 1) || (this.mapArray[i + 1, y].floorBit == 2))
                    {
                        if ((this.mapArray[i, y - 1].floorBit == 1) || (this.mapArray[i, y - 1].floorBit == 2))
                        {
                            this.mapArray[i, y - 1].flyMoveBit = (byte)(this.mapArray[i, y - 1].flyMoveBit | 0x20);
                            this.mapArray[i + 1, y].flyMoveBit = (byte)(this.mapArray[i + 1, y].flyMoveBit | 4);
                            this.mapArray[i, y - 1].directAttackBit = (byte)(this.mapArray[i, y - 1].directAttackBit | 0x20);
                            this.mapArray[i + 1, y].directAttackBit = (byte)(this.mapArray[i + 1, y].directAttackBit | 4);
                            this.mapArray[i, y - 1].rangeAttackBit = (byte)(this.mapArray[i, y - 1].rangeAttackBit | 0x20);
                            this.mapArray[i + 1, y].rangeAttackBit = (byte)(this.mapArray[i + 1, y].rangeAttackBit | 4);
                        }
                        if ((this.mapArray[i, y + 1].floorBit == 1) || (this.mapArray[i, y + 1].floorBit == 2))
                        {
                            this.mapArray[i, y + 1].flyMoveBit = (byte)(this.mapArray[i, y + 1].flyMoveBit | 1);
                            this.mapArray[i + 1, y].flyMoveBit = (byte)(this.mapArray[i + 1, y].flyMoveBit | 0x80);
                            this.mapArray[i, y + 1].directAttackBit = (byte)(this.mapArray[i, y + 1].directAttackBit | 1);
                            this.mapArray[i + 1, y].directAttackBit = (byte)(this.mapArray[i + 1, y].directAttackBit | 0x80);
                            this.mapArray[i, y + 1].rangeAttackBit = (byte)(this.mapArray[i, y + 1].rangeAttackBit | 1);
                            this.mapArray[i + 1, y].rangeAttackBit = (byte)(this.mapArray[i + 1, y].rangeAttackBit | 0x80);
                        }
                    }
                    if ((this.mapArray[i, y - 1].floorBit == 1) || (this.mapArray[i, y - 1].floorBit == 2))
                    {
                        if ((this.mapArray[i - 1, y].floorBit == 1) || (this.mapArray[i - 1, y].floorBit == 2))
                        {
                            this.mapArray[i - 1, y].flyMoveBit = (byte)(this.mapArray[i - 1, y].flyMoveBit | 1);
                            this.mapArray[i, y - 1].flyMoveBit = (byte)(this.mapArray[i, y - 1].flyMoveBit | 0x80);
                            this.mapArray[i - 1, y].directAttackBit = (byte)(this.mapArray[i - 1, y].directAttackBit | 1);
                            this.mapArray[i, y - 1].directAttackBit = (byte)(this.mapArray[i, y - 1].directAttackBit | 0x80);
                            this.mapArray[i - 1, y].rangeAttackBit = (byte)(this.mapArray[i - 1, y].rangeAttackBit | 1);
                            this.mapArray[i, y - 1].rangeAttackBit = (byte)(this.mapArray[i, y - 1].rangeAttackBit | 0x80);
                        }
                        if ((this.mapArray[i + 1, y].floorBit == 1) || (this.mapArray[i + 1, y].floorBit == 2))
                        {
                            this.mapArray[i + 1, y].flyMoveBit = (byte)(this.mapArray[i + 1, y].flyMoveBit | 4);
                            this.mapArray[i, y - 1].flyMoveBit = (byte)(this.mapArray[i, y - 1].flyMoveBit | 0x20);
                            this.mapArray[i + 1, y].directAttackBit = (byte)(this.mapArray[i + 1, y].directAttackBit | 4);
                            this.mapArray[i, y - 1].directAttackBit = (byte)(this.mapArray[i, y - 1].directAttackBit | 0x20);
                            this.mapArray[i + 1, y].rangeAttackBit = (byte)(this.mapArray[i + 1, y].rangeAttackBit | 4);
                            this.mapArray[i, y - 1].rangeAttackBit = (byte)(this.mapArray[i, y - 1].rangeAttackBit | 0x20);
                        }
                    }
                    if ((this.mapArray[i, y + 1].floorBit == 1) || (this.mapArray[i, y + 1].floorBit == 2))
                    {
                        if ((this.mapArray[i - 1, y].floorBit == 1) || (this.mapArray[i - 1, y].floorBit == 2))
                        {
                            this.mapArray[i - 1, y].flyMoveBit = (byte)(this.mapArray[i - 1, y].flyMoveBit | 0x20);
                            this.mapArray[i, y + 1].flyMoveBit = (byte)(this.mapArray[i, y + 1].flyMoveBit | 4);
                            this.mapArray[i - 1, y].directAttackBit = (byte)(this.mapArray[i - 1, y].directAttackBit | 0x20);
                            this.mapArray[i, y + 1].directAttackBit = (byte)(this.mapArray[i, y + 1].directAttackBit | 4);
                            this.mapArray[i - 1, y].rangeAttackBit = (byte)(this.mapArray[i - 1, y].rangeAttackBit | 0x20);
                            this.mapArray[i, y + 1].rangeAttackBit = (byte)(this.mapArray[i, y + 1].rangeAttackBit | 4);
                        }
                        if ((this.mapArray[i + 1, y].floorBit == 1) || (this.mapArray[i + 1, y].floorBit == 2))
                        {
                            this.mapArray[i + 1, y].flyMoveBit = (byte)(this.mapArray[i + 1, y].flyMoveBit | 0x80);
                            this.mapArray[i, y + 1].flyMoveBit = (byte)(this.mapArray[i, y + 1].flyMoveBit | 1);
                            this.mapArray[i + 1, y].directAttackBit = (byte)(this.mapArray[i + 1, y].directAttackBit | 0x80);
                            this.mapArray[i, y + 1].directAttackBit = (byte)(this.mapArray[i, y + 1].directAttackBit | 1);
                            this.mapArray[i + 1, y].rangeAttackBit = (byte)(this.mapArray[i + 1, y].rangeAttackBit | 0x80);
                            this.mapArray[i, y + 1].rangeAttackBit = (byte)(this.mapArray[i, y + 1].rangeAttackBit | 1);
                        }
                    }
                }
            }
            for (int y = 4; y <= 0x40; y++)
            {
                for (int j = 2; j <= 40; j++)
                {
                    // Keeps only the orthogonal walk bits (90 = 0x5A = 0x40|0x10|0x08|0x02) and
                    // removes the diagonal bit pointing at this cell from each of the four
                    // diagonal neighbours, so walkers can neither enter nor leave the cell
                    // diagonally. Fly and attack masks are left alone.
                    if (this.mapArray[j, y].isSlantProtection != 0)
                    {
                        this.mapArray[j, y].walkMoveBit = (byte)(this.mapArray[j, y].walkMoveBit & 90);
                        this.mapArray[j - 1, y - 1].walkMoveBit = (byte)(this.mapArray[j - 1, y - 1].walkMoveBit & 0xdf);
                        this.mapArray[j + 1, y - 1].walkMoveBit = (byte)(this.mapArray[j + 1, y - 1].walkMoveBit & 0x7f);
                        this.mapArray[j - 1, y + 1].walkMoveBit = (byte)(this.mapArray[j - 1, y + 1].walkMoveBit & 0xfe);
                        this.mapArray[j + 1, y + 1].walkMoveBit = (byte)(this.mapArray[j + 1, y + 1].walkMoveBit & 0xfb);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds view flags: it clears isViewmapBit in the playable area, then marks what the
        /// viewer sees. Inside a room interior, that is the whole room mask; in corridors and
        /// doorways, the eight surrounding cells. Seen cells also set minimap flags, reveal their
        /// items, and put unrevealed TRAPGOLD enemies on the minimap. The viewer is the player in
        /// the game scene and the PVP camera elsewhere; a zero position returns right after the
        /// clear.
        /// </summary>
        public void UpdatePlayer()
        {
            EnemyManager instance = EnemyManager.Instance;
            for (int y = 4; y <= 0x40; y++)
            {
                for (int i = 2; i <= 40; i++)
                {
                    this.mapArray[i, y].isViewmapBit = 0;
                }
            }
            POINT point;
            if (Application.loadedLevelName == "03_Game")
            {
                point = new POINT(PlayerManager.Instance.playerClass.position);
                if (point.IsZero)
                {
                    return;
                }
                this.mapArray[point.x, point.y].isWalkmapBit = 1;
                this.mapArray[point.x, point.y].isMinimapBit = 1;
            }
            else
            {
                point = new POINT(PVPEngine.CameraPosition);
                if (point.IsZero)
                {
                    return;
                }
            }
            int roomNo = this.mapArray[point.x, point.y].roomNo;
            if ((roomNo != 0) && (this.mapArray[point.x, point.y].isDoorBit == 0))
            {
                foreach (KeyValuePair<int, int> pair in this.roomDict[roomNo].maskPattern)
                {
                    int y = pair.Key / 0x80;
                    int x = pair.Key % 0x80;
                    // In a room, walls of floorBit 0x10 are shown and only 0x30 and 0 are skipped,
                    // while the corridor branch below also hides 0x10.
                    if ((this.mapArray[x, y].floorBit != 0) && (this.mapArray[x, y].floorBit != 0x30))
                    {
                        this.mapArray[x, y].isViewmapBit = 1;
                        this.mapArray[x, y].isMinimapBit = 1;
                        if (this.mapArray[x, y].itemNo != 0)
                        {
                            this.itemDict[this.mapArray[x, y].itemNo].isShowBit = 1;
                        }
                        if (((this.mapArray[x, y].enemyNo != 0) && (Application.loadedLevelName == "03_Game")) && !instance.enemyClasses[this.mapArray[x, y].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = instance.enemyClasses[this.mapArray[x, y].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    int x = point.x + DirectionHelper.vec8[i, 0];
                    int y = point.y + DirectionHelper.vec8[i, 1];
                    if ((this.mapArray[x, y].floorBit != 0) && (this.mapArray[x, y].floorBit != 0x10) && (this.mapArray[x, y].floorBit != 0x30))
                    {
                        this.mapArray[x, y].isViewmapBit = 1;
                        this.mapArray[x, y].isMinimapBit = 1;
                        if (this.mapArray[x, y].itemNo != 0)
                        {
                            this.itemDict[this.mapArray[x, y].itemNo].isShowBit = 1;
                        }
                        if ((this.mapArray[x, y].enemyNo != 0) && !instance.enemyClasses[this.mapArray[x, y].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = instance.enemyClasses[this.mapArray[x, y].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            // With mask type 0, a fixed rectangle around the player also becomes visible: x runs
            // from px-5 to px+5 and y from py-6 to py+6, an 11 by 13 block clipped to the map
            // array.
            if ((Application.loadedLevelName == "03_Game") && (RogueEngine.Instance.GetMapMaskType() == 0))
            {
                int maxX = (PlayerManager.Instance.playerClass.position.x - -4) + 1;
                int maxY = (PlayerManager.Instance.playerClass.position.y - -5) + 1;
                for (int y = (PlayerManager.Instance.playerClass.position.y + -5) - 1; y <= maxY; y++)
                {
                    for (int j = (PlayerManager.Instance.playerClass.position.x + -4) - 1; j <= maxX; j++)
                    {
                        if (POINTHelper.InMapArray(j, y))
                        {
                            this.mapArray[j, y].isViewmapBit = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A cell is enterable for the player when no enemy is on it and it has any walk direction;
        /// the player's own approach direction is not checked.
        /// </summary>
        public bool isMovablePlayer(int x, int y)
        {
            if (this.mapArray[x, y].enemyNo != 0)
            {
                return false;
            }
            if (this.mapArray[x, y].walkMoveBit != 0)
            {
                return true;
            }
            return false;
        }

        public bool IsMovableEnemy(EnemyClass target, POINT p)
        {
            return this.IsMovableEnemy(target.walkflyType, p.x, p.y);
        }

        /// <summary>
        /// walkFly equal to 1 uses the fly mask, anything else the walk mask. A cell with an enemy
        /// or with the player (the PVP player outside the game scene) is never movable.
        /// </summary>
        public bool IsMovableEnemy(int walkFly, int x, int y)
        {
            if (this.mapArray[x, y].enemyNo != 0)
            {
                return false;
            }
            if (Application.loadedLevelName == "03_Game")
            {
                if (PlayerManager.Instance.playerClass.position.Equals(x, y))
                {
                    return false;
                }
            }
            else if (PVPEngine.playerManager.playerClass.position.Equals(x, y))
            {
                return false;
            }
            if (walkFly == 1)
            {
                if (this.mapArray[x, y].flyMoveBit != 0)
                {
                    return true;
                }
            }
            else if (this.mapArray[x, y].walkMoveBit != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps from (x,y) along the direction's vec8 offset. Hitting an enemy returns at once
        /// with that enemy's number in pointValue.Value, and pointValueOrg is left default. A wall
        /// (floorBit &amp; 0x10) stops the throw one step back. length 0 means no limit; otherwise
        /// it stops after length steps. The landing point is copied to pointValueOrg. A landing
        /// cell with floorBit &amp; 2 gives (0,0), and a cell that cannot hold an item scatters to
        /// a random suitable neighbour, or (0,0) when none exists.
        /// </summary>
        public void throwPlayer(int x, int y, DIRECTION direction, int length, out POINTINT pointValue, out POINTINT pointValueOrg)
        {
            pointValue = new POINTINT(x, y, 0);
            pointValueOrg = new POINTINT();
            int index = DirectionHelper.ConvDirectionToIndex(direction);
            bool hitWall = false;
            while (true)
            {
                pointValue.x += DirectionHelper.vec8[index, 0];
                pointValue.y += DirectionHelper.vec8[index, 1];
                if (this.mapArray[pointValue.x, pointValue.y].enemyNo != 0)
                {
                    pointValue.Value = this.mapArray[pointValue.x, pointValue.y].enemyNo;
                    return;
                }
                if ((this.mapArray[pointValue.x, pointValue.y].floorBit & 0x10) != 0)
                {
                    hitWall = true;
                    break;
                }
                // For example, length 3 from (10,10) with step (+1,0) stops at (13,10); if (12,10)
                // is a wall, it ends back at (11,10).
                if (length != 0)
                {
                    length--;
                    if (length <= 0)
                    {
                        break;
                    }
                }
            }
            if (hitWall)
            {
                pointValue.x -= DirectionHelper.vec8[index, 0];
                pointValue.y -= DirectionHelper.vec8[index, 1];
            }
            pointValueOrg.Set(pointValue);
            if ((this.mapArray[pointValue.x, pointValue.y].floorBit & 2) != 0)
            {
                pointValue.Set(0, 0);
                return;
            }
            if (this.IsItemPutDownReady(pointValue.x, pointValue.y))
            {
                return;
            }
            int nextX;
            int nextY;
            List<int> list = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                nextX = pointValue.x + DirectionHelper.vec8[i, 0];
                nextY = pointValue.y + DirectionHelper.vec8[i, 1];
                if (((this.mapArray[nextX, nextY].floorBit & 1) != 0) && this.IsItemPutDownReady(nextX, nextY))
                {
                    list.Add(i);
                }
            }
            if (list.Count == 0)
            {
                pointValue.Set(0, 0);
                return;
            }
            index = list[RogueDataManager.Random.RangeInt(0, list.Count)];
            pointValue.x += DirectionHelper.vec8[index, 0];
            pointValue.y += DirectionHelper.vec8[index, 1];
        }

        /// <summary>
        /// Returns null for an empty cell; a non-zero number missing from itemDict throws.
        /// </summary>
        public RogueLib.MAP.ITEM.DATA getItemData(int x, int y)
        {
            int index = this.mapArray[x, y].itemNo;
            if (index == 0)
            {
                return null;
            }
            return this.itemDict[index];
        }

        /// <summary>
        /// Only the cell is emptied; the itemDict entry stays, so the number remains reserved until
        /// it is removed elsewhere.
        /// </summary>
        public void clearItem(int x, int y)
        {
            this.mapArray[x, y].itemNo = 0;
        }

        /// <summary>
        /// Assigns a free floor number (200..254) when the item has none. Returns false when every
        /// floor number is taken. Dictionary.Add throws if the item's preset number is already in
        /// itemDict.
        /// </summary>
        public bool dropItem(int x, int y, RogueLib.MAP.ITEM.DATA mapItemData)
        {
            if (mapItemData.itemNo == 0)
            {
                mapItemData.itemNo = this.FindNewItemNoForFloor();
            }
            if (mapItemData.itemNo != 0)
            {
                this.itemDict.Add(mapItemData.itemNo, mapItemData);
                this.mapArray[x, y].itemNo = (byte)mapItemData.itemNo;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the lowest number in 170..199 not held by an itemDict entry with a non-zero
        /// excelId, or 0 when all 30 are in use. Entries with excelId 0 do not reserve their
        /// number.
        /// </summary>
        public int FindNewItemNoForHaveEnemy()
        {
            List<int> list = new List<int>();
            for (int i = 170; i < 200; i++)
            {
                list.Add(i);
            }
            int[] numArray = list.ToArray();
            int index;
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> pair in this.itemDict)
            {
                if (pair.Value.excelId != 0)
                {
                    index = Array.IndexOf<int>(numArray, pair.Value.itemNo);
                    if (index != -1)
                    {
                        numArray[index] = 0;
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (numArray[i] != 0)
                {
                    return numArray[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Dictionary.Add throws when the number is already in use, so callers should take it from
        /// FindNewItemNoForHaveEnemy first.
        /// </summary>
        public void AddHaveEnemyItem(RogueLib.MAP.ITEM.DATA mapItemData)
        {
            this.itemDict.Add(mapItemData.itemNo, mapItemData);
        }

        /// <summary>
        /// Same rule as FindNewItemNoForHaveEnemy, over 200..254 (0xff is excluded), giving 55
        /// numbers; the result fits the byte stored in each cell.
        /// </summary>
        public int FindNewItemNoForFloor()
        {
            List<int> list = new List<int>();
            for (int i = 200; i < 0xff; i++)
            {
                list.Add(i);
            }
            int[] numArray = list.ToArray();
            int index;
            foreach (KeyValuePair<int, RogueLib.MAP.ITEM.DATA> pair in this.itemDict)
            {
                if (pair.Value.excelId != 0)
                {
                    index = Array.IndexOf<int>(numArray, pair.Value.itemNo);
                    if (index != -1)
                    {
                        numArray[index] = 0;
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (numArray[i] != 0)
                {
                    return numArray[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// findTrap and caughtTrap both only reveal the trap on the map.
        /// </summary>
        public void findTrap(int x, int y)
        {
            this.mapArray[x, y].isViewTrapBit = 1;
        }

        public void caughtTrap(int x, int y)
        {
            this.mapArray[x, y].isViewTrapBit = 1;
        }

        /// <summary>
        /// VIEWMAP marks walkable and room cells for the minimap. VIEWMAPANDTRAP also reveals every
        /// trap. VIEWTRAP reveals traps only. VIEWITEM puts unrevealed TRAPGOLD enemies on the
        /// minimap. UNVIEWMAP applies the VIEWMAP rule but also clears every other cell's flag. Any
        /// other string does nothing.
        /// </summary>
        public void SetDrawMapMode(string mode)
        {
            if (mode == "VIEWMAP")
            {
                for (int i = 4; i <= 0x40; i++)
                {
                    for (int j = 2; j <= 40; j++)
                    {
                        if (this.mapArray[j, i].walkMoveBit != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                        else if (this.mapArray[j, i].roomNo != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWMAPANDTRAP")
            {
                for (int i = 4; i <= 0x40; i++)
                {
                    for (int j = 2; j <= 40; j++)
                    {
                        if ((this.mapArray[j, i].trapExcelId != 0) && (this.mapArray[j, i].isViewTrapBit == 0))
                        {
                            this.mapArray[j, i].isViewTrapBit = 1;
                        }
                        if (this.mapArray[j, i].walkMoveBit != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                        else if (this.mapArray[j, i].roomNo != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWTRAP")
            {
                for (int i = 4; i <= 0x40; i++)
                {
                    for (int j = 2; j <= 40; j++)
                    {
                        if ((this.mapArray[j, i].trapExcelId != 0) && (this.mapArray[j, i].isViewTrapBit == 0))
                        {
                            this.mapArray[j, i].isViewTrapBit = 1;
                        }
                    }
                }
            }
            else if (mode == "VIEWITEM")
            {
                EnemyManager instance = EnemyManager.Instance;
                for (int i = 4; i <= 0x40; i++)
                {
                    for (int j = 2; j <= 40; j++)
                    {
                        if ((this.mapArray[j, i].enemyNo != 0) && !instance.enemyClasses[this.mapArray[j, i].enemyNo].IsMinimap)
                        {
                            EnemyClass enemy = instance.enemyClasses[this.mapArray[j, i].enemyNo];
                            if (enemy.IsDriverParam("TRAPGOLD") && !enemy.IsRevelation)
                            {
                                enemy.IsMinimap = true;
                            }
                        }
                    }
                }
            }
            else if (mode == "UNVIEWMAP")
            {
                for (int i = 4; i <= 0x40; i++)
                {
                    for (int j = 2; j <= 40; j++)
                    {
                        if (this.mapArray[j, i].walkMoveBit != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                        else if (this.mapArray[j, i].roomNo != 0)
                        {
                            this.mapArray[j, i].isMinimapBit = 1;
                        }
                        else
                        {
                            this.mapArray[j, i].isMinimapBit = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Slides from position one cell at a time while the walk mask of the current cell allows
        /// the direction and the next cell has no enemy, and returns the last cell reached; with
        /// the first step blocked, that is position itself. The player's position is not checked.
        /// </summary>
        public POINT calcStraightPosition(POINT position, DIRECTION direction)
        {
            POINT point = new POINT(position.x, position.y);
            int index = DirectionHelper.ConvDirectionToIndex(direction);
            while (true)
            {
                int x = point.x + DirectionHelper.vec8[index, 0];
                int y = point.y + DirectionHelper.vec8[index, 1];
                if (this.mapArray[x, y].enemyNo != 0)
                {
                    break;
                }
                if ((this.mapArray[x, y].walkMoveBit & ((byte)direction)) == 0)
                {
                    break;
                }
                point.x = x;
                point.y = y;
            }
            return point;
        }

        /// <summary>
        /// True only for a gold item on a cell without an enemy.
        /// </summary>
        public bool IsCheckCleanGold(POINT target)
        {
            Item itemDataforGold = ExcelDataManager.Instance.GetItemDataforGold();
            byte itemNo = this.mapArray[target.x, target.y].itemNo;
            if (itemNo != 0)
            {
                RogueLib.MAP.ITEM.DATA data = this.itemDict[itemNo];
                if (data.excelId == itemDataforGold.id)
                {
                    byte enemyNo = this.mapArray[target.x, target.y].enemyNo;
                    if (enemyNo == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a random cell of the room containing (x,y), or (x,y) itself in a corridor or in
        /// a room with no positions.
        /// </summary>
        public POINT randPositionInRoomNo(int x, int y)
        {
            POINT point = new POINT(x, y);
            if (this.mapArray[x, y].roomNo == 0)
            {
                return point;
            }
            if (this.roomDict[this.mapArray[x, y].roomNo].position.Count == 0)
            {
                return point;
            }
            int index = RogueDataManager.Random.RangeInt(0, this.roomDict[this.mapArray[x, y].roomNo].position.Count);
            return this.roomDict[this.mapArray[x, y].roomNo].position[index];
        }

        /// <summary>
        /// True when some cell of the room holds gold and no enemy; gold under an enemy is skipped.
        /// Corridors and rooms without positions return false.
        /// </summary>
        public bool isInRoomItemGold(int x, int y)
        {
            int roomNo = this.mapArray[x, y].roomNo;
            if (roomNo == 0)
            {
                return false;
            }
            if (this.roomDict[roomNo].position.Count == 0)
            {
                return false;
            }
            Item itemDataforGold = ExcelDataManager.Instance.GetItemDataforGold();
            int count = this.roomDict[roomNo].position.Count;
            for (int i = 0; i < count; i++)
            {
                POINT point = this.roomDict[roomNo].position[i];
                if ((this.mapArray[point.x, point.y].itemNo != 0) && (this.itemDict[this.mapArray[point.x, point.y].itemNo].excelId == itemDataforGold.id))
                {
                    if (this.mapArray[point.x, point.y].enemyNo != 0)
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        public bool IsItemGold(int x, int y)
        {
            Item itemDataforGold = ExcelDataManager.Instance.GetItemDataforGold();
            if ((this.mapArray[x, y].itemNo != 0) && (this.itemDict[this.mapArray[x, y].itemNo].excelId == itemDataforGold.id))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries teleport points in random order, each once, drawing through
        /// RogueDataManager.Random.Lots and removing the drawn point from a copy of the list. It
        /// rejects points in the same room as oldPosition (from a corridor, roomNo 0, every
        /// corridor point counts as the same room), doors, and cells with an enemy, item, trap or
        /// goal. With no candidate left, it falls back to the start point.
        /// </summary>
        public POINT getPlayerTeleportPosition(POINT oldPosition)
        {
            int roomNo = this.mapArray[oldPosition.x, oldPosition.y].roomNo;
            List<POINT> list = new List<POINT>(this.teleportPointList);
            while (list.Count != 0)
            {
                POINT point = RogueDataManager.Random.Lots<POINT>(ref list, 0);
                list.Remove(point);
                if (this.mapArray[point.x, point.y].roomNo == roomNo)
                {
                    continue;
                }
                if (this.mapArray[point.x, point.y].isDoorBit != 0)
                {
                    continue;
                }
                if (this.mapArray[point.x, point.y].enemyNo != 0)
                {
                    continue;
                }
                if (this.mapArray[point.x, point.y].itemNo != 0)
                {
                    continue;
                }
                if (this.mapArray[point.x, point.y].trapExcelId != 0)
                {
                    continue;
                }
                if (this.mapArray[point.x, point.y].goalCommand != string.Empty)
                {
                    continue;
                }
                return point;
            }
            if (Debug.isDebugBuild)
            {
                Debug.LogError("no player teleport position");
            }
            return this.startPoint;
        }

        /// <summary>
        /// An item may be placed only on a walkable cell without an item, trap or goal; enemies and
        /// the player do not block it.
        /// </summary>
        public bool IsItemPutDownReady(int x, int y)
        {
            if (this.mapArray[x, y].isWalkBit == 0)
            {
                return false;
            }
            if (this.mapArray[x, y].itemNo != 0)
            {
                return false;
            }
            if (this.mapArray[x, y].trapExcelId != 0)
            {
                return false;
            }
            if (this.mapArray[x, y].goalCommand != string.Empty)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the room number for a room interior and 0 for corridors and doors, which carry a
        /// room number but are not inside.
        /// </summary>
        public int IsInRoom(int x, int y)
        {
            if ((this.mapArray[x, y].roomNo != 0) && (this.mapArray[x, y].isDoorBit == 0))
            {
                return this.mapArray[x, y].roomNo;
            }
            return 0;
        }

        public int IsInRoom(POINT p)
        {
            return this.IsInRoom(p.x, p.y);
        }

        public string getWakeSoundName()
        {
            return StageData.stepSoundName;
        }

        /// <summary>
        /// The pitfall's target is the second comma field of the stage's nextStageParam, for
        /// example "3,12" gives {"type":"pitfall","stageId":12}. An empty param gives stage 0, and
        /// a param with a single field makes the index throw. Any existing goal on the cell is
        /// overwritten.
        /// </summary>
        public void SetPitfall(int x, int y)
        {
            int stageId = 0;
            if (this.stageData.nextStageParam != string.Empty)
            {
                string[] strArray = this.stageData.nextStageParam.Split(new char[] { ',' });
                int[] numArray = Array.ConvertAll<string, int>(strArray, delegate(string value){
                    return int.Parse(value);
                });
                stageId = numArray[1];
            }
            string goalCommand = "{\"type\":\"pitfall\",\"stageId\":" + stageId.ToString() + "}";
            this.mapArray[x, y].goalCommand = goalCommand;
        }

        /// <summary>
        /// The log delegate runs only under the "Dev" condition and shows the old and new id.
        /// </summary>
        public void SetNextStageId(int stageId)
        {
            Configure.Condition("Dev", delegate {
                Debug.Log("<color=lime>SetNextStageId:" + this.nextStageId + " -> " + stageId + "</color>");
            });
            this.nextStageId = stageId;
        }

        /// <summary>
        /// Queues the move animation first, then checks the destination against static terrain. If
        /// the destination is not standable, PathFinder.FindNearest looks for a currently free
        /// cell; with none found, the enemy teleports and the grid is left unchanged. Otherwise an
        /// IDLE and a second move from the intended to the actual cell are queued. The grid
        /// occupancy, stored positions and room number are then updated, and the enemy's target and
        /// bind are cleared.
        /// </summary>
        public void MoveEnemy(EnemyClass e, POINT to)
        {
            e.movingOnlyFlag = true;
            POINT position = e.position;
            RogueLib.COMMAND.DATA command = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.MOVEENEMY);
            command.targetNo = e.enemyNo;
            command.FromToDirection(position, to, e.direction);
            RogueLib.COMMAND.Helper.Add(command);
            byte enemyNo = this.mapArray[position.x, position.y].enemyNo;
            // Debug.Break pauses the editor when the source cell holds no enemy number; execution
            // continues, and enemyNo 0 is then written to the destination.
            if (enemyNo == 0)
            {
                Debug.Break();
            }
            if (!this.FloorIsMovable(e.WalkFlyType)(to))
            {
                POINT from = to;
                to = this.PathFinder.FindNearest(to, 10, false, this.FloorIsMovableNow(e.WalkFlyType));
                if ((to.x == 0) && (to.y == 0))
                {
                    e.Teleport(true, false);
                    return;
                }
                Configure.Condition("Dev", delegate {
                    Debug.Log(to);
                });
                RogueLib.COMMAND.Helper.Add(RogueLib.COMMAND.ACTION.IDLE);
                command = new RogueLib.COMMAND.DATA(RogueLib.COMMAND.ACTION.MOVEENEMY);
                command.targetNo = e.enemyNo;
                command.FromToDirection(from, to, e.direction);
                RogueLib.COMMAND.Helper.Add(command);
            }
            this.mapArray[position.x, position.y].enemyNo = 0;
            this.mapArray[to.x, to.y].enemyNo = enemyNo;
            e.position.Set(to);
            e.saveNewPosition.Set(to);
            e.inRoomNo = this.mapArray[to.x, to.y].roomNo;
            e.targetPosition.Clear();
            e.ClearBind();
        }

        /// <summary>
        /// Clears walls (floorBit 0x10) in the square of side 2*range+1 around (x,y), turning them
        /// into walkable floor with base chip 1 and empty upper layers. For example, range 1 at
        /// (10,10) converts x 9..11, y 9..11. The ring one cell outside (x 8 and 12, y 8 and 12)
        /// then gets chips recomputed to fit the new opening. Move data is refreshed for the
        /// enlarged square, WriteMoveDataEx is rerun, and the player is asked to reroute.
        /// </summary>
        public void RemoveWall(int x, int y, int range)
        {
            POINT point = new POINT();
            for (int i = y - range; i <= (y + range); i++)
            {
                for (int j = x - range; j <= (x + range); j++)
                {
                    point.Set(j, i);
                    if (point.InMapPoint() && (this.mapArray[point.x, point.y].floorBit == 0x10))
                    {
                        this.mapArray[point.x, point.y].floorBit = 1;
                        this.mapArray[point.x, point.y].isWalkBit = 1;
                        this.mapArray[point.x, point.y].baseMapChipId = 1;
                        this.mapArray[point.x, point.y].backMapChipId = 0;
                        this.mapArray[point.x, point.y].backFrontMapChipId = 0;
                        this.mapArray[point.x, point.y].frontMapChipId = 0;
                        MapChipManager.Instance.ChangeMapchipBase(point.x, point.y, this.mapArray[point.x, point.y].baseMapChipId);
                        MapChipManager.Instance.RemoveMapchipBack(point.x, point.y);
                        MapChipManager.Instance.RemoveMapchipBackFront(point.x, point.y);
                        MapChipManager.Instance.RemoveMapchipFront(point.x, point.y);
                        MiniMapManager.Instance.UpdateFloor(point.x, point.y, this.mapArray[point.x, point.y].floorBit);
                    }
                }
            }
            for (int i = y - range - 1; i <= (y + range + 1); i++)
            {
                int leftX = x - range - 1;
                point.Set(leftX, i);
                if (point.InMapPoint())
                {
                    this.baseWriteMapchipId(point.x, point.y);
                    MapChipManager.Instance.ChangeMapchipBase(point.x, point.y, this.mapArray[point.x, point.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(point.x, point.y, this.mapArray[point.x, point.y].backMapChipId);
                }
            }
            for (int i = y - range - 1; i <= (y + range + 1); i++)
            {
                int rightX = x + range + 1;
                point.Set(rightX, i);
                if (point.InMapPoint())
                {
                    this.baseWriteMapchipId(point.x, point.y);
                    MapChipManager.Instance.ChangeMapchipBase(point.x, point.y, this.mapArray[point.x, point.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(point.x, point.y, this.mapArray[point.x, point.y].backMapChipId);
                }
            }
            for (int i = x - range - 1; i <= (x + range + 1); i++)
            {
                int topY = y - range - 1;
                point.Set(i, topY);
                if (point.InMapPoint())
                {
                    this.baseWriteMapchipId(point.x, point.y);
                    MapChipManager.Instance.ChangeMapchipBase(point.x, point.y, this.mapArray[point.x, point.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(point.x, point.y, this.mapArray[point.x, point.y].backMapChipId);
                }
            }
            for (int i = x - range - 1; i <= (x + range + 1); i++)
            {
                int bottomY = y + range + 1;
                point.Set(i, bottomY);
                if (point.InMapPoint())
                {
                    this.baseWriteMapchipId(point.x, point.y);
                    MapChipManager.Instance.ChangeMapchipBase(point.x, point.y, this.mapArray[point.x, point.y].baseMapChipId);
                    MapChipManager.Instance.ChangeMapchipBack(point.x, point.y, this.mapArray[point.x, point.y].backMapChipId);
                }
            }
            // Every cell of the enlarged square is refreshed separately, because each
            // WriteMoveData call with a point only rewrites a 3x3 block.
            for (int i = y - range - 1; i <= (y + range + 1); i++)
            {
                for (int j = x - range - 1; j <= (x + range + 1); j++)
                {
                    point.Set(j, i);
                    if (point.InMapPoint())
                    {
                        this.WriteMoveData(point.x, point.y);
                    }
                }
            }
            this.WriteMoveDataEx();
            PlayerManager.Instance.IsRequiredReroute = true;
        }

        /// <summary>
        /// If targetPoint is one of the eight neighbours of nowPoint, adds the direction toward it
        /// to nowDirection and its inverse to targetDirection. This happens only when the attack
        /// mask (range for walkfly 1, direct otherwise) allows that direction and nowDirection
        /// lacks it. The bit test makes the additions act like bitwise OR, so repeated calls never
        /// double a bit.
        /// </summary>
        public void AddDirection(POINT nowPoint, int walkfly, POINT targetPoint, ref byte nowDirection, ref byte targetDirection)
        {
            for (int i = 0; i < 8; i++)
            {
                if ((nowPoint + DirectionHelper.dir8[i]).Equals(targetPoint))
                {
                    DIRECTION direction = DirectionHelper.CalcHeadToward(nowPoint, targetPoint);
                    if (walkfly == 1)
                    {
                        if (((this.mapArray[nowPoint.x, nowPoint.y].rangeAttackBit & ((byte)direction)) != 0) && ((nowDirection & ((byte)direction)) == 0))
                        {
                            nowDirection = (byte) (nowDirection + ((byte) direction));
                            targetDirection = (byte) (targetDirection + ((byte) DirectionHelper.InvertDirection(direction)));
                        }
                    }
                    else if (((this.mapArray[nowPoint.x, nowPoint.y].directAttackBit & ((byte)direction)) != 0) && ((nowDirection & ((byte)direction)) == 0))
                    {
                        nowDirection = (byte) (nowDirection + ((byte) direction));
                        targetDirection = (byte) (targetDirection + ((byte) DirectionHelper.InvertDirection(direction)));
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Floor cells (floorBit &amp; 1) get a random base chip from the stage's random table for
        /// chip 1 and lose their back chip. Other cells build an 8-bit index from their neighbours
        /// in AreaDiff order: each open neighbour (floorBit &amp; 1 or &amp; 2) adds 1 after a left
        /// shift, so the first neighbour lands in the top bit. For example, only the first and last
        /// open gives 0b10000001 = 129. The index selects an entry of ChipTable, which
        /// mapChipNoDataList turns into the back chip.
        /// </summary>
        private void baseWriteMapchipId(int x, int y)
        {
            if ((this.mapArray[x, y].floorBit & 1) != 0)
            {
                this.mapArray[x, y].baseMapChipId = this.baseGetMapChipNo(1, ref StageDataManager.Instance.mapchipNoDataDict[this.stageData.mapchipName].randomChipNoDataDict);
                this.mapArray[x, y].backMapChipId = 0;
            }
            else
            {
                int index = 0;
                for (int i = 0; i < 8; i++)
                {
                    index = index << 1;
                    int nextX = x + MapChipTableData.AreaDiff[i, 0];
                    int nextY = y + MapChipTableData.AreaDiff[i, 1];
                    if ((this.mapArray[nextX, nextY].floorBit & 1) != 0)
                    {
                        index++;
                    }
                    else if ((this.mapArray[nextX, nextY].floorBit & 2) != 0)
                    {
                        index++;
                    }
                }
                this.mapArray[x, y].backMapChipId = StageDataManager.Instance.mapchipNoDataDict[StageData.mapchipName].mapChipNoDataList[(short) MapChipTableData.ChipTable[index]];
            }
        }

        /// <summary>
        /// When the random table lists alternatives for the chip number, one of them is picked
        /// through RogueDataManager.Random.Lots; otherwise, and always for 0, the number is
        /// returned unchanged.
        /// </summary>
        private int baseGetMapChipNo(int mapChipNo, ref Dictionary<int, int[]> mapchipDict)
        {
            if ((mapChipNo != 0) && mapchipDict.ContainsKey(mapChipNo))
            {
                List<int> parameter = new List<int>(mapchipDict[mapChipNo]);
                return RogueDataManager.Random.Lots<int>(ref parameter, 1);
            }
            return mapChipNo;
        }

        public void MoveEnemy(EnemyClass e, int x, int y)
        {
            this.MoveEnemy(e, new POINT(x, y));
        }

        /// <summary>
        /// Returns the enemy on p from the game or PVP enemy manager, otherwise the player if it
        /// stands on p in the game scene, otherwise null. In the PVP scene the player is never
        /// reported.
        /// </summary>
        public CharacterData GetCharacterAt(POINT p)
        {
            CharacterData data = null;
            byte enemyNo = this.mapArray[p.x, p.y].enemyNo;
            if (enemyNo != 0)
            {
                if (Application.loadedLevelName == "03_Game")
                {
                    data = EnemyManager.Instance.enemyClasses[enemyNo];
                    return data;
                }
                data = PVPEngine.enemyManager.enemyClasses[enemyNo];
            }
            else if ((Application.loadedLevelName == "03_Game") && (PlayerManager.Instance.playerClass.position == p))
            {
                data = PlayerManager.Instance.playerClass;
            }
            return data;
        }

        /// <summary>
        /// The ref overloads test a cell directly; the POINT overloads below add the bounds check
        /// and, for the "Now" variants, exclude the player's cell.
        /// </summary>
        public bool FloorIsAnywhere(ref RogueLib.MAP.FLOOR cell)
        {
            return true;
        }

        /// <summary>
        /// True for a walkable corridor or door cell without an enemy; room interiors never
        /// qualify.
        /// </summary>
        public bool FloorIsOnewayable(ref RogueLib.MAP.FLOOR cell)
        {
            return ((this.FloorIsWalkable(ref cell) && ((cell.roomNo == 0) || (cell.isDoorBit == 1))) && (cell.enemyNo == 0));
        }

        public bool FloorIsWalkable(ref RogueLib.MAP.FLOOR cell)
        {
            return (cell.walkMoveBit != 0);
        }

        public bool FloorIsFlyable(ref RogueLib.MAP.FLOOR cell)
        {
            return (cell.flyMoveBit != 0);
        }

        /// <summary>
        /// "Now" means currently free: the terrain allows it and no enemy occupies it.
        /// </summary>
        public bool FloorIsWalkableNow(ref RogueLib.MAP.FLOOR cell)
        {
            return (this.FloorIsWalkable(ref cell) && (cell.enemyNo == 0));
        }

        public bool FloorIsFlyableNow(ref RogueLib.MAP.FLOOR cell)
        {
            return (this.FloorIsFlyable(ref cell) && (cell.enemyNo == 0));
        }

        public bool FloorIsTeleportable(ref RogueLib.MAP.FLOOR cell)
        {
            return (cell.isTeleportBit != 0);
        }

        public bool FloorIsAisle(ref RogueLib.MAP.FLOOR cell)
        {
            return ((cell.roomNo == 0) || (cell.isDoorBit != 0));
        }

        public bool FloorIsRoom(ref RogueLib.MAP.FLOOR cell)
        {
            return (cell.roomNo != 0);
        }

        /// <summary>
        /// Bounds check against the whole array; the POINT predicates use it so that neighbours off
        /// the map simply fail instead of throwing.
        /// </summary>
        private bool inner(POINT p)
        {
            return (((p.x >= 0) && (p.y >= 0)) && ((p.x < MAP_WIDTH) && (p.y < MAP_HEIGHT)));
        }

        /// <summary>
        /// Chooses the game-scene player or the PVP player depending on the loaded scene.
        /// </summary>
        private bool onPlayer(POINT p)
        {
            if (Application.loadedLevelName == "03_Game")
            {
                return (p == PlayerManager.Instance.playerClass.position);
            }
            return (p == PVPEngine.playerManager.playerClass.position);
        }

        public bool FloorIsAnywhere(POINT p)
        {
            return true;
        }

        /// <summary>
        /// The POINT forms below all follow the same pattern: bounds check first, then the matching
        /// ref test on the cell.
        /// </summary>
        public bool FloorIsOnewayable(POINT p)
        {
            return (this.inner(p) && this.FloorIsOnewayable(ref this.mapArray[p.x, p.y]));
        }

        public bool FloorIsWalkable(POINT p)
        {
            return (this.inner(p) && this.FloorIsWalkable(ref this.mapArray[p.x, p.y]));
        }

        public bool FloorIsWalkableNow(POINT p)
        {
            return (this.inner(p) && (!this.onPlayer(p) && this.FloorIsWalkableNow(ref this.mapArray[p.x, p.y])));
        }

        public bool FloorIsFlyable(POINT p)
        {
            return (this.inner(p) && this.FloorIsFlyable(ref this.mapArray[p.x, p.y]));
        }

        public bool FloorIsFlyableNow(POINT p)
        {
            return (this.inner(p) && (!this.onPlayer(p) && this.FloorIsFlyableNow(ref this.mapArray[p.x, p.y])));
        }

        public bool FloorIsTeleportable(POINT p)
        {
            return (this.inner(p) && this.FloorIsTeleportable(ref this.mapArray[p.x, p.y]));
        }

        public bool FloorIsAisle(POINT p)
        {
            return (this.inner(p) && this.FloorIsAisle(ref this.mapArray[p.x, p.y]));
        }

        public bool FloorIsRoom(POINT p)
        {
            return (this.inner(p) && this.FloorIsRoom(ref this.mapArray[p.x, p.y]));
        }

        /// <summary>
        /// Static terrain test that ignores occupants; MoveEnemy uses it to decide whether a
        /// destination needs replacing.
        /// </summary>
        public Predicate<POINT> FloorIsMovable(WALKFLY flag)
        {
            if (flag == WALKFLY.FLY)
            {
                return new Predicate<POINT>(this.FloorIsFlyable);
            }
            return new Predicate<POINT>(this.FloorIsWalkable);
        }

        /// <summary>
        /// Like FloorIsMovable, but it also excludes cells held by an enemy or the player, which is
        /// what a search for a free standing spot needs.
        /// </summary>
        public Predicate<POINT> FloorIsMovableNow(WALKFLY flag)
        {
            if (flag == WALKFLY.FLY)
            {
                return new Predicate<POINT>(this.FloorIsFlyableNow);
            }
            return new Predicate<POINT>(this.FloorIsWalkableNow);
        }

        /// <summary>
        /// Builds a step-cost function for PathFinder: 1 for a permitted step, 0x270f (9999)
        /// otherwise. Unless slantAnywhere, a diagonal step additionally needs the source cell's
        /// flyMoveBit to contain the step's direction bit, whichever predicate is wrapped. The
        /// destination must then satisfy the predicate.
        /// </summary>
        public PathFinder.Stepable MakeWalkableFunc(Predicate<POINT> predicate, bool slantAnywhere = false)
        {
            return (delegate (POINT from, POINT to) {
                if ((!slantAnywhere && (from.x != to.x)) && ((from.y != to.y) && ((this.mapArray[from.x, from.y].flyMoveBit & ((byte) (to - from).ToDir())) == 0)))
                {
                    return 0x270f;
                }
                if (!predicate(to))
                {
                    return 0x270f;
                }
                return 1;
            });
        }

        /// <summary>
        /// Corridor-and-door-only routing with diagonal checks.
        /// </summary>
        public PathFinder.Stepable StepOnewayable()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsOnewayable), false);
        }

        public PathFinder.Stepable StepWalkable()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsWalkable), false);
        }

        public PathFinder.Stepable StepFlyable()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsFlyable), false);
        }

        public PathFinder.Stepable StepWalkableNow()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsWalkableNow), false);
        }

        public PathFinder.Stepable StepFlyableNow()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsFlyableNow), false);
        }

        /// <summary>
        /// The throwable variants skip the diagonal mask check and test only the destination
        /// against the fly predicate.
        /// </summary>
        public PathFinder.Stepable StepThrowable()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsFlyable), true);
        }

        public PathFinder.Stepable StepThrowableNow()
        {
            return this.MakeWalkableFunc(new Predicate<POINT>(this.FloorIsFlyableNow), true);
        }

        /// <summary>
        /// Stored in exObjectList and emptied by Reset. Every field uses the ObscuredInt or
        /// ObscuredString types from the imported CodeStage.AntiCheat library.
        /// </summary>
        public struct EXOBJECT
        {
            public ObscuredInt id;
            public ObscuredInt x;
            public ObscuredInt y;
            public ObscuredInt adjx;
            public ObscuredInt adjy;
            public ObscuredString json;
            public ObscuredString genType;
            public ObscuredString luaName;
            public ObscuredString objName;
            public ObscuredString name;
        }

        /// <summary>
        /// Matches the ref-cell signature of the FloorIs* overloads that take a FLOOR.
        /// </summary>
        public delegate bool FloorPredicate(ref RogueLib.MAP.FLOOR cell);

        /// <summary>
        /// The value type of roomLotsCountDict, with one counter each for enemy, item and trap per
        /// room number.
        /// </summary>
        public struct LotsCount
        {
            public int enemy;
            public int item;
            public int trap;
        }
    }
}
