/*
 * Draws the minimap as chips on an 8-unit grid under miniMapRoot: terrain per cell, enemies, items
 * and traps by id, the goal, and a player chip made in Awake. Chips come from per-prefab object
 * pools keyed by name. CreateChip names each chip after its prefab, and DeleteClip hides it and
 * queues it under that name for reuse. Terrain chips start hidden; draw shows or hides them from
 * each cell's isMinimapBit, shows items by item-eye state and IsShow, and moves the player.
 * ResetFloor returns every chip to the pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RogueLib;

public class MiniMapManager : MonoBehaviour
{
	// 定数
	const float WIDTH = 8f;
	/// <summary>
	/// Negative so that map y grows downward on screen: cell (3, 2) sits at (24, -16).
	/// </summary>
	const float HEIGHT = -8f;

	// スタティック
	static MiniMapManager instance;

	// シリアライズ
	public GameObject miniMapRoot;
	public GameObject miniMapBG;
	public UILabel debugSeedNo;
	public UILabel labelAreaName;
	public UILabel labelDungeonName;


	public GameObject miniMapContainer;

	public GameObject miniMapFloor;
	public GameObject miniMapWater;
	public GameObject miniMapPlayer;
	public GameObject miniMapEnemy;
	public GameObject miniMapItem;
	public GameObject miniMapTrap;
	public GameObject miniMapGoal;

	// プレイヤーオブジェクト
	GameObject playerObject;

	// マップオブジェクト
	GameObject[,] mapObjectArray = new GameObject[MapManager.MAP_WIDTH, MapManager.MAP_HEIGHT];

	// 敵オブジェクト
	GameObject[] enemyObjectArray = new GameObject[512];

	// アイテムオブジェクト
	GameObject[] itemObjectArray = new GameObject[512];

	// トラップオブジェクト
	Dictionary<int, GameObject> trapObjectArray = new Dictionary<int, GameObject>();

	// オブジェクトプール
	Dictionary<string, Queue<GameObject>> poolDict = new Dictionary<string, Queue<GameObject>>();

	// インスタンス取得用プロパティ
	public static MiniMapManager Instance
	{
		// Finds the scene's instance on first use and caches it.
		get
		{
			if( instance == null )
			{
				instance = (MiniMapManager)FindObjectOfType( typeof( MiniMapManager ) );
			}
			return instance;
		}
	}

	// ミニマップマネージャを生成
	void Awake()
	{
		// インスタンス登録(シーン直置き)
		if( this != Instance )
		{
			// When Instance resolves to another object, this one destroys its GameObject and
			// stops.
			Destroy( this.gameObject );
			return;
		}
		instance = this;

		// プレイヤーを生成
		playerObject = GameObject.Instantiate( miniMapPlayer, Vector3.zero, Quaternion.identity ) as GameObject;
		// The player chip is made directly rather than from the pool, and draw moves it on every
		// call.
		playerObject.transform.parent        = miniMapRoot.transform;
		playerObject.transform.localPosition = Vector3.zero;
		playerObject.transform.localScale    = Vector3.one;
		playerObject.name                    = miniMapPlayer.name;
	}

	/// <summary>
	/// 名前でチップを取得
	/// </summary>
	public GameObject GetMinimapChipByName(  ColorName colorName )
	{
		// Returns the prefab itself, not a placed chip; a name not listed here gives null.
		if( colorName == ColorName.Floor )	return miniMapFloor;
		if( colorName == ColorName.Water )	return miniMapWater;
		if( colorName == ColorName.Player )	return miniMapPlayer;
		if( colorName == ColorName.Enemy )	return miniMapEnemy;
		if( colorName == ColorName.Item )	return miniMapItem;
		if( colorName == ColorName.Trap )	return miniMapTrap;
		if( colorName == ColorName.Goal )	return miniMapGoal;
		
		return null;
	}

	// チップ生成
	GameObject CreateChip( ref int x, ref int y, ref GameObject masterObject )
	{
		// プール辞書にオブジェクトプールが存在しなければ
		GameObject go;
		// A prefab with no queue gets an empty one and a new chip, as does an empty queue;
		// otherwise a pooled chip is reused. A reused chip is still inactive from DeleteClip,
		// while a new one has the prefab's active state.
		if( !poolDict.ContainsKey( masterObject.name ) )
		{
			poolDict.Add( masterObject.name, new Queue<GameObject>() );
			go = GameObject.Instantiate( masterObject, Vector3.zero, Quaternion.identity ) as GameObject;
		}
		// プールのスタックが無ければ生成
		else if( poolDict[ masterObject.name ].Count == 0 )
		{
			go = GameObject.Instantiate( masterObject, Vector3.zero, Quaternion.identity ) as GameObject;
		}
		else
		{
			go = poolDict[ masterObject.name ].Dequeue();
		}

		// 生成したチップに値とか入れてシーンに追加する
		go.transform.parent        = miniMapRoot.transform;
		go.transform.localPosition = new Vector3( x * WIDTH, y * HEIGHT, 0 );
		go.transform.localScale    = Vector3.one;
		// Instantiate appends to the clone's name, so resetting it to the prefab's name is what
		// lets DeleteClip find the matching queue.
		go.name                    = masterObject.name;
		return go;
	}

	// チップ削除(プールに戻す)
	void DeleteClip( GameObject go )
	{
		// A chip whose name has no queue yet gets one, so any named object can be pooled.
		if( !poolDict.ContainsKey( go.name ) )
		{
			poolDict.Add( go.name, new Queue<GameObject>() );
		}

		go.SetActive( false );
		poolDict[ go.name ].Enqueue( go );
	}

	// アクティブにする (今後、フェードとかで表示するかも)
	public void SetActive(bool active)
	{
		miniMapRoot.SetActive( active );
	}

	// フロア描画
	public void ResetFloor()
	{
		int x, y;

		// 壁削除
		for( y=0; y<MapManager.MAP_HEIGHT; y++ )
		{
			for( x=0; x<MapManager.MAP_WIDTH; x++ )
			{
				if( mapObjectArray[x,y] != null )
				{
					DeleteClip( mapObjectArray[x,y] );
					mapObjectArray[x,y] = null;
				}
			}
		}

		// 敵削除
		int i;
		for( i=0; i<enemyObjectArray.Length; i++ )
		{
			if( enemyObjectArray[i] != null )
			{
				DeleteClip( enemyObjectArray[i] );
				enemyObjectArray[i] = null;
			}
		}

		// アイテム削除
		for( i=0; i<itemObjectArray.Length; i++ )
		{
			if( itemObjectArray[i] != null )
			{
				DeleteClip( itemObjectArray[i] );
				itemObjectArray[i] = null;
			}
		}

		// トラップ削除
		foreach( KeyValuePair<int,GameObject> keyValue in trapObjectArray )
		{
			DeleteClip( keyValue.Value );
		}
		// The dictionary is cleared only after the loop, because removing entries while
		// enumerating it would throw.
		trapObjectArray.Clear();
	}

	/// <summary>
	/// フロア生成
	/// </summary>
	public void makeFloor(ref int x, ref int y, byte floorBit)
	{
		// 1 makes a floor chip and 2 a water chip, both hidden until draw sees the cell's
		// isMinimapBit. Any other value creates nothing and leaves the cell's slot as it was.
		if (floorBit == 1) {
			GameObject go = CreateChip (ref x, ref y, ref miniMapFloor);
			go.gameObject.SetActive (false);
			mapObjectArray [x, y] = go;
		} else if (floorBit == 2) {
			GameObject go = CreateChip (ref x, ref y, ref miniMapWater);
			go.gameObject.SetActive (false);
			mapObjectArray [x, y] = go;
		}
	}
	
	/// <summary>
	/// フロア更新
	/// </summary>
	public void UpdateFloor(int x, int y, byte floorBit)
	{
		// 既にフロアが存在していたら削除
		bool activeFlag = false;
		// A replaced chip passes its visibility on to the chip that replaces it.
		if( mapObjectArray[x,y] != null )
		{
			activeFlag = mapObjectArray[x,y].activeSelf;
			DeleteClip( mapObjectArray[x,y] );
			mapObjectArray[x,y] = null;
		}
		else if (floorBit == 1 &&  PlayerManager.Instance.IsOpenedRoom(MapManager.Instance.mapArray[x,y].roomNo)) {
			// A new floor chip in a room the player has opened shows at once; setting isMinimapBit
			// keeps draw from hiding it.
			activeFlag = true;
			MapManager.Instance.mapArray[x,y].isMinimapBit = 1;
		}
		if (floorBit == 1) {
			GameObject go = CreateChip (ref x, ref y, ref miniMapFloor);
			go.gameObject.SetActive (activeFlag);
			mapObjectArray [x, y] = go;
		} else if (floorBit == 2) {
			GameObject go = CreateChip (ref x, ref y, ref miniMapWater);
			go.gameObject.SetActive (activeFlag);
			mapObjectArray [x, y] = go;
		}
	}

	/// <summary>
	/// オブジェクト削除
	/// </summary>
	public void deleteObject(ref int x, ref int y)
	{
		// 既にフロアが存在していたら削除
		if( mapObjectArray[x,y] != null )
		{
			DeleteClip( mapObjectArray[x,y] );
			mapObjectArray[x,y] = null;
		}
	}
	
	/// <summary>
	/// 各オブジェクト
	/// </summary>
	public void makeEnemy(ref int id, ref int x, ref int y)
	{
		// An old chip for the same id goes back to the pool before the slot is overwritten.
		if( enemyObjectArray[id] != null )
		{
			DeleteClip( enemyObjectArray[id] );
		}
		enemyObjectArray[id] = CreateChip( ref x, ref y, ref miniMapEnemy );
	}
	/// <summary>
	/// Fills an enemy slot with an item-coloured chip; a slot in enemyObjectArray can hold either
	/// kind, and the two change methods below swap them.
	/// </summary>
	public void makeEnemyForItem(ref int id, ref int x, ref int y)
	{
		if( enemyObjectArray[id] != null )
		{
			DeleteClip( enemyObjectArray[id] );
		}
		enemyObjectArray[id] = CreateChip( ref x, ref y, ref miniMapItem );
	}
	public void changeEnemyFromItem(int id)
	{
		if( enemyObjectArray[id] != null )
		{
			Vector3 pos = enemyObjectArray[id].transform.localPosition;
			// The cell is recovered from the chip's position: (24, -16) divided by 8 and -8 gives
			// (3, 2).
			int x = (int)(pos.x / WIDTH);
			int y = (int)(enemyObjectArray[id].transform.localPosition.y / HEIGHT);
			bool active = false;
			// The new chip takes over the old one's visibility.
			active = enemyObjectArray[id].activeSelf;
			DeleteClip( enemyObjectArray[id] );
			enemyObjectArray[id] = CreateChip( ref x, ref y, ref miniMapEnemy );
			enemyObjectArray[id].SetActive( active );
		}
	}
	public void changeItemFromEnemy(int id)
	{
		if( enemyObjectArray[id] != null )
		{
			Vector3 pos = enemyObjectArray[id].transform.localPosition;
			int x = (int)(pos.x / WIDTH);
			int y = (int)(enemyObjectArray[id].transform.localPosition.y / HEIGHT);
			bool active = false;
			active = enemyObjectArray[id].activeSelf;
			DeleteClip( enemyObjectArray[id] );
			enemyObjectArray[id] = CreateChip( ref x, ref y, ref miniMapItem );
			enemyObjectArray[id].SetActive( active );
		}
	}
	public void deleteEnemy(ref int id)
	{
		if( enemyObjectArray[id] != null )
		{
			DeleteClip( enemyObjectArray[id] );
			enemyObjectArray[id] = null;
		}
	}
	public void showEnemy(int id, bool active)
	{
		if( enemyObjectArray[id] == null )
		{
			return;
		}
		enemyObjectArray[id].SetActive( active );
	}
	public void showEnemyOutofItem(int id, bool active)
	{
		if( enemyObjectArray[id] == null )
		{
			return;
		}
		// アイテムの場合は無視
		if( enemyObjectArray[id].name == miniMapItem.name )
		{
			// Chips showing an item are left as they are; the name check works because CreateChip
			// names each chip after its prefab.
			return;
		}
		enemyObjectArray[id].SetActive( active );
	}
	public void positionEnemy(int id, int x, int y)
	{
		if( enemyObjectArray[id] == null )
		{
			Configure.Condition( "Dev", () =>
			{
				Debug.Log( "positionEnemy is null:" + id );
			});
			// An empty slot gets a new enemy chip before it is moved.
			makeEnemy( ref id, ref x, ref y ); 
		}
		enemyObjectArray[id].transform.localPosition = new Vector3( x * WIDTH, y * HEIGHT, 0 );
	}
	public void positionEnemy(int id, int x, int y, bool active)
	{
		if( enemyObjectArray[id] == null )
		{
			Configure.Condition( "Dev", () =>
			{
				Debug.Log( "positionEnemy(active) is null:" + id );
			});

			makeEnemy( ref id, ref x, ref y ); 
		}
		enemyObjectArray[id].transform.localPosition = new Vector3( x * WIDTH, y * HEIGHT, 0 );
		enemyObjectArray[id].SetActive( active );
	}
	public void makeItem(ref int id, ref int x, ref int y)
	{
		if( itemObjectArray[id] != null )
		{
			DeleteClip( itemObjectArray[id] );
		}
		itemObjectArray[id] = CreateChip( ref x, ref y, ref miniMapItem );
	}
	public void remakeItem(ref int id, ref int x, ref int y)
	{
		// Unlike makeItem, an existing chip for the id is kept and nothing new is created.
		if( itemObjectArray[id] != null )
		{
			return;
		}
		itemObjectArray[id] = CreateChip( ref x, ref y, ref miniMapItem );
	}
	public void deleteItem(ref int id)
	{
		if( itemObjectArray[id] != null )
		{
			DeleteClip( itemObjectArray[id] );
			itemObjectArray[id] = null;
		}
	}
	public void makeEvent(ref int id, ref int x, ref int y)
	{
		// The goal chip starts hidden and replaces any terrain chip in that cell, which goes back
		// to the pool. draw then shows it by isMinimapBit, like terrain.
		GameObject go = CreateChip( ref x, ref y, ref miniMapGoal );
		go.gameObject.SetActive( false );

		// 既にフロアが存在していたら削除
		if( mapObjectArray[x,y] != null )
		{
			DeleteClip( mapObjectArray[x,y] );
		}
		mapObjectArray[x,y] = go;
	}
	public void makeTrap(ref int id, ref int x, ref int y)
	{
		GameObject go = CreateChip( ref x, ref y, ref miniMapTrap );
		go.gameObject.SetActive( false );

		// Each id keeps one chip; a repeated id points the entry at the new chip.
		if( trapObjectArray.ContainsKey( id ) )
		{
			trapObjectArray[id] = go;
		}
		else
		{
			trapObjectArray.Add( id, go );
		}
	}
	public void deleteTrap(ref int id)
	{
		if( trapObjectArray.ContainsKey( id ) )
		{
			DeleteClip( trapObjectArray[id] );
			trapObjectArray.Remove( id );
		}
	}
	public void showTrap(int id, bool active)
	{
		if( trapObjectArray.ContainsKey( id ) )
		{
			trapObjectArray[id].SetActive( active );
		}
	}

	//トップビューの時はMapがあるよ
	public void topHUD( bool topview, bool lockview = false ){
		// The seed label is cleared on every call and refilled only in the top view, through
		// Configure.Condition with "Dev".
		debugSeedNo.text = string.Empty;
		if (topview) {
			//Mapも含めてON
			miniMapRoot.SetActive(true);
			miniMapBG.SetActive(true);
			miniMapContainer.SetActive(true);
			
			Configure.Condition( "Dev", () =>
			{
				debugSeedNo.text = string.Format("seed={0}/{1}/{2}",RogueEngine.Instance.Stage.dungeonId,RogueEngine.Instance.Stage.stageId,RogueEngine.Instance.Stage.seed);
			});
			
		} else {
			// Outside the top view, lockview keeps the chips on screen without background or
			// container; otherwise the whole minimap is hidden.
			if(lockview){
				//ルートだけON、背景とコンテナはOFF
				miniMapRoot.SetActive(true);
				miniMapBG.SetActive(false);
				miniMapContainer.SetActive(false);
			}else{
				//完全OFF
				miniMapRoot.SetActive(false);
				miniMapBG.SetActive(false);
				miniMapContainer.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 描画
	/// 敵味方アイテム追従、アイテム等
	/// </summary>
	public void draw()
	{
		MapManager mapManager = MapManager.Instance;
		PlayerManager playerManager = PlayerManager.Instance;
		PlayerClass player = playerManager.playerClass;

		//POWER_EYE
		if (player.IsItemEye) {
			// Every item chip is first set from IsItemEye. The cell loop below can then still turn
			// on item chips whose item has IsShow set, even without the item eye.
			for( int i=0; i<itemObjectArray.Length; i++ )
			{
				if( itemObjectArray[i] != null )
				{
					itemObjectArray[i].SetActive( true );
				}
			}
		} else {
			for( int i=0; i<itemObjectArray.Length; i++ )
			{
				if( itemObjectArray[i] != null )
				{
					itemObjectArray[i].SetActive( false );
				}
			}
		}
		
		// Terrain chips follow each cell's isMinimapBit and are toggled only when their state
		// differs from it.
		for( int y=0; y<MapManager.MAP_HEIGHT; y++ )
		{
			for( int x=0; x<MapManager.MAP_WIDTH; x++ )
			{
				//ミニマップビットでオンオフ
				if (mapManager.mapArray [x, y].isMinimapBit != 0) {
					//オン
					if( mapObjectArray[x,y] != null && !mapObjectArray[x,y].activeSelf )
					{
						mapObjectArray[x,y].SetActive( true );
					}
				} else {
					//オフ
					if( mapObjectArray[x,y] != null && mapObjectArray[x,y].activeSelf )
					{
						mapObjectArray[x,y].SetActive( false );
					}
				}
				// The cell's itemNo indexes both itemDict and itemObjectArray.
				if (mapManager.mapArray[x, y].itemNo != 0 ) {
					int itemNo = mapManager.mapArray [x, y].itemNo;
					if (mapManager.itemDict[itemNo].IsShow) {
						if( itemObjectArray[itemNo] != null  ){
							itemObjectArray[itemNo].SetActive( true );
						}
					}
				}
			}
		}
		
		// プレイヤーは常に表示
		playerObject.transform.localPosition = new Vector3( player.position.x * WIDTH, player.position.y * HEIGHT, 0 );

	}

	public void SetAreaDungeonName(string area,string dungeon)
	{
		labelAreaName.text = area;
		labelDungeonName.text = dungeon;
	}

	// チップ色名
	public enum ColorName
	{
		/// <summary>
		/// Each member maps to one prefab in GetMinimapChipByName.
		/// </summary>
		[EnumLabel("Floor")]		Floor,
		[EnumLabel("Water")]		Water,
		[EnumLabel("Player")]		Player,
		[EnumLabel("Enemy")]		Enemy,
		[EnumLabel("Item")]			Item,
		[EnumLabel("Trap")]			Trap,
		[EnumLabel("Goal")]			Goal,
	}
}
