/*
 * Sets up and runs the in-game scene of a dungeon run. Start is a Unity coroutine: it brings up
 * services in a fixed order and waits for each asynchronous load by checking once per frame. It
 * then derives the player's burst, step, gold and experience rates from dungeon data, active
 * events and any rate-up. Finally it hands control to an endless loop that calls an optional Lua
 * hook and mainLoop every frame. progressNumber steps through fixed checkpoints, so an error
 * dialog reports how far setup got.
 */
using FiveRocksUnity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using COMMAND = RogueLib.COMMAND;
using System;
using System.Collections;
using System.Collections.Generic;
using PellevoLib;
using PellevoLib.CS;
using UniRx;
using UnityEngine;

[SLua.CustomLuaClass]
public partial class GameManager : MonoSingleton<GameManager>
{
	private const int drawMapWidth = 9;

	private const int drawMapHeight = 12;

	private const float enemy_base_scale = 1f;

	public UILabel statusLabel;

	public GameObject _floorMapObject;

	public GameObject _mapRoot;

	public GameObject _floorMapBGObject;

	public MapDarkManager darkMapManager;

	public GameObject _fadeoutObject;

	public GameObject _fadeoutPanel;

	public GameObject _loadingObject;

	public GameObject messageWindow;

	public GameObject messageLogWindow;

	public GameObject _effectRoot;

	public GameObject _UIEffectRoot;

	public GameObject _mapEffectRoot;

	public GameObject effectPickup;

	public GameObject effectFadeOut;

	public UIController _uiController;

	protected float demoWaitStartTime;

	public UILabel stairGuide;

	public UISprite _playerSprite;

	public PlayerDispManager _playerManager;

	protected int reserveEffect;

	protected int demoEnemy;

	protected int lastplayer_x;

	protected int lastplayer_y;

	public bool isWarp;

	protected bool isLandmine;

	private bool isDropedItem;

	protected float stoppedTime;

	/// <summary>
	/// Start sets all 1024 slots to null before each run, so no prefab carries over from an earlier
	/// scene.
	/// </summary>
	public GameObject[] _enemyPrefab = new GameObject[1024];

	/// <summary>
	/// GetEnemyObjectArray reads this array with a bounds check, so indexes outside 0..511 give
	/// null instead of an exception.
	/// </summary>
	public GameObject[] enemyObjectArray = new GameObject[512];

	protected GameObject[] itemObjectArray = new GameObject[512];

	private Dictionary<int, GameObject> trapObjectArray = new Dictionary<int, GameObject>();

	public GameObject _itemPrefab;

	public GameObject _trapPrefab;

	public GameObject _effectHelheimPrefab;

	public GameObject _eventPrefab;

	private GameObject[] markerObjectArray = new GameObject[4];

	private Dictionary<int, GameObject> effectObjectArray = new Dictionary<int, GameObject>();

	private Dictionary<int, GameObject> goalObjectArray = new Dictionary<int, GameObject>();

	[SLua.DoNotToLua]
	public static GameObject[,] mapObjectArray = new GameObject[MapManager.MAP_WIDTH, MapManager.MAP_HEIGHT];

	public MiniMapManager miniMapManager;

	public UILabel labelStatus;

	public GameObject _dialogStair;

	public GameObject _dialogGameOver;

	public GameObject _dialogPickupFang;

	public GameObject _dialogFangList;

	public GameObject _dialogDespair;

	public UILabel labelMaxHP;

	public UILabel labelAttack;

	public UILabel labelDefense;

	private int totalEnemy;

	protected int destroyEnemy;

	protected bool isCriticalHit;

	public bool isCriticalDamage;

	public bool isMove;

	public LogBuffer logBuffer = new LogBuffer();

	public List<COMMAND.DATA> viewCommandList = new List<COMMAND.DATA>();

	public ItemMenuManager _itemManager;

	private int ViewMode;

	protected bool is_message_wait;

	protected float messageWaitStartTime;

	protected float messageWaitDurationTime;

	private bool isNetworkFlag;

	private bool networkErrorFlag;

	private bool isDeadFlag;

	public bool isNeedLoadData;

	public UILabel mainTimerLabel;

	public UILabel labelArrow;

	public UILabel labelItem;

	public int dungeonNo;

	public string[] mapName = new string[6];

	public int inRoomNo = -1;

	public int currentDungeonId;

	public int stageNo = 1;

	private int maxStageNo;

	protected bool isClear;

	protected bool isAllDestroy;

	protected bool isFairyStartWait;

