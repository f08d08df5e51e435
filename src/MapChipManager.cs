/*
 * Draws a scrolling window of map chips around the player, building NGUI sprite objects from pools
 * and keeping them in step with the tile data held by MapManager. Move loads the stage texture and
 * then, in its callback, rebuilds the pools, draws the 9 by 11 window around the player and snaps
 * the root panel to it. TweenMove draws only the tiles that are newly visible and tweens the root
 * panel, and EndMapMove then returns tiles outside the new window to the pools. Every placed chip
 * is recorded in mapUseObjects by tile and layer, and that grid is what the draw, change, remove
 * and release methods use to find and return objects. Update drives the chip animations from one
 * shared timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RogueLib;
using PellevoLib.CS;

/// <summary>
/// Singleton component; the other managers reach it through the singleton base's Instance.
/// </summary>
public class MapChipManager : SingletonMonoBehaviour<MapChipManager>
{
    // Viewport point
    /// <summary>
    /// 
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][o][o][o][o][o][．][．][．]
    /// [．][．][o][o][@][o][o][．][．][．]
    /// [．][．][o][o][o][o][o][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// [．][．][．][．][．][．][．][．][．]
    /// 
    /// </summary>
    public const int VIEW_MAP_WIDTH = 9;        //表示する横タイル数
    public const int VIEW_MAP_HEIGHT = 11;      //表示する縦タイル数
    /// <summary>
    /// Offsets from the player's tile to the top-left tile of the view, which put the player at
    /// column 4 of 0..8 and row 5 of 0..10; a player at (10,10) gives a window over columns 6..14
    /// and rows 5..15.
    /// </summary>
    public const int VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X = -4;
    public const int VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y = -5;
    /// <summary>
    /// rootPanel is the panel whose local position is set or tweened to scroll the map; the base,
    /// back, front, debug and mask objects are parented under the other panels.
    /// </summary>
    public GameObject rootPanel;
    public GameObject basePanel;
    public GameObject backPanel;
    public GameObject frontPanel;
    public GameObject debugPanel;
    public GameObject maskPanel;

    // Prefab
    private GameObject mapBasePrefab;
    private GameObject mapBackFrontPrefab;
    private GameObject mapMaskPrefab;

    /// <summary>
    /// Pools of chip objects keyed by the instance ID of the prefab they were cloned from, so
    /// getMapPoolObject can find the list for a prefab; an object counts as free while it is
    /// inactive in the hierarchy.
    /// </summary>
    Dictionary<int, List<GameObject>> mapPoolObjects = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Pool of mask chip objects, free under the same inactive rule.
    /// </summary>
    List<GameObject> maskPoolObjects = new List<GameObject>();
    /// <summary>
    /// Atlas objects instantiated by LoadPrefab, destroyed when LoadPrefab runs again.
    /// </summary>
    List<GameObject> bufferObject = new List<GameObject>();

    private UIAtlas mapBaseAtlas;
    private UIAtlas mapBackFrontAtlas;
    private bool isMoveing;
    private int playerX;
    private int playerY;
    /// <summary>
    /// Objects placed at each tile, indexed [x, y, slot]: 0 base, 1 back-back, 2 back-front, 3
    /// front, 4 debug marker, 5 mask; a null slot means nothing is drawn there.
    /// </summary>
    private GameObject[,,] mapUseObjects = new GameObject[MapManager.MAP_WIDTH + 1, MapManager.MAP_HEIGHT + 1, 5 + 1];

    private int roomNo;
    private float timer;
    /// <summary>
    /// Cache key of the texture currently held, empty while none is held; it decides whether a load
    /// can be skipped and what is released.
    /// </summary>
    private string loadedTextureName = string.Empty;
    private bool isLoadedTexture;
    private Texture loadedTexture;

    /// <summary>
    /// ローカル位置を取得
    /// </summary>
    /// <value>ローカル位置</value>
    public Vector2 LocalPosition
    {
        // Returns the x and y of the root panel's local position, which is (-100 * playerX, 100 *
        // playerY) once a move has finished.
        get
        {
            Vector3 pos = rootPanel.transform.localPosition;
            return new Vector2(pos.x, rootPanel.transform.localPosition.y);
        }
    }

    public bool Moveing
    {
        get { return isMoveing; }
    }

    /// <summary>
    /// マップ初期化
    /// </summary>
    public void Move(int x, int y, int roomNo)
    {
        // Stores the player's tile and room for the callback, which reads them once the texture is
        // ready.
        playerX = x;
        playerY = y;
        this.roomNo = roomNo;
        isMoveing = false;
        // The callback may run at once, inside this call, when the texture is already cached, or
        // later when an asynchronous load ends.
        LoadCacheTextureAync(MapManager.Instance.StageData.textureName, OnEndLoadedMapTexture);
    }

    /// <summary>
    /// マップテクスチャ読み込み終了イベント
    /// </summary>
    private void OnEndLoadedMapTexture()
    {
        // Rebuilds every pool before drawing, so all chips from the previous map are destroyed and
        // the whole window is drawn again.
        LoadPrefab(MapManager.Instance.StageData.textureName);
        DrawMapForCenter(playerX, playerY);
        // The initial mask is drawn only in the scene named "03_Game", and only when the engine
        // reports a mask type other than None.
        if (Application.loadedLevelName == "03_Game" && RogueEngine.Instance.GetMapMaskType() != (int)MapMaskType.None)
        {
            DrawMapForCenterMask(playerX, playerY, roomNo);
        }
        // Each tile is 100 units; moving the root by the negative player position keeps the
        // player's tile at the panel origin, so a player at (10,10) gives (-1000, 1000).
        rootPanel.transform.localPosition = new Vector3(playerX * -100f, playerY * 100);
    }

    /// <summary>
    /// プレイヤー移動 ( TWEENパネルシフト版 )
    /// </summary>
    public void TweenMove(int x, int y, int roomNo, float duration, GameObject targetGameObject)
    {
        // Only tiles that have no base chip yet are added here, so the old tiles stay visible
        // while the panel slides; EndMapMove removes the ones left outside afterwards.
        playerX = x;
        playerY = y;
        DrawMapForMove(playerX, playerY);
        if (RogueEngine.Instance.GetMapMaskType() != (int)MapMaskType.None)
        {
            DrawMapForMoveMask(playerX, playerY, roomNo);
        }
        isMoveing = true;
        // The tween starts from the panel's current position, so a move that starts before the
        // last one ended continues from wherever the panel is.
        TweenPositionInt tw = rootPanel.GetComponent<TweenPositionInt>();
        tw.from = rootPanel.transform.localPosition;
        tw.to = new Vector3(playerX * -100f, playerY * 100);
        tw.duration = duration;
        tw.ResetToBeginning();
        tw.PlayForward();
    }

    /// <summary>
    /// マップ移動終了
    /// </summary>
    public void EndMapMove()
    {
        //画面外の要素を削除
        DrawMapForMoveEnd(playerX, playerY);
        // Cleared only after out-of-view chips have been returned to the pools.
        isMoveing = false;
    }

    private void Update()
    {
        // The shared timer advances by frame time scaled by the "TimeScale.MapChipAnimation" speed
        // value, and every active chip gets the same value so animations stay in phase.
        timer += Time.deltaTime * Singleton<GameManagerParam>.Instance.SpeedValue["TimeScale.MapChipAnimation"];
        foreach (var item in mapPoolObjects)
        {
            int cnt = item.Value.Count;
            for (int i = 0; i < cnt; i++)
            {
                // Only active chips are updated; inactive ones are free pool entries. Mask objects
                // are not in mapPoolObjects and get no update.
                if (item.Value[i].activeInHierarchy)
                {
                    item.Value[i].GetComponent<MapChipObject>().OnUpdate(timer);
                }
            }
        }
    }

    private void OnDestroy()
    {
        // Releases the cached texture held by this manager when the object is destroyed.
        if (loadedTextureName != string.Empty)
        {
            FileManager.CacheManager.Release(loadedTextureName);
        }

    }

    public bool IsLoadedTexture
    {
        get { return isLoadedTexture; }
    }
    /// <summary>
    /// 指定したマップテクスチャをロード
    /// </summary>
    /// <param name="textureName">使用するマップテクスチャをセット</param>
    public void LoadCacheTextureAync(string textureName, Action onEndAction)
    {

        // Reset first so IsLoadedTexture reads false while a load is in flight.
        isLoadedTexture = false;
        //既にキャッシュしている場合は何もしない
        if (textureName == loadedTextureName)
        {

            // Same name as the held texture, so the callback runs at once without loading.
            isLoadedTexture = true;
            onEndAction();
            return;
        }
        // The previous texture is released before the new one is requested, so only one map
        // texture is held at a time.
        if (loadedTextureName != string.Empty)
        {
            FileManager.CacheManager.Release(loadedTextureName);
        }
        // The bundle name is the texture name plus ".unity3d"; on success the file is decoded,
        // added to the cache under the texture name and then the callback runs.
        FileManager.FileLoader.LoadAsync(textureName + ".unity3d", (loadedfile) =>
        {
            // On failure a stream load of the ".unity3d.bytes" name is tried; in that branch the
            // callback runs whether or not the second load succeeds, and loadedTextureName changes
            // only if it does.
            if (loadedfile != null && (!loadedfile.IsLoadError))
            {
                //	成功時に
                FileManager.FileManager.Decode(loadedfile);
                FileManager.CacheManager.Add(loadedfile, textureName);
                loadedTextureName = textureName;

                isLoadedTexture = true;
                onEndAction();
            }
            else
            {
                //	失敗時に
                FileManager.FileLoader.LoadStreamAsync(textureName + ".unity3d.bytes", (loadedfile2) =>
                {
                    if (loadedfile2 != null && (!loadedfile2.IsLoadError))
                    {
                        //	成功時に
                        FileManager.FileManager.Decode(loadedfile2);
                        FileManager.CacheManager.Add(loadedfile2, textureName);
                        loadedTextureName = textureName;
                    }

                    // Set even after a failed fallback, so IsLoadedTexture means the load
                    // finished, not that a texture is present.
                    isLoadedTexture = true;
                    onEndAction();
                });
            }
        });
    }

    /// <summary>
    /// Prefabを作成
    /// </summary>
    public void LoadPrefab(string textureName)
    {
        //アニメーションチップの削除。
        for (int y = 0; y <= MapManager.MAP_HEIGHT; ++y)
        {
            for (int x = 0; x <= MapManager.MAP_WIDTH; ++x)
            {
                // Clears all six slots, debug and mask included, because the pooled objects they
                // point to are destroyed below.
                for (int i = 0; i < 6; ++i)
                {
                    mapUseObjects[x, y, i] = null;
                }
            }
        }

        // --プールをクリア--
        //NGUIプールオブジェクト
        foreach (var pObj in mapPoolObjects)
        {
            int cnt = pObj.Value.Count;
            for (int i = 0; i < cnt; i++)
            {
                Destroy(pObj.Value[i]);
            }
        }
        // The dictionary is emptied too, so createMapPool below makes new lists for each prefab.
        mapPoolObjects.Clear();
        for (int i = 0; i < maskPoolObjects.Count; i++)
        {
            Destroy(maskPoolObjects[i]);
        }
        maskPoolObjects.Clear();

        // Create Prefab
        FileManager.IFile file = FileManager.CacheManager.Find(textureName);
        // If the texture is not in the cache, loadedTexture keeps its previous value.
        if (file != null)
        {
            loadedTexture = FileManager.FileManager.FindAssetObject(file, typeof(Texture2D), true) as Texture;
        }
        // A missing texture is only logged; the atlases below still get whatever loadedTexture
        // holds, possibly null.
        if (loadedTexture == null)
        {
            Debug.Log("not found texture : " + textureName);
        }
        // Destroys the atlas instances made by the previous call before new ones are made.
        for (int i = 0; i < bufferObject.Count; i++)
        {
            Destroy(bufferObject[i]);
            bufferObject[i] = null;
        }
        bufferObject.Clear();
        //プレハブ
        if (mapBasePrefab == null)
        {
            // The base prefab is loaded once and reused on later calls.
            mapBasePrefab = Resources.Load("Map/MapChipBackFront", typeof(GameObject)) as GameObject;
        }
        // ベースレイヤープールオブジェクト
        GameObject mapBaseAtlasPrefab = Resources.Load("Map/MapChip/MapChipAtlas2", typeof(GameObject)) as GameObject;
        if (mapBaseAtlasPrefab == null)
        {
            Debug.Log("not found prefab : MapChip/MapChipAtlas1");
        }
        // Each atlas is a fresh instance per load, so the per-map texture set below does not touch
        // the prefab asset.
        mapBaseAtlasPrefab = Instantiate(mapBaseAtlasPrefab) as GameObject;
        bufferObject.Add(mapBaseAtlasPrefab);
        mapBaseAtlas = mapBaseAtlasPrefab.GetComponent<UIAtlas>();
        // The material is copied before its texture is replaced, so the shared material of the
        // atlas prefab keeps its own texture.
        mapBaseAtlas.spriteMaterial = new Material(mapBaseAtlas.spriteMaterial);
        mapBaseAtlas.spriteMaterial.mainTexture = loadedTexture;

        // Fills the pool for the base prefab with 120 inactive chips so a full 9 by 11 window (99
        // tiles) needs no new instances.
        createMapPool(mapBasePrefab, mapBaseAtlas, 120);

        // オブジェクトレイヤープールオブジェクト
        if (mapBackFrontPrefab == null)
        {
            mapBackFrontPrefab = Resources.Load("Map/MapChipBackFront", typeof(GameObject)) as GameObject;
        }
        GameObject mapAtlasPrefab = Resources.Load("Map/MapChip/MapChipAtlas2", typeof(GameObject)) as GameObject;
        if (mapAtlasPrefab == null)
        {
            Debug.Log("not found prefab : MapChip/MapChipAtlas2");
        }
        mapAtlasPrefab = Instantiate(mapAtlasPrefab) as GameObject;
        bufferObject.Add(mapAtlasPrefab);
        mapBackFrontAtlas = mapAtlasPrefab.GetComponent<UIAtlas>();
        mapBackFrontAtlas.spriteMaterial = new Material(mapBackFrontAtlas.spriteMaterial);
        mapBackFrontAtlas.spriteMaterial.mainTexture = loadedTexture;

        // Each call adds 120 more inactive chips to the same list, keyed by the back-front
        // prefab's instance ID, since createMapPool appends to an existing list.
        createMapPool(mapBackFrontPrefab, mapBackFrontAtlas, 120);
        createMapPool(mapBackFrontPrefab, mapBackFrontAtlas, 120);
        createMapPool(mapBackFrontPrefab, mapBackFrontAtlas, 120);

        // マスク
        mapMaskPrefab = Resources.Load("Map/MapChipMask", typeof(GameObject)) as GameObject;
        // The mask prefab is reloaded on every call and the mask pool is rebuilt with 120 inactive
        // objects.
        createMaskPool(120);
    }

    /// <summary>
    /// マップチップをクリア
    /// </summary>
    public void ClearMap()
    {
        // Returns every chip and mask to the pools without destroying them, unlike LoadPrefab.
        releaseAll();
    }

    /// <summary>
    /// マップを表示
    /// </summary>
    public void DrawMapForCenter(int centerX, int centerY)
    {
        // 一番左上の座標を算出
        centerX += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X;
        // Shifts the player tile to the top-left of the window, then draws all four layers for
        // every in-map tile; it does not clear earlier chips first.
        centerY += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y;
        int chipNo;
        GameObject obj;

        // Any exception ends the drawing silently; chips drawn before it stay active.
        try
        {
            MapManager manager = MapManager.Instance;
            for (int y = centerY; y < centerY + VIEW_MAP_HEIGHT; y++)
            {
                for (int x = centerX; x < centerX + VIEW_MAP_WIDTH; x++)
                {
                    // Tiles outside the map array are skipped, so near an edge fewer than 99 tiles
                    // are drawn.
                    if (!POINTHelper.InMapArray(x, y)) continue;
                    // ベースマップ
                    chipNo = manager.mapArray[x, y].baseMapChipId;
                    // The base layer is always drawn, even when its chip ID is 0; the other three
                    // layers are drawn only for non-zero IDs.
                    obj = loadMapChipBase(ref x, ref y, ref chipNo);
                    if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                    {
                        obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                    }
                    // Each chip is activated right after loading; getMapPoolObject hands out the
                    // first inactive object, so an unactivated chip would be handed out again for
                    // the next layer.
                    obj.SetActive(true);

                    // オブジェクト
                    chipNo = manager.mapArray[x, y].backMapChipId;
                    // A chip ID of 0 places no object, so that layer's slot for the tile stays
                    // null.
                    if (chipNo != 0)
                    {
                        obj = loadMapChipBackBack(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);
                    }
                    chipNo = manager.mapArray[x, y].backFrontMapChipId;
                    if (chipNo != 0)
                    {
                        obj = loadMapChipBackFront(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);
                    }
                    chipNo = manager.mapArray[x, y].frontMapChipId;
                    if (chipNo != 0)
                    {
                        obj = loadMapChipFront(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// マップを表示
    /// </summary>
    public void DrawMapForCenterMask(int centerX, int centerY, int roomNo)
    {
        // 一番左上の座標を算出
        centerX += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X;
        // Draws mask chips for the window using the mask pattern of the given room.
        centerY += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y;
        // 部屋外では全マスク解除
        if (roomNo == 0)
        {
            // Room number 0 clears every mask and draws none.
            releaseMaskObject();
            return;
        }

        int maskId, maskKey;
        GameObject maskObj;
        MapManager manager = MapManager.Instance;
        for (int y = centerY; y < centerY + VIEW_MAP_HEIGHT; y++)
        {
            for (int x = centerX; x < centerX + VIEW_MAP_WIDTH; x++)
            {
                if (!POINTHelper.InMapArray(x, y)) continue;

                // マスク描画
                maskId = 0;
                // Pattern key packs the tile into one integer as y * 128 + x; tile (6,5) gives
                // 646. Tiles without an entry use mask ID 0.
                maskKey = y * 128 + x;
                if (manager.roomDict[roomNo].maskPattern.ContainsKey(maskKey))
                {
                    maskId = manager.roomDict[roomNo].maskPattern[maskKey];
                }
                // A mask ID of 5 places no mask chip at that tile.
                if (maskId != 5)
                {
                    maskObj = loadMapChipMask(ref x, ref y, ref maskId);
                    maskObj.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// マップを画面移動表示
    /// </summary>
    public void DrawMapForMove(int moveX, int moveY)
    {
        // プレイヤーの座標から、画面移動差分
        moveX += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X;
        // Works like DrawMapForCenter without the try/catch, but draws a tile only when its base
        // slot is empty, so tiles still shown from before the move are left as they are.
        moveY += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y;

        // 実際の座標
        int chipNo;
        GameObject obj;
        MapManager manager = MapManager.Instance;
        // (メモ)先にベースマップを描画
        for (int y = moveY; y < moveY + VIEW_MAP_HEIGHT; y++)
        {
            for (int x = moveX; x < moveX + VIEW_MAP_WIDTH; x++)
            {
                // The base slot decides for all four layers: a tile whose base chip exists is
                // skipped whole, even if its other layers are empty.
                if (!POINTHelper.InMapArray(x, y)) continue;

                //新規で追加する座標だけ追加する
                if (findBaseMapObject(ref x, ref y) == null)
                {

                    // ベースマップ
                    chipNo = manager.mapArray[x, y].baseMapChipId;
                    obj = loadMapChipBase(ref x, ref y, ref chipNo);
                    if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                    {
                        obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                    }
                    obj.SetActive(true);

                    // オブジェクト
                    chipNo = manager.mapArray[x, y].backMapChipId;

                    if (chipNo != 0)
                    {
                        obj = loadMapChipBackBack(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);

                    }
                    chipNo = manager.mapArray[x, y].backFrontMapChipId;
                    if (chipNo != 0)
                    {
                        obj = loadMapChipBackFront(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);

                    }
                    chipNo = manager.mapArray[x, y].frontMapChipId;
                    if (chipNo != 0)
                    {
                        obj = loadMapChipFront(ref x, ref y, ref chipNo);
                        if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                        {
                            obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                        }
                        obj.SetActive(true);
                    }

                }
            }
        }
    }

    /// <summary>
    /// マップを表示
    /// </summary>
    public void DrawMapForMoveMask(int moveX, int moveY, int roomNo)
    {
        // プレイヤーの座標から、画面移動差分
        moveX += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X;
        // Mask counterpart of DrawMapForMove: a tile gets a mask only if slot 5 is empty, and room
        // 0 clears all masks.
        moveY += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y;
        // 部屋外では全マスク解除
        if (roomNo == 0)
        {
            releaseMaskObject();
            return;
        }

        int maskId, maskKey;
        GameObject maskObj;
        MapManager manager = MapManager.Instance;
        for (int y = moveY; y < moveY + VIEW_MAP_HEIGHT; y++)
        {
            for (int x = moveX; x < moveX + VIEW_MAP_WIDTH; x++)
            {
                // With mask ID 5 nothing is placed, so slot 5 stays null and the tile is looked up
                // again on the next move.
                if (!POINTHelper.InMapArray(x, y)) continue;
                //新規で追加する座標だけ追加する
                if (findMaskObject(ref x, ref y) == null)
                {
                    // マスク描画
                    maskId = 0;
                    maskKey = y * 128 + x;
                    if (manager.roomDict[roomNo].maskPattern.ContainsKey(maskKey))
                    {
                        maskId = manager.roomDict[roomNo].maskPattern[maskKey];
                    }
                    if (maskId != 5)
                    {
                        maskObj = loadMapChipMask(ref x, ref y, ref maskId);
                        maskObj.SetActive(true);
                    }

                }
            }
        }
    }


    /// <summary>
    /// マップを画面移動終了
    /// </summary>
    public void DrawMapForMoveEnd(int centerX, int centerY)
    {
        // 一番左上の座標を算出
        centerX += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_X;
        // Converts the player tile to the window's top-left before releasing.
        centerY += VIEW_PLAYER_TO_LEFTTOP_CORRECTION_Y;

        // With the player at (10,10) this passes (6,5) and (15,16): rows 0..4 are cleared, rows
        // 5..16 lose columns 0..5 and columns 16 and up, and rows from 17 are cleared.
        releaseRange(centerX, centerY, centerX + VIEW_MAP_WIDTH, centerY + VIEW_MAP_HEIGHT);
    }


    /// <summary>
    /// 指定座標のワンショットアニメーションを再生
    /// </summary>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    public void DrawOneshotAnimation(int x, int y)
    {
        // First plays the event animation on the chips drawn at (x, y), then writes the last
        // frame's ID into the tile data, so later redraws show the end state.
        int baseId, animationId;
        GameObject findMapChip;
        MapManager manager = MapManager.Instance;

        foreach (var pObj in mapPoolObjects)
        {
            int cnt = pObj.Value.Count;
            for (int i = 0; i < cnt; i++)
            {
                findMapChip = pObj.Value[i];
                // Looks at every active pooled chip and picks those at (x, y) whose base chip ID
                // has an event animation entry.
                if (findMapChip.activeInHierarchy &&
                    findMapChip.activeSelf &&
                    findMapChip.GetComponent<MapChipBase>().isPosition(ref x, ref y))
                {
                    //アニメーションをチェック
                    baseId = findMapChip.GetComponent<MapChipBase>().baseMapChipId;
                    if (manager.mapEventAnimationData.animationChipDataDict.ContainsKey(baseId))
                    {
                        // The last element of the frame list is passed as the final frame; for a
                        // list {12, 13, 14} this is 14.
                        animationId = manager.mapEventAnimationData.animationChipDataDict[baseId][manager.mapEventAnimationData.animationChipDataDict[baseId].Length - 1];
                        findMapChip.GetComponent<MapChipObject>().PlayOneshotAnimationMapChip(
                            manager.mapEventAnimationData.animationChipDataDict[baseId],
                            animationId);
                    }
                }
            }
        }

        //アニメーションチップの更新。
        baseId = MapManager.Instance.mapArray[x, y].baseMapChipId;
        // Each layer whose ID has an event animation gets that list's last ID in mapArray; ID 0 is
        // left alone.
        if (baseId != 0 && manager.mapEventAnimationData.animationChipDataDict.ContainsKey(baseId))
        {
            animationId = manager.mapEventAnimationData.animationChipDataDict[baseId][manager.mapEventAnimationData.animationChipDataDict[baseId].Length - 1];
            MapManager.Instance.mapArray[x, y].baseMapChipId = animationId;
        }
        baseId = MapManager.Instance.mapArray[x, y].backMapChipId;
        if (baseId != 0 && manager.mapEventAnimationData.animationChipDataDict.ContainsKey(baseId))
        {
            animationId = manager.mapEventAnimationData.animationChipDataDict[baseId][manager.mapEventAnimationData.animationChipDataDict[baseId].Length - 1];
            MapManager.Instance.mapArray[x, y].backMapChipId = animationId;
        }
        baseId = MapManager.Instance.mapArray[x, y].backFrontMapChipId;
        if (baseId != 0 && manager.mapEventAnimationData.animationChipDataDict.ContainsKey(baseId))
        {
            animationId = manager.mapEventAnimationData.animationChipDataDict[baseId][manager.mapEventAnimationData.animationChipDataDict[baseId].Length - 1];
            MapManager.Instance.mapArray[x, y].backFrontMapChipId = animationId;
        }
        baseId = MapManager.Instance.mapArray[x, y].frontMapChipId;
        if (baseId != 0 && manager.mapEventAnimationData.animationChipDataDict.ContainsKey(baseId))
        {
            animationId = manager.mapEventAnimationData.animationChipDataDict[baseId][manager.mapEventAnimationData.animationChipDataDict[baseId].Length - 1];
            MapManager.Instance.mapArray[x, y].frontMapChipId = animationId;
        }
    }

    // Pool Method

    private void createMapPool(GameObject prefab, UIAtlas atlas, Int32 count)
    {
        // Adds count inactive clones of the prefab to its pool, creating the list on first use; an
        // existing list is added to, not replaced.
        int instanceId = prefab.GetInstanceID();

        if (!mapPoolObjects.ContainsKey(instanceId))
        {
            mapPoolObjects.Add(instanceId, new List<GameObject>());
        }

        List<GameObject> objsPool = mapPoolObjects[instanceId];

        GameObject obj = null;
        for (int i = 0; i < count; i++)
        {
            // Each clone is parented to this manager and given the atlas, then deactivated so it
            // counts as free.
            obj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            obj.transform.parent = transform;
            obj.GetComponent<UISprite>().atlas = atlas;
            obj.SetActive(false);
            objsPool.Add(obj);
        }
    }

    private void createMaskPool(int count)
    {
        // Adds count inactive mask objects; mapMaskPrefab must be loaded first, as LoadPrefab
        // does.
        GameObject obj = null;
        for (int i = 0; i < count; i++)
        {
            obj = (GameObject)Instantiate(mapMaskPrefab, Vector3.zero, Quaternion.identity);
            obj.transform.parent = transform;
            obj.SetActive(false);
            maskPoolObjects.Add(obj);
        }
    }

    /// <summary>
    /// 指定した座標からベースマップを検索
    /// </summary>
    /// <returns>一致したGameObject、なければnull</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    private GameObject findBaseMapObject(ref int x, ref int y)
    {
        // Slot 0 holds the base chip; a non-null result means the tile is already drawn.
        return mapUseObjects[x, y, 0];
    }

    /// <summary>
    /// 指定した座標からマスクを検索
    /// </summary>
    /// <returns>一致したGameObject、なければnull</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    private GameObject findMaskObject(ref int x, ref int y)
    {
        // Slot 5 holds the mask chip for the tile.
        return mapUseObjects[x, y, 5];
    }

    private GameObject getMapPoolObject(GameObject prefab, UIAtlas atlas)
    {
        // Returns the first inactive object in the prefab's pool, or makes and adds a new one when
        // all are in use. The dictionary lookup throws if no pool exists for the prefab, so
        // LoadPrefab must have run.
        int instanceId = prefab.GetInstanceID();
        int count = mapPoolObjects[instanceId].Count;

        for (int i = 0; i < count; i++)
        {
            if (!mapPoolObjects[instanceId][i].activeInHierarchy)
            {
                return mapPoolObjects[instanceId][i];
            }
        }


        // Growth path: the new object is returned still inactive, so the caller must activate it,
        // as for pooled ones.
        GameObject obj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
        obj.transform.parent = transform;
        obj.GetComponent<UISprite>().atlas = atlas;
        obj.SetActive(false);
        mapPoolObjects[instanceId].Add(obj);
        return obj;
    }

    private GameObject getMaskPoolObject()
    {
        // Same first-inactive rule as getMapPoolObject, for the mask pool.
        int count = maskPoolObjects.Count;

        for (int i = 0; i < count; i++)
        {
            if (!maskPoolObjects[i].activeInHierarchy)
            {
                return maskPoolObjects[i];
            }
        }

        GameObject obj = (GameObject)Instantiate(mapMaskPrefab, Vector3.zero, Quaternion.identity);
        obj.transform.parent = transform;
        obj.SetActive(false);
        maskPoolObjects.Add(obj);
        return obj;
    }

    // Load functions

    /// <summary>
    /// マップチップを生成
    /// </summary>
    /// <returns>生成したGameObject</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    /// <param name="chipNo">チップナンバー</param>
    private GameObject loadMapChipBase(ref int x, ref int y, ref int chipNo)
    {
        // Takes a base chip from the pool, moves it under the base panel, loads the chip at the
        // base depth and records it in slot 0 of the tile.
        GameObject obj = getMapPoolObject(mapBasePrefab, mapBaseAtlas);
        obj.transform.parent = basePanel.transform;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<MapChipObject>().LoadMapChipBase(ref x, ref y, ref chipNo, (int)MapChipLayerDepth.Base);
        // Recording the chip here is what lets findBaseMapObject, releaseRange and the change and
        // remove methods find it later.
        mapUseObjects[x, y, 0] = obj;
        UpdateDebugPrefab(x, y);
        return obj;
    }

    /// <summary>
    /// マップチップを生成
    /// </summary>
    /// <returns>生成したGameObject</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    /// <param name="chipNo">チップナンバー</param>
    private GameObject loadMapChipBackBack(ref int x, ref int y, ref int chipNo)
    {
        // Back-back chips share the back-front prefab and atlas, are parented to the back panel
        // and are recorded in slot 1.
        GameObject obj = getMapPoolObject(mapBackFrontPrefab, mapBackFrontAtlas);
        obj.transform.parent = backPanel.transform;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<MapChipObject>().LoadMapChipBack(ref x, ref y, ref chipNo, (int)MapChipLayerDepth.BackBack);
        mapUseObjects[x, y, 1] = obj;
        UpdateDebugPrefab(x, y);
        return obj;
    }

    /// <summary>
    /// マップチップを生成
    /// </summary>
    /// <returns>生成したGameObject</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    /// <param name="chipNo">チップナンバー</param>
    private GameObject loadMapChipBackFront(ref int x, ref int y, ref int chipNo)
    {
        GameObject obj = getMapPoolObject(mapBackFrontPrefab, mapBackFrontAtlas);
        // Back-front chips go under the back panel too, at the BackFront depth, and are recorded
        // in slot 2.
        obj.transform.parent = backPanel.transform;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<MapChipObject>().LoadMapChipBack(ref x, ref y, ref chipNo, (int)MapChipLayerDepth.BackFront);
        mapUseObjects[x, y, 2] = obj;
        UpdateDebugPrefab(x, y);
        return obj;
    }
    /// <summary>
    /// マップチップを生成
    /// </summary>
    /// <returns>生成したGameObject</returns>
    /// <param name="x">X座標</param>
    /// <param name="y">Y座標</param>
    /// <param name="chipNo">チップナンバー</param>
    private GameObject loadMapChipFront(ref int x, ref int y, ref int chipNo)
    {
        // Front chips use the same prefab and atlas under the front panel, at the FrontBack depth,
        // and are recorded in slot 3.
        GameObject obj = getMapPoolObject(mapBackFrontPrefab, mapBackFrontAtlas);
        obj.transform.parent = frontPanel.transform;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<MapChipObject>().LoadMapChipFront(ref x, ref y, ref chipNo, (int)MapChipLayerDepth.FrontBack);
        mapUseObjects[x, y, 3] = obj;
        UpdateDebugPrefab(x, y);
        return obj;
    }

    private void UpdateDebugPrefab(int x, int y)
    {
        // Does nothing unless the "Game.DebugMap" setting is true.
        if (Configure.GetBool("Game.DebugMap", false) == false) return;

        if (mapUseObjects[x, y, 4] == null)
        {
            GameObject obj = Instantiate(Resources.Load("Game/MapDebugPrefab"), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = debugPanel.transform;
            obj.transform.localScale = Vector3.one;
            // Placed at 100 units per tile with y inverted, and created only once per tile; later
            // calls just refresh its coordinates and info.
            obj.transform.localPosition = new Vector3(x * 100, y * -100);
            mapUseObjects[x, y, 4] = obj;
        }
        mapUseObjects[x, y, 4].GetComponent<MapChipDebugPrefab>().x = x;
        mapUseObjects[x, y, 4].GetComponent<MapChipDebugPrefab>().y = y;
        mapUseObjects[x, y, 4].GetComponent<MapChipDebugPrefab>().UpdateInfo();
    }

    private GameObject loadMapChipMask(ref int x, ref int y, ref int maskId)
    {
        // Mask chips go under the front panel and are recorded in slot 5.
        GameObject obj = getMaskPoolObject();
        obj.transform.parent = frontPanel.transform;
        obj.transform.localScale = Vector3.one;
        // The last argument, 100, is passed to LoadMaskChip unchanged.
        obj.GetComponent<MapChipMaskObject>().LoadMaskChip(ref x, ref y, ref maskId, 100);
        mapUseObjects[x, y, 5] = obj;
        return obj;
    }

    /// <summary>
    /// マップチップをすべて解放
    /// </summary>
    private void releaseAll()
    {
        //全部解放
        for (int y = 0; y <= MapManager.MAP_HEIGHT; ++y)
        {
            // Clears slots 0..4 here; releaseMaskObject below clears slot 5 and the mask pool.
            for (int x = 0; x <= MapManager.MAP_WIDTH; ++x)
            {
                for (int i = 0; i < 5; ++i)
                {
                    mapUseObjects[x, y, i] = null;
                }
            }
        }

        foreach (var pObj in mapPoolObjects)
        {
            int cnt = pObj.Value.Count;
            for (int i = 0; i < cnt; i++)
            {
                // Each pooled chip is moved back under this manager and deactivated, which makes
                // it free for getMapPoolObject.
                pObj.Value[i].transform.parent = transform;
                pObj.Value[i].SetActive(false);
            }
        }
        releaseMaskObject();
    }

    private void releaseMaskObject()
    {
        // Empties slot 5 of every tile, then moves every mask object back under this manager and
        // deactivates it.
        for (int y = 0; y <= MapManager.MAP_HEIGHT; ++y)
        {
            for (int x = 0; x <= MapManager.MAP_WIDTH; ++x)
            {
                mapUseObjects[x, y, 5] = null;
            }
        }
        int cnt = maskPoolObjects.Count;
        for (int i = 0; i < cnt; i++)
        {
            maskPoolObjects[i].transform.parent = transform;
            maskPoolObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// 指定した座標から、指定外のマップチップをすべて解放
    /// </summary>
    /// <param name="x">対象座標(左上)</param>
    /// <param name="y">対象座標(左上)</param>
    /// <param name="dx">対象座標(右下)</param>
    /// <param name="dy">対象座標(右下)</param>
    private void releaseRange(int x, int y, int dx, int dy)
    {

        // Returns to the pools every object recorded outside the given rectangle, in three bands
        // of rows: above y, from y to dy, and below dy.
        int tmpX, tmpN;
        GameObject tmpObject;
        // Band 1: every slot of rows 0..y-1 is released.
        for (tmpN = 0; tmpN < y; tmpN++)
        {
            for (tmpX = 0; tmpX < MapManager.MAP_WIDTH; tmpX++)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (mapUseObjects[tmpX, tmpN, i])
                    {
                        tmpObject = mapUseObjects[tmpX, tmpN, i];
                        mapUseObjects[tmpX, tmpN, i] = null;
                        tmpObject.SetActive(false);
                        tmpObject.transform.parent = transform;
                    }
                }
            }
        }

        // Band 2: rows y..dy, capped at MAP_HEIGHT; only columns left of x and right of dx are
        // released.
        for (; tmpN <= dy && tmpN <= MapManager.MAP_HEIGHT; tmpN++)
        {
            for (tmpX = 0; tmpX < x; tmpX++)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (mapUseObjects[tmpX, tmpN, i])
                    {
                        tmpObject = mapUseObjects[tmpX, tmpN, i];
                        mapUseObjects[tmpX, tmpN, i] = null;
                        tmpObject.SetActive(false);
                        tmpObject.transform.parent = transform;
                    }
                }
            }
            // The right part starts at dx + 1 and ends before MAP_WIDTH.
            for (tmpX = dx + 1; tmpX < MapManager.MAP_WIDTH; tmpX++)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (mapUseObjects[tmpX, tmpN, i])
                    {
                        tmpObject = mapUseObjects[tmpX, tmpN, i];
                        mapUseObjects[tmpX, tmpN, i] = null;
                        tmpObject.SetActive(false);
                        tmpObject.transform.parent = transform;
                    }
                }
            }
        }

        // Band 3: the remaining rows, up to but not including MAP_HEIGHT, are released whole.
        for (; tmpN < MapManager.MAP_HEIGHT; tmpN++)
        {
            for (tmpX = 0; tmpX < MapManager.MAP_WIDTH; tmpX++)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (mapUseObjects[tmpX, tmpN, i])
                    {
                        tmpObject = mapUseObjects[tmpX, tmpN, i];
                        mapUseObjects[tmpX, tmpN, i] = null;
                        tmpObject.SetActive(false);
                        tmpObject.transform.parent = transform;
                    }
                }
            }
        }

    }

    public void ChangeMapchipBase(int x, int y, int chipNo)
    {
        // Public entry points pass the layer type to ChangeMapchipObject.
        ChangeMapchipObject(x, y, (int)MapChipType.BASE, chipNo);
    }
    public void ChangeMapchipBack(int x, int y, int chipNo)
    {
        ChangeMapchipObject(x, y, (int)MapChipType.BACK, chipNo);
    }
    public void ChangeMapchipBackFront(int x, int y, int chipNo)
    {
        ChangeMapchipObject(x, y, (int)MapChipType.BACK_FRONT, chipNo);
    }
    public void ChangeMapchipFront(int x, int y, int chipNo)
    {
        ChangeMapchipObject(x, y, (int)MapChipType.FRONT, chipNo);
    }

    private void ChangeMapchipObject(int x, int y, int type, int chipNo)
    {
        // Swaps the chip on the drawn object of the matching type and reloads its animation; only
        // the displayed chip changes, and mapArray is not written here.
        MapManager manager = MapManager.Instance;
        bool isErrorFlag = false;
        for (int i = 0; i < 5; ++i)
        {
            // Slots 0..4 are searched in order and the first object of the matching type is
            // changed, then the method returns.
            if (mapUseObjects[x, y, i])
            {
                if (mapUseObjects[x, y, i].GetComponent<MapChipBase>().isType(ref type))
                {
                    mapUseObjects[x, y, i].GetComponent<MapChipObject>().ChangeMapChip(ref chipNo);

                    if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                    {
                        mapUseObjects[x, y, i].GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                    }
                    return;
                }
                else
                {
                    isErrorFlag = true;
                }
            }
        }

        // A new chip of the requested type is made only when the tile has other drawn objects but
        // none of that type; a tile with nothing drawn, such as one off screen, is left unchanged.
        if (isErrorFlag)
        {
            if (type == (int)MapChipType.BASE)
            {
                GameObject obj = loadMapChipBase(ref x, ref y, ref chipNo);
                if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                {
                    obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                }
                obj.SetActive(true);
            }
            else if (type == (int)MapChipType.BACK)
            {
                GameObject obj = loadMapChipBackBack(ref x, ref y, ref chipNo);
                if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                {
                    obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                }
                obj.SetActive(true);
            }
            else if (type == (int)MapChipType.BACK_FRONT)
            {
                GameObject obj = loadMapChipBackFront(ref x, ref y, ref chipNo);
                if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                {
                    obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                }
                obj.SetActive(true);
            }
            else if (type == (int)MapChipType.FRONT)
            {
                GameObject obj = loadMapChipFront(ref x, ref y, ref chipNo);
                if (manager.mapAnimationData.animationChipDataDict.ContainsKey(chipNo))
                {
                    obj.GetComponent<MapChipObject>().LoadAnimationMapChip(manager.mapAnimationData.animationChipDataDict[chipNo]);
                }
                obj.SetActive(true);
            }
        }
    }

    public void RemoveMapchipBase(int x, int y)
    {
        RemoveMapchipObject(x, y, (int)MapChipType.BASE);
    }
    public void RemoveMapchipBack(int x, int y)
    {
        RemoveMapchipObject(x, y, (int)MapChipType.BACK);
    }
    public void RemoveMapchipBackFront(int x, int y)
    {
        RemoveMapchipObject(x, y, (int)MapChipType.BACK_FRONT);
    }
    public void RemoveMapchipFront(int x, int y)
    {
        RemoveMapchipObject(x, y, (int)MapChipType.FRONT);
    }

    private void RemoveMapchipObject(int x, int y, int type)
    {
        // Every object in slots 0..4 of the requested type is returned to the pool, and its slot
        // is cleared so later draws at this tile can fill it again.
        for (int i = 0; i < 5; ++i)
        {
            if (mapUseObjects[x, y, i] && mapUseObjects[x, y, i].GetComponent<MapChipBase>().isType(ref type))
            {
                mapUseObjects[x, y, i].transform.parent = transform;
                mapUseObjects[x, y, i].SetActive(false);
                mapUseObjects[x, y, i] = null;
            }
        }
    }
}