	protected bool isFloorStartWait;

	private bool isStairDialogFirst = true;

	public GameObject _markerPrefab;

	public GameObject _goldNumber;

	protected float moveDemoStartTime;

	protected float moveDemoDurationTime;

	private GETITEMINFORMATION.GetItemCounter getItemCounter;

	private string getFangName = string.Empty;

	public HPGaugeController _hpGaugeController;

	public HPGaugeController _bosshpGaugeController;

	public ShakePanel panelGame;

	private bool asset_bundle_loaded;

	public GameObject loadingBackWhite;

	public bool isDemo;

	public float MC_WIDTH = 100f;

	public float MC_HEIGHT = 100f;

	public GameEffectCreator m_effectCreator;

	public GameObject dialogActiveSKill;

	public UILabel labelRestTurn;

	public GameObject gearRestTurn;

	public FangMedalManager medalManager;

	private int last_rest_turn = 999;

	public string debug_enemyAssetCounterData_enemyList = string.Empty;

	public ChangeSceneSS changeScene;

	/// <summary>
	/// Start sets this to true, starts floorResetCoroutine1, and then waits frame by frame until it
	/// becomes false. Start goes no further until something clears it.
	/// </summary>
	private bool IsPrepareGame;

	/// <summary>
	/// Start reads this once IsPrepareGame clears. When it is true, Start shows an error dialog
	/// with the current progressNumber and ends.
	/// </summary>
	private bool IsPrepareGameError;

	/// <summary>
	/// Checkpoint reached by Start (10, 20 through 25, 30, then 40 to 100 in steps of 10). Error
	/// dialogs show it as "code:N".
	/// </summary>
	public int progressNumber;

	public bool IsHelHeim;

	public bool IsLobi;

	public bool IsUnity;

	public GameObject objLobiRec;

	public GameObject buttonLogView;

	public GameObject footonButton;

	private bool isStairUp;

	private float autoPlayDurationTime = 0.5f;

	protected bool gameOverFlag;

	public bool waitFromLuaCoroutine;

	/// <summary>
	/// Start sets this to true just before it enters its endless per-frame loop.
	/// </summary>
	public bool IsRunMainLoopFlag;

	public bool IsAutoPlayFlag;

	public int autoPlayMode;

	private float autoPlayStartTime;

	public GameObject objAutoPlayDisp;

	public GameObject objAutoPlayFilter;

	public UIButton buttonAuto;

	public GameObject buttonFairyGuide;

	public GameObject buttonFootOn;

	public GameObject errorMessageObject;

	private MOVE_PLAYER_MODE movePlayerMode;

	private Queue<GameObject> mapPool = new Queue<GameObject>();

	public int debug_enemyAssetCounterData_assetCount;

	public bool IsPVPReady;

	public bool IsPVPDemoReady;

	/// <summary>
	/// Start clears this at the beginning and again after it is read, so only code running during
	/// setup can turn the cut-in branch on.
	/// </summary>
	private bool isAutoLoaded;

	private bool[,] viewFlag = new bool[MapManager.MAP_WIDTH, MapManager.MAP_HEIGHT];

	private bool[,] viewFlag2 = new bool[MapManager.MAP_WIDTH, MapManager.MAP_HEIGHT];

	protected bool moveFlag;

	public GameObject topUIPanel;

	public GameObject leftUIPanel;

	public bool is_not_clear_autobutton;

	public GameObject storyManager;

	public string useSkillElement = "NONE";

	protected float messageDispDurationTime = 0.6f;

	protected bool is_gameover;

	public GameObject spriteBag;

	public GameObject particleGetGold;

	public GameObject _effectUIRoot;

	private bool is_retired;

	public FairyDialogManager fairyDialog;

	public TipsDialogManager tipsDialog;

	public UILabel labelGold;

	public UILabel labelFang;

	private int now_level;

	private int now_hitpoint;

	private int now_maxhitpoint;

	private int now_gold;

	private int now_fang;

	public StatusManager _statusManager;

	private bool isDispMap;

	public List<POINT> listGoneDoors = new List<POINT>();

	public List<POINT> listDoneDoors = new List<POINT>();

	public GameObject DialogShop;

	public Stack<POINT> listSelectPoint = new Stack<POINT>();

	public Stack<POINT> listChoicePoint = new Stack<POINT>();

	public UISprite spriteMessageWindow;

	public int useSkillFangNo;

	private bool isRequest;

	protected bool is_close_message_window;

	protected float messageDispStartTime;

	private float validateEnemyTime;

	private POINT last_door_pos;

	private POINT dest_door_pos;

	public bool IsGameAutoPlayConfigEnemy;

	public bool IsGameAutoPlayConfigItem;

	/// <summary>
	/// Static accessor that returns the instance held by MonoSingleton&lt;GameManager&gt;.
	/// </summary>
	public static GameManager GetInstance()
	{
		return MonoSingleton<GameManager>.instance;
	}

	/// <summary>
	/// Example: -1 or 512 returns null, and 0 to 511 returns that slot, which may itself be null.
	/// </summary>
	public GameObject GetEnemyObjectArray(int enemyNo)
	{
		if (0 <= enemyNo && enemyNo < enemyObjectArray.Length)
		{
			return enemyObjectArray[enemyNo];
		}
		return null;
	}

	private IEnumerator Start()
	{
		// Script updates stay stopped until all.lua is loaded and UpdateReady is called further
		// down.
		ScriptMachine.Instance.StopUpdate();
		Resources.UnloadUnusedAssets();
		FileManager.CacheManager.ReleaseWithoutScene(string.Empty);
		// State saving stays off until the floor has been prepared. It is turned back on only
		// after the preparation handshake succeeds.
		RogueEngine.Instance.StateSaveDisable();
		// vSyncCount is set to 0 because Unity ignores targetFrameRate while vSync is active.
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 0;
		FileManager.FileManager.InitError(null);
		isAutoLoaded = false;
		progressNumber = 0;
		SoundManager.StopBGM();
		miniMapManager = MiniMapManager.Instance;
		// The login callback only requests GetAll. Start does not wait on this callback; it waits
		// on the UserData readiness loop below.
		MonoAutoSingleton<WebApiManager>.instance.Login(delegate
		{
			MonoAutoSingleton<WebApiManager>.instance.GetAll();
		});
		progressNumber = 10;
		yield return 0;
		// Each of these loops yields one frame at a time until its manager exists and reports it
		// is loaded. There is no timeout, so a load that never finishes holds Start here.
		while (Singleton<UserData>.Instance == null || !Singleton<UserData>.Instance.IsReady)
		{
			yield return 0;
		}
		while (FangIconManager.Instance == null || !FangIconManager.Instance.isLoad)
		{
			yield return 0;
		}
		while (MapChipsIconManager.Instance == null || !MapChipsIconManager.Instance.isLoad)
		{
			yield return 0;
		}
		// If resource binding fails, the error dialog shows code 10 and the coroutine ends without
		// entering the game loop.
		if (!Managers.BindForResources())
		{
			UnityEngine.Debug.Log("データエラー");
			ShowErrorDialog("code:" + progressNumber);
		}
		else
		{
			progressNumber = 20;
			// This local is captured by the callback lambda. It is reset and reused for the sound
			// preload wait.
			bool IsStartBind = false;
			Managers.Instance.BindForRestAsync(delegate
			{
				IsStartBind = true;
			});
			progressNumber = 21;
			while (!IsStartBind)
			{
				yield return 0;
			}
			progressNumber = 22;
			IsStartBind = false;
			SoundManager.Instance.PreloadAsync(Application.loadedLevelName, delegate
			{
				IsStartBind = true;
			});
			progressNumber = 23;
			while (!IsStartBind)
			{
				yield return 0;
			}
			progressNumber = 25;
			int preloadedCount = 0;
			string[] preloadPrefabs = new string[1] { "BraveCursor" };
			string[] array = preloadPrefabs;
			foreach (string name in array)
			{
				// Each emission from a load raises the counter. The loop below waits until the
				// counter reaches the number of names in the list.
				ResourceCache.Load<GameObject>(name).Subscribe(delegate
				{
					preloadedCount++;
				});
			}
			while (preloadedCount < preloadPrefabs.Length)
			{
				yield return 0;
			}
			// The scene type is set before all.lua loads, and UpdateReady follows the load, so the
			// per-frame hook check later sees a loaded script.
			ScriptMachine.SceneType = "Game";
			ScriptMachine.Instance.LoadFile("all.lua");
			ScriptMachine.UpdateReady();
			changeScene.gameObject.SetActive(true);
			changeScene.objLoading.SetActive(true);
			loadingBackWhite.SetActive(true);
			getItemCounter = new GETITEMINFORMATION.GetItemCounter();
			getItemCounter.Load(ExcelDataManager.Instance.excelItems);
			progressNumber = 30;
			yield return 0;
			moveDemoDurationTime = CalcModeDemoDurationTime(false);
			SoundManager.SetVolumeBGM(PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f));
			SoundManager.SetVolumeSE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1f));
			SoundManager.SetVolumeVOICE(PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1f));
			// The dungeon id comes from stored prefs. The dev.DebugStage condition can replace it
			// with a fixed id.
			dungeonNo = PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id");
			Configure.Condition("dev.DebugStage", delegate
			{
				dungeonNo = 100301;
			});
			for (int no = 0; no < _enemyPrefab.Length; no++)
			{
				_enemyPrefab[no] = null;
			}
			logBuffer.reset(101);
			RogueEngine.Instance.ResetGame();
			RogueEngine.Instance.ResetDungeon();
			DateTime now = Singleton<UserData>.Instance.ServerNow;
			float eventBurstRate = 1f;
			float eventGoldRate = 1f;
			float eventExpRate = 1f;
			// Events are skipped when the server time is before EnabledAt or after DisabledAt.
			// Rates are stored in tenths: a BurstRate of 15 gives 1.5. If several active events
			// contain this dungeon, the last one wins.
			foreach (UserData.EventDungeon ev in Singleton<UserData>.Instance.Event.EventDungeons)
			{
				if (ev.EnabledAt > now || ev.DisabledAt < now)
				{
					continue;
				}
				StageDataManager.AreaData eventArea = StageDataManager.Instance.areaDataDict[ev.AreaId];
				if (eventArea.dungeons.Find((StageDataManager.DungeonData d) => d.id == dungeonNo) != null)
				{
					eventBurstRate = (float)ev.BurstRate / 10f;
					eventGoldRate = (float)ev.GoldRate / 10f;
					eventExpRate = (float)ev.ExpRate / 10f;
					Configure.Log("Game.Log.EventRate", "burst = " + ev.BurstRate + ", exp = " + ev.ExpRate + ", gold = " + ev.GoldRate);
				}
			}
			// While a rate-up is active, the matching rate is set to 2, replacing any event rate
			// instead of multiplying it. For example, an event gold rate of 1.5 with gold_up
			// active gives 2. Unknown types change nothing.
			if (Singleton<UserData>.Instance.RateUpDisabledAt >= Singleton<UserData>.Instance.ServerNow)
			{
				string rateUpType = Singleton<UserData>.Instance.RateUpType;
				if (rateUpType != null)
				{
					switch (rateUpType)
					{
					case "gold_up":
						eventGoldRate = 2f;
						break;
					case "burst_up":
						eventBurstRate = 2f;
						break;
					case "exp_up":
						eventExpRate = 2f;
						break;
					}
				}
			}
			currentDungeonId = dungeonNo;
			PlayerClass playerObject = PlayerManager.Instance.playerClass;
			// The dungeon's percentage is cast to float before dividing, so no integer truncation
			// occurs. Example: burstRate 120 with an event rate of 1.5 gives 1.2 × 1.5 = 1.8.
			playerObject.burstRate = (float)StageDataManager.Instance.dungeonDataDict[currentDungeonId].burstRate / 100f * eventBurstRate;
			playerObject.stepRate = (float)StageDataManager.Instance.dungeonDataDict[currentDungeonId].stepRate / 100f;
			playerObject.goldRate = (float)StageDataManager.Instance.dungeonDataDict[currentDungeonId].goldRate / 100f * eventGoldRate;
			// Only the experience rate has no per-dungeon factor; it comes straight from the event
			// or rate-up value.
			playerObject.expRate = eventExpRate;
			progressNumber = 40;
			yield return 0;
			InputManager.Instance.SetActive(true);
			int stageId = RogueEngine.Instance.GetFirstStageId(dungeonNo);
			Configure.Condition("GameManager.Log.StageDropFangs", delegate
			{
				UnityEngine.Debug.Log("StageDropFangs = " + JsonConvert.SerializeObject(Singleton<GameManagerParam>.Instance.StageDropFangs));
			});
			progressNumber = 50;
			yield return 0;
			RogueEngine.Instance.StageLoad(stageId);
			// StateCheck runs right after StageLoad, and its result decides isNeedLoadData.
			isNeedLoadData = RogueEngine.Instance.StateCheck();
			progressNumber = 60;
			yield return 0;
			RogueEngine.Instance.UpdateFrame();
			if (!TutorialController.isTutorial)
			{
				PellevoLib.CS.PlayerPrefs.SetBool("firstStarting", false);
				PellevoLib.CS.PlayerPrefs.Flush();
			}
			// This id is read again from prefs, not taken from dungeonNo, so a debug override is
			// not reflected here. The variable then becomes the dungeon's own number, which is
			// reported 1-based; dungeonNo 0 is sent as "1".
			int startDungeonNo = PellevoLib.CS.PlayerPrefs.GetInt("dungeon_id");
			int startAreaNo = StageDataManager.Instance.dungeonDataDict[startDungeonNo].area.areaId;
			startDungeonNo = StageDataManager.Instance.dungeonDataDict[startDungeonNo].dungeonNo;
			FiveRocks.TrackEvent("dungeon", "start", startAreaNo.ToString(), (startDungeonNo + 1).ToString());
			FiveRocks.TrackEvent("event", "start" + startAreaNo);
			Configure.Condition("Dev", delegate
			{
				UnityEngine.Debug.Log("FiveRocks dungeon start:" + startAreaNo + " " + startDungeonNo);
			});
			StageDataManager.AreaData area = StageDataManager.Instance.dungeonDataDict[dungeonNo].area;
			// If area is null, the three kind flags keep their current values.
			if (area != null)
			{
				IsHelHeim = area.kind.Contains("HELL");
				IsLobi = area.kind.Contains("LOBI");
				IsUnity = area.kind.Contains("UNITY");
			}
			isStairUp = false;
			// If the "stair" option is missing, the JToken is null and the string cast gives null,
			// so isStairUp stays false. Only the exact value "up" sets it.
			JToken stair_value = StageDataManager.Instance.dungeonDataDict[currentDungeonId].option_jobject["stair"];
			string stair_info = (string)stair_value;
			if (stair_info != null && stair_info.Equals("up"))
			{
				isStairUp = true;
			}
			progressNumber = 70;
			IsPrepareGame = true;
			IsPrepareGameError = false;
			StartCoroutine(floorResetCoroutine1());
			while (IsPrepareGame)
			{
				yield return 0;
			}
			if (IsPrepareGameError)
			{
				ShowErrorDialog("code:" + progressNumber);
				yield break;
			}
			// Saving is enabled again only after successful preparation. The first save is skipped
			// during the tutorial.
			RogueEngine.Instance.StateSaveEnable();
			if (!TutorialController.isTutorial)
			{
				RogueEngine.Instance.StateSave();
			}
			progressNumber = 80;
			yield return 0;
			prepareGame();
			DungeonInData.DeleteData();
			demoWaitStartTime = Time.time;
			progressNumber = 90;
			yield return 0;
			_playerManager.loadFangMonster();
			_playerManager.gameObject.SetActive(true);
			m_effectCreator = MonoSingleton<GameEffectCreator>.instance.GetComponent<GameEffectCreator>();
			yield return new WaitForSeconds(0.5f);
			// For IsHelHeim areas, the two status boxes swap their background sprites for
			// alternate child sprites. The gold and experience rates computed above are forced to
			// 0.
			if (IsHelHeim)
			{
				labelFang.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
				labelFang.transform.parent.FindChild("Sprite(Burst)").gameObject.SetActive(true);
				labelGold.transform.parent.gameObject.GetComponent<UISprite>().enabled = false;
				labelGold.transform.parent.FindChild("Sprite(Monster)").gameObject.SetActive(true);
				playerObject.goldRate = 0f;
				playerObject.expRate = 0f;
				PlayerManager.Instance.isHellHeim = true;
			}
			UpdateStatusAll();
			progressNumber = 100;
			yield return 0;
			SetTimeScale(MOVE_PLAYER_MODE.NONE);
			objLobiRec.SetActive(false);
			// While recording, each volume is lowered only if its stored setting is above the cap:
			// 0.15 for BGM, 0.3 for SE and voice. The stored prefs are not written here.
			Configure.Condition("Lobi.Rec", () =>
			{
				if (LobiRecManager.Instance != null && LobiRecManager.Instance.RecordingMode)
				{
					float bgmVolume = PellevoLib.CS.PlayerPrefs.GetFloat("volumeBGM", 1f);
					if (bgmVolume > 0.15f)
					{
						SoundManager.SetVolumeBGM(0.15f);
					}
					float seVolume = PellevoLib.CS.PlayerPrefs.GetFloat("volumeSE", 1f);
					if (seVolume > 0.3f)
					{
						SoundManager.SetVolumeSE(0.3f);
					}
					float voiceVolume = PellevoLib.CS.PlayerPrefs.GetFloat("volumeVOICE", 1f);
					if (voiceVolume > 0.3f)
					{
						SoundManager.SetVolumeVOICE(0.3f);
					}
					LobiRecManager.Instance.StartRecording();
					objLobiRec.SetActive(true);
				}
			});
			MonoSingleton<PlayConfigManager>.Instance.UpdateSpeedSetting(true);
			MonoSingleton<PlayConfigManager>.Instance.UpdateFairyButtonSetting(true);
			MonoSingleton<PlayConfigManager>.Instance.UpdateReverseSetting(true);
			MonoSingleton<PlayConfigManager>.Instance.UpdateAutoAttackSetting(true);
			MonoSingleton<PlayConfigManager>.Instance.UpdateAutoPlaySetSetting(true);
			MonoSingleton<PlayConfigManager>.Instance.UpdateAutoPlaySetting(true);
			// The item manager and the menu are active for exactly one frame before being turned
			// off again.
			_itemManager.gameObject.SetActive(true);
			MonoSingleton<PlayConfigManager>.Instance.objMenu.SetActive(true);
			yield return 0;
			MonoSingleton<PlayConfigManager>.Instance.objMenu.SetActive(false);
			_itemManager.gameObject.SetActive(false);
			_bosshpGaugeController.SetHeight(8, 12);
			loadingBackWhite.SetActive(false);
			changeScene.gameObject.SetActive(false);
			changeScene.objLoading.SetActive(false);
			if (m_effectCreator != null)
			{
				// If the area is null, the floor start effect gets an empty dungeon name.
				string dungeon_name = string.Empty;
				area = StageDataManager.Instance.dungeonDataDict[dungeonNo].area;
				if (area != null)
				{
					dungeon_name = StageDataManager.Instance.dungeonDataDict[dungeonNo].description;
				}
				m_effectCreator.CreateEffectOnUIRoot("EffectFloorStart", delegate(GameObject effect)
				{
					effect.GetComponent<FloorStartController>().SetDungeonName(dungeon_name);
				});
			}
			yield return new WaitForSeconds(1.2f);
			MonoSingleton<FangMedalManager>.instance.UpdateStatus();
			MonoSingleton<FangMedalManager>.instance.UpdateBurstPoint(true);
			PellevoLib.CS.PlayerPrefs.SetBool("is_auto_load", false);
			PellevoLib.CS.PlayerPrefs.Flush();
			// When isAutoLoaded is set, the brave chain gauge and attack bonus are restored from
			// the player. Otherwise the dungeon-in effect and fade-in play, followed by a
			// one-second message wait.
			if (isAutoLoaded)
			{
				_playerManager.SetCutIn();
				PlayerClass p = PlayerManager.Instance.playerClass;
				MonoSingleton<BraveChainGuage>.instance.Guage = p.braveChainCount;
				MonoSingleton<BraveChainGuage>.instance.AttackBonus = p.braveChainBonus();
				// The gear lock is hidden when the chain count is zero or negative.
				if (p.braveChainCount <= 0)
				{
					MonoSingleton<GameManager>.instance._playerManager.gearLock.SetActive(false);
				}
			}
			else
			{
				if (m_effectCreator != null)
				{
					m_effectCreator.CreateEffectOnEffectRoot("01_EffectDungeonIn");
				}
				_playerManager.SetFadeIn();
				MessageWait(1f);
				UpdateBraveCursor();
			}
			isAutoLoaded = false;
			buttonLogView.SetActive(true);
			buttonAuto.gameObject.SetActive(true);
			IsRunMainLoopFlag = true;
			Configure.Condition("Dev", () =>
			{
				// This value is read through UnityEngine.PlayerPrefs, unlike the other settings,
				// which use PellevoLib.CS.PlayerPrefs. Only mode 2 turns auto play on.
				int devAutoPlayMode = UnityEngine.PlayerPrefs.GetInt("dev_autoplay_mode");
				if (devAutoPlayMode == 2)
				{
					IsAutoPlayFlag = true;
					updateAutoButton();
				}
			});
			MonoSingleton<PlayConfigManager>.Instance.IsPlaySound = true;
			// Runs for as long as the coroutine lives. The Lua hook runs only when scripts are
			// ready and the function is defined, and mainLoop runs once every frame either way.
			while (true)
			{
				if (ScriptMachine.Instance.IsUpdateReady && ScriptMachine.Instance.HasFunction("Hooks.UpdateInGameScene"))
				{
					ScriptMachine.Instance.Execute("Hooks.UpdateInGameScene");
				}
				mainLoop();
				yield return 0;
			}
		}
	}
}
