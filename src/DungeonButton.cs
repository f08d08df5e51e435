/*
 * Drives one dungeon-list button: other code sets its id, labels, icon sprites and item counters
 * through setters, and a click is routed by the GameObject's name (Story, Tutorial, Area,
 * Exchange, Event, Debug, otherwise a plain dungeon). Start waits for the user data singleton to
 * be ready before Update does anything. Update then applies the windows armed by SetEnableTime and
 * SetDisableTime, and refreshes bonus text and item counts. Several paths check for a
 * DungeonButtonEventManager on the parent: with one, the whole button is hidden, and without one,
 * only the labels shrink to zero scale.
 */
using PellevoLib.CS;
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;

public class DungeonButton : MonoBehaviour
{
public UILabel labelName;
public UILabel labelStamina;
public UILabel labelBF;
public UISprite spriteButton;
public UISprite spriteFlash;
public UISprite spriteIcon;
public UISprite spriteClear;
public bool IsTutorial;
public UILabel labelDropUp;
public UILabel labelRest;
public UIButton buttonDungeon;

/// <summary>
/// Closing time of the window; Update reads it only while isLimitTime is true.
/// </summary>
public DateTime disableDate;
/// <summary>
/// Opening time of the window; Update reads it only while isOpenTime is true.
/// </summary>
public DateTime enableDate;

//追加
public GameObject stackItem;			//アイテム表示
public GameObject challengeButton;		//特別ダンジョンボタン
public GameObject dialogChallenge;		//特別ダンジョン説明画面
public GameObject containerIcon;		//アイコン

public UISprite spriteLock;

/// <summary>
/// Set by SetDisableTime and cleared by Update once the remaining-time text turns empty.
/// </summary>
private bool isLimitTime = false;
/// <summary>
/// Set by SetEnableTime and cleared by Update once the server time is inside the enable window.
/// </summary>
private bool isOpenTime = false;
/// <summary>
/// When true, Update returns at once, so no timer or label logic runs.
/// </summary>
private bool isAllView = false;		//ボタンを全てONにする
private bool isExchange = false;
private int stackItemId;
private UILabel labelStackItem;
/// <summary>
/// Caches the last remaining-time text so the labels change only when that text changes; SetBonus
/// resets it to empty.
/// </summary>
private string lastRestStr = string.Empty;
/// <summary>
/// Holds the normalized upper-case property from SetProperty so SetClear can reapply the same icon
/// set.
/// </summary>
private string property = string.Empty;
/// <summary>
/// Holds up to five cloned challenge buttons, indexed by the idx passed to SetChallengeButton.
/// </summary>
private GameObject[] challengeButtons = new GameObject[5];

/// <summary>
/// Maps upper-case property keys to the suffix used in icon sprite names; a key outside these six
/// makes the lookup in SetProperty throw.
/// </summary>
private static Dictionary<string,string> spriteSuffixByProperty = new Dictionary<string, string> {
	{"NONE", "0n"},
	{"FIRE", "1r"},
	{"WATER", "2b"},
	{"TREE", "3g"},
	{"LIGHT", "4l"},
	{"DARK", "5d"},
};

//ダンジョンID
private int id;

//1秒ごとに判定するためのクソ実装
private int checkSecond;
/// <summary>
/// Gates Update until Start has seen ready user data.
/// </summary>
private bool isReady = false;
/// <summary>
/// Set only by the Tutorial click path, so a tutorial button starts its tutorial at most once.
/// </summary>
private bool endClick = false;

/// <summary>
/// Polls once per frame, and checks for null before IsReady so it cannot dereference a missing
/// singleton.
/// </summary>
private IEnumerator Start()
{
	while (Singleton<UserData>.Instance == null || !Singleton<UserData>.Instance.IsReady) {
		yield return 0;
	}
	// Seeds the cached second, so the first Area refresh in Update waits until the server second
	// changes.
	checkSecond = Singleton<UserData>.Instance.ServerNow.Second;
	isReady = true;
}

private void Update()
{
	if (!isReady) return;
	if (isAllView) return;
	
	if (isOpenTime)
	{
		// A positive enableTime means the window has not opened yet; a positive disableTime means
		// it has not closed yet.
		TimeSpan enableTime = enableDate - Singleton<UserData>.Instance.ServerNow;
		TimeSpan disableTime = disableDate - Singleton<UserData>.Instance.ServerNow;
		DungeonButtonEventManager manager = transform.parent.gameObject.GetComponent<DungeonButtonEventManager>();
		
		if (enableTime.TotalSeconds > 0)
		{
			if(manager != null){
				// Alpha 0 also blocks input, because ClickButton ignores clicks while alpha is
				// below 1.
				this.GetComponent<UIWidget>().alpha = 0.0f;
			}else{
				labelRest.transform.localScale = Vector3.zero;
				labelDropUp.transform.localScale = Vector3.zero;
			}
		}
		else if(disableTime.TotalSeconds > 0){
			isOpenTime = false;
			if(manager != null){				
				this.GetComponent<UIWidget>().alpha = 1.0f;
				manager.SetEventButtons(false);
			}else{
				labelRest.transform.localScale = Vector3.one;
				labelDropUp.transform.localScale = Vector3.one;
			}
		}		
	}
	if (isLimitTime)
	{
		// An empty remaining-time string is treated as expired: the event button is hidden and
		// user data refreshed, or the labels are blanked and shrunk.
		if (lastRestStr != DfangUtil.RestTimeString(disableDate)) {
			lastRestStr = DfangUtil.RestTimeString(disableDate);
			if (lastRestStr == string.Empty)
			{
				DungeonButtonEventManager manager = transform.parent.gameObject.GetComponent<DungeonButtonEventManager>();
				if(manager != null){
					gameObject.SetActive(false);
					// Forces a full user refresh after the event button hides itself.
					HomeManager.instance.UpdateUserAllForce();
				}else{
					labelDropUp.text = string.Empty;
					labelRest.transform.localScale = Vector3.zero;
					labelDropUp.transform.localScale = Vector3.zero;
				}
				isLimitTime = false;
			}
			else
			{
				labelRest.text = lastRestStr;
			}
		}
		else
		{
			// Covers a cache that is already empty, e.g. right after SetBonus reset lastRestStr
			// while the time string is also empty, so expiry is still handled.
			if (lastRestStr == string.Empty)
			{
				DungeonButtonEventManager manager = transform.parent.gameObject.GetComponent<DungeonButtonEventManager>();
				if(manager != null){
					gameObject.SetActive(false);
					HomeManager.instance.UpdateUserAllForce();
				}else{
					labelDropUp.text = string.Empty;
					labelRest.transform.localScale = Vector3.zero;
					labelDropUp.transform.localScale = Vector3.zero;
				}
				isLimitTime = false;
			}
		}
	}
	
	if (name.Contains("Area"))
	{
		// エリアマップ
		if (checkSecond != Singleton<UserData>.Instance.ServerNow.Second) {	// n秒ごとに判定する
			checkSecond = Singleton<UserData>.Instance.ServerNow.Second;
			// Resets both labels first so they stay blank when no event applies; with these values
			// labelDropUp sits at (240, 30) since -30+60+0 = 30, and labelRest at (240, -30).
			SetBonus(string.Empty, string.Empty, 240f, -30f, 0f);
			
			UserData.EventDungeon eDungeon = Singleton<UserData>.Instance.FindEnabledEventDungeon(id);
			if (eDungeon != null)
			{
				// The indexer requires id to be present in areaDataDict; only NORMAL areas show
				// the event bonus.
				StageDataManager.AreaData area = StageDataManager.Instance.areaDataDict[id];
				if (area.kind == "NORMAL")
				{
					string bonusMessage = DfangUtil.BonusMessage(eDungeon);
					SetBonus(bonusMessage, string.Empty, 240f, -30f, 0f);
					labelRest.text = DfangUtil.RestTimeString(eDungeon.DisabledAt);
				}
			}
		}
	}
	else if (name.Contains("Event"))
	{
		// イベントダンジョン
		UserData.EventDungeon eDungeon = Singleton<UserData>.Instance.FindEnabledEventDungeon(id);
		if (eDungeon != null)
		{
			DateTime now = Singleton<UserData>.Instance.ServerNow;
			// The window is half-open: the bonus shows from EnabledAt up to, but not including,
			// DisabledAt.
			if (eDungeon.EnabledAt <= now && now < eDungeon.DisabledAt)
			{
				labelDropUp.text = DfangUtil.BonusMessage(eDungeon);
			}
			else
			{
				labelDropUp.text = string.Empty;
			}
		}
		else
		{
			labelDropUp.text = string.Empty;
		}
	}
	
	// Keeps the exchange counter in step with the current stack item count every frame.
	if (isExchange && labelStackItem != null)
	{
		UserData.StackItem item = Singleton<UserData>.Instance.FindStackItemById(stackItemId);
		labelStackItem.text = string.Empty + item.Num;
	}
	
	//スタックアイテムを消費する場合
	UserData.StackItem requireItem = this.GetRequireStackItem();
	if(requireItem.StackItemId != 0 && labelStackItem != null){
				labelStackItem.text = string.Empty + requireItem.Num;
	}
}

public void SetID( int arg_id )
{
	id = arg_id;
}

public void SetName(string name)
{
	if(labelName != null){
		labelName.text = name;
	}
}

/// <summary>
/// Clearing lastRestStr makes Update rewrite the remaining-time label on its next change check;
/// labelRest is touched only when labelDropUp exists.
/// </summary>
public void SetBonus(string message, string rest, float adj_x = 0f, float adj_y = 0f, float adj_y2 = 0f)
{
	lastRestStr = string.Empty;
	if(labelDropUp != null){
		labelDropUp.text = message;
		labelDropUp.gameObject.SetActive(true);
		// The bonus label sits 60 units above the rest label, plus adj_y2.
		labelDropUp.gameObject.transform.localPosition = new Vector3(adj_x, adj_y + 60 + adj_y2 , 0);
		labelRest.text = rest;
		labelRest.gameObject.SetActive(true);
		labelRest.gameObject.transform.localPosition = new Vector3(adj_x, adj_y, 0);
	}
}

public void SetStamina(int stamina)
{
	if(labelStamina != null){
		labelStamina.gameObject.SetActive(true);
		labelStamina.text = string.Empty + stamina;
	}
}

public void SetBF(int bf)
{
	if(labelBF != null){
		// For example, 3 becomes "3F".
		labelBF.text = string.Empty + bf + "F";
	}
}

public void SetDisableTime(DateTime dis_date)
{
	disableDate = dis_date;
	// Arms the remaining-time countdown that Update runs.
	isLimitTime = true;
}

public void SetEnableTime(DateTime enable_date)
{
	enableDate = enable_date;
	// Arms the hidden-until-open check that Update runs.
	isOpenTime = true;
}

public void PlayFlash()
{
	// Hides the button sprite until ActiveButton shows it again; the flash plays 0.3 seconds
	// later.
	spriteButton.gameObject.SetActive(false);
	StartCoroutine(makeFlash());
}

IEnumerator makeFlash()
{
	yield return new WaitForSeconds( 0.3f );
	SoundManager.PlaySE("appearDungeon");
	spriteFlash.gameObject.GetComponent<UIPlayTween>().Play(true);
	yield return 0;
}

public void ActiveButton()
{
	spriteButton.gameObject.SetActive(true);
}

/// <summary>
/// Reapplies the stored property to the icon set; if SetProperty was never called, the empty
/// property becomes "NONE". Also swaps in the clear icon and hides the lock.
/// </summary>
public void SetClear()
{
	spriteClear.gameObject.SetActive(false);
	
	SetProperty(property, true);
	
	if(containerIcon != null){
		containerIcon.transform.FindChild("Sprite(IconClear)").gameObject.SetActive(true);
		containerIcon.transform.FindChild("Sprite(IconNew)").gameObject.SetActive(false);
	}
	
	if(spriteLock != null){
		spriteLock.gameObject.SetActive(false);
	}
}

/// <summary>
/// Shows the new icon instead of the clear icon.
/// </summary>
public void SetNew()
{
	spriteClear.gameObject.SetActive(false);
	
	if(containerIcon != null){
		containerIcon.transform.FindChild("Sprite(IconClear)").gameObject.SetActive(false);
		containerIcon.transform.FindChild("Sprite(IconNew)").gameObject.SetActive(true);
	}
}

/// <summary>
/// Hides both status icons.
/// </summary>
public void SetDefault()
{
	spriteClear.gameObject.SetActive(false);

	if(containerIcon != null){
		containerIcon.transform.FindChild("Sprite(IconClear)").gameObject.SetActive(false);
		containerIcon.transform.FindChild("Sprite(IconNew)").gameObject.SetActive(false);
	}
}

/// <summary>
/// The name checks run in order, so a name containing several keywords takes the first matching
/// branch.
/// </summary>
public void ClickButton()
{
	// Disable時はクリック無効
	UIWidget widget = this.GetComponent<UIWidget>();
	// Widgets still hidden by Update's open-time check have alpha below 1 and ignore clicks.
	if (widget != null && widget.alpha < 1.0f) {
		return;
	}
	if (endClick) {
		return;
	}
	
	if (name.Contains("Story"))
	{
		// The id is zero-padded to six digits, e.g. id 12 gives "SO:A000012".
		StoryManager.instance.MakeStory("SO:A" + string.Format( "{0:D6}", id ), null);
	}
	else if (name.Contains("Tutorial"))
	{
		endClick = true;
		// Takes the last two characters of the name as the tutorial number, e.g. "Tutorial03"
		// gives 3; Parse throws if they are not digits.
		int tutorialNum = Int32.Parse(name.Substring(name.Length-2));
		
		TutorialController.Start(tutorialNum);
		
		AndroidBackKeyManager.Pop();
		FooterButtonManager.instance.SetFooterEnable();
	}
	else if (name.Contains("Area"))
	{
		HomeManager.instance.OpenDungeonSelect(id);
	}
	else if (name.Contains("Exchange"))
	{
		HomeManager.instance.OpenExchangeWebView(id);
	}
	else if (name.Contains("Event"))
	{
		// Only a locked event area with this id gets the unlock dialogs; otherwise the loop ends
		// and the dungeon select opens.
		for (int i = 0; i < Singleton<UserData>.Instance.Event.EventAreas.Count; i++)
		{
			if (Singleton<UserData>.Instance.Event.EventAreas[i].AreaId == id && Singleton<UserData>.Instance.Event.EventAreas[i].Locked) {
				// Locked ならダンジョン開放できるか確認
				StageDataManager.AreaData area = StageDataManager.Instance.areaDataDict[id];
				UserData.StackItem stackItem = Singleton<UserData>.Instance.FindStackItemById(area.unlockStackItemId);
				
				// Index 0 is the first button label passed ("はい"), which confirms the unlock.
				if(stackItem.Num >= area.unlockStackItemNum){
					CommonDialog.Instance.Open2("チケット利用確認", "\n" + stackItem.Name
				                                                + "を、" + area.unlockStackItemNum + "枚使って"
				                                                + "\n「" + area.areaName + "」を、"
				                                                + "\n" + area.unlockTime + "分間、開放します。"
				                                                + "\n"
				                                                + "\n利用して、よろしいですか？"
				                                                + "\n※探索にはスタミナが必要です。", (n) => {
						if (n == 0) {
							unlockEvent( id, area.unlockStackItemId );
						}
						
					}, "はい", "いいえ", null);
					
				}else{
					CommonDialog.Instance.Open2("チケット所持不足", "\n" + stackItem.Name
				                                                + "が足りません。"
				                                                + "\nこのダンジョンの開放には、"
				                                                + "\n" + area.unlockStackItemNum + "枚が必要です。"
				                                                + "\n"
				                                                + "\nショップに移動して"
				                                                + "\nエメラルドで交換しますか？", (n) => {
						if (n == 0) {
							HomeManager.instance.GachaToShop();
						}
						
					}, "はい", "いいえ", null);
				}
				// Returning here keeps the dungeon select from opening while a dialog is shown.
				SoundManager.PlaySE("button_on");
				return;
			}
		}
		
		HomeManager.instance.OpenDungeonSelect(id);
	}
	else if (name.Contains("Debug"))
	{
		HomeManager.instance.GotoDungeon(id, true);
		// Deactivates the ancestor five levels up, which closes the debug list this button was
		// cloned into.
		transform.parent.parent.parent.parent.parent.gameObject.SetActive(false);
	}
	else
	{
		// Stays 0 when the dungeon is unknown or its area needs no item, and then the dungeon
		// opens directly.
		int require = 0;
		if (StageDataManager.Instance.dungeonDataDict.ContainsKey(id)) {
			var dungeonData = StageDataManager.Instance.dungeonDataDict[id];
			require = dungeonData.area.requireStackItemId;
		}
		
		if (require != 0) {
            // The template must exist for this id, because the indexer throws otherwise.
            UserData.StackItemTemplate template = UserData.StackItemTemplate.Dict[require];
			CommonDialog.Instance.Open2(
                StringManager.GetString("System:REQUIRE_STACK_ITEM_TITLE"),
                StringManager.Format("System:REQUIRE_STACK_ITEM", template.Name),
                (n) => {
					if (n == 0) {
                        HomeManager.instance.GotoDungeon(id, true);
					}
				},
                "はい",
                "いいえ",
                null);

		} else {
        	HomeManager.instance.GotoDungeon(id, true);
		}
	}
}

/// <summary>
/// Records an analytics event, then posts the unlock; the success callback shows a confirmation,
/// refreshes user data and plays a sound.
/// </summary>
private void unlockEvent(int area_id, int stack_item_id)
{
	FiveRocksUnity.FiveRocks.TrackEvent("dungeon", "unlock", area_id.ToString(), string.Empty, -1);

	WebApiManager.instance.Request(
        "game/unlock_area",
        new global::Newtonsoft.Json.Linq.JObject{
			{ "area_id", area_id },
        },
        (res) => {
		UserData.StackItem stackItem = Singleton<UserData>.Instance.FindStackItemById(stack_item_id);
		// Looks up the area by the field id, the same value ClickButton passes as area_id.
		StageDataManager.AreaData area = StageDataManager.Instance.areaDataDict[id];
		CommonDialog.Instance.Open("チケット利用完了",
		                           "\n" + stackItem.Name
		                           + "を使って"
		                           + "\n「" + area.areaName + "」"
		                           + "\nを開放しました。", null, "閉じる");
		
		HomeManager.instance.UpdateUserAllForce();
		SoundManager.PlaySE("equipItem");
	},
        null);
}

//教会の祈りボタンを押した時に呼ぶ
public void EnableButton()
{
	buttonDungeon.isEnabled = true;
}

//教会の祈りボタンを押した時に呼ぶ
public void DisableButton()
{
	buttonDungeon.isEnabled = false;
}

/// <summary>
/// Null or empty becomes "none" and then "NONE"; e.g. "fire" becomes "FIRE", suffix "1r", base
/// sprite "dungeon_icon_base_1r". The property is stored even when containerIcon is null.
/// </summary>
public void SetProperty(string prop, bool is_open = false)
{
	if(string.IsNullOrEmpty( prop )){
		prop = "none"; //なにも設定してないときはnoneにしとく。
	}
	prop = prop.ToUpper();
	property = prop;
	
	if(containerIcon == null) return;
	
	var spriteSuffix = spriteSuffixByProperty[property];
	containerIcon.transform.FindChild("Sprite(Base)").gameObject.GetComponent<UISprite>().spriteName = "dungeon_icon_base_" + spriteSuffix;
	containerIcon.transform.FindChild("Sprite(Door)").gameObject.GetComponent<UISprite>().spriteName = "dungeon_icon_door_close_" + spriteSuffix;
	containerIcon.transform.FindChild("Sprite(TorchLeft)").gameObject.GetComponent<UISprite>().spriteName = "dungeon_icon_torch_" + spriteSuffix + "_1";
	containerIcon.transform.FindChild("Sprite(TorchLeft)").gameObject.GetComponent<UISprite>().spriteName = "dungeon_icon_torch_" + spriteSuffix + "_1";
	containerIcon.transform.FindChild("Sprite(TorchLeft)").gameObject.GetComponent<UISpriteAnimation>().namePrefix = "dungeon_icon_torch_" + spriteSuffix;
	containerIcon.transform.FindChild("Sprite(TorchRight)").gameObject.GetComponent<UISprite>().spriteName = "dungeon_icon_torch_" + spriteSuffix + "_1";
	containerIcon.transform.FindChild("Sprite(TorchRight)").gameObject.GetComponent<UISpriteAnimation>().namePrefix = "dungeon_icon_torch_" + spriteSuffix;
}

/// <summary>
/// target_no indexes Event.EventAreas and is ignored when negative; is_exchange switches both the
/// sprite name and the exchange counter.
/// </summary>
public void SetEventImage(int arg_id, bool is_exchange = false, int target_no = -1){
	
	//非同期処理なのでこれをもたないといけない
	spriteIcon.gameObject.SetActive(false);
	labelName.gameObject.SetActive(false);
	if(stackItem != null){
		stackItem.SetActive(false);
	}
	
	// The id is padded to five digits, e.g. 42 gives "Event00042Atlas.unity3d".
	string fileName = "Event" + arg_id.ToString("D5") + "Atlas.unity3d";
	FileManager.IFile eventAtlasFile = FileManager.CacheManager.Find( fileName );
	if (eventAtlasFile == null)
	{
		// This callback runs after the load finishes; a failed load leaves the button sprite
		// unchanged, and a successful one is cached for later calls.
		FileManager.FileLoader.LoadAsync(fileName, (FileManager.IFile value) => {
			if(value != null && !value.IsLoadError){
				FileManager.CacheManager.Add( value, fileName );
				
				GameObject eventAtlasObject = FileManager.FileManager.FindAssetObject( value, typeof(GameObject), newScene: true ) as GameObject;
				
				spriteButton.atlas = eventAtlasObject.GetComponent<UIAtlas>();
				if(is_exchange){
					spriteButton.spriteName = "EventExchange" + arg_id.ToString("D5");
				}else{
					spriteButton.spriteName = "EventButton" + arg_id.ToString("D5");
				}
				// Keeps the parent button's normal sprite matched to the event image, so state
				// changes return to it.
				spriteButton.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteButton.spriteName;
				spriteButton.MakePixelPerfect();
			}
		});
	}
	else
	{
		GameObject eventAtlasObject = FileManager.FileManager.FindAssetObject( eventAtlasFile, typeof(GameObject), newScene: true ) as GameObject;
		
		spriteButton.atlas = eventAtlasObject.GetComponent<UIAtlas>();
		if(is_exchange){
			spriteButton.spriteName = "EventExchange" + arg_id.ToString("D5");
		}else{
			spriteButton.spriteName = "EventButton" + arg_id.ToString("D5");
		}
		spriteButton.transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteButton.spriteName;
		spriteButton.MakePixelPerfect();
	}
	
	//交換所アイテムを設定する
	if(is_exchange){
		isExchange = is_exchange;
		stackItem.SetActive(true);
		//アイコン表示
		stackItemId = StageDataManager.Instance.areaDataDict[arg_id].stackItemId;
		UISprite spriteStackItem = stackItem.transform.FindChild("Sprite(StackItem)").gameObject.GetComponent<UISprite>();
		spriteStackItem.spriteName = "mc_stack_item" + stackItemId;
		
		UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(spriteStackItem.spriteName);
		if (atlas != null) {
			spriteStackItem.atlas = atlas;
		}
		
		//残数表示
		labelStackItem = stackItem.transform.FindChild("Label(StackItem)").gameObject.GetComponent<UILabel>();
		UserData.StackItem item = Singleton<UserData>.Instance.FindStackItemById(stackItemId);
		labelStackItem.text = string.Empty + item.Num;
	}
	
	//スタックアイテムを消費する場合
	UserData.StackItem requireItem = this.GetRequireStackItem();
	// The exchange, required-item and lock sections run in that order and share the same sprite
	// and label, so the last one that applies decides what is shown.
	if(requireItem.StackItemId != 0){
		stackItem.SetActive(true);
		//アイコン表示
		UISprite spriteStackItem = stackItem.transform.FindChild("Sprite(StackItem)").gameObject.GetComponent<UISprite>();
		spriteStackItem.spriteName = "mc_stack_item" + requireItem.StackItemId;
		
		UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(spriteStackItem.spriteName);
		if (atlas != null) {
			spriteStackItem.atlas = atlas;
		}
		
		//残数表示
		labelStackItem = stackItem.transform.FindChild("Label(StackItem)").gameObject.GetComponent<UILabel>();
		labelStackItem.text = string.Empty + requireItem.Num;
	}

	//イベントダンジョンが開放処理に関する対策しなければならない場合
	if(spriteLock != null){
		StageDataManager.AreaData area = StageDataManager.Instance.areaDataDict[arg_id];
		spriteLock.gameObject.SetActive(false);
		// The lock applies only when a valid target_no is given and that event area is locked; it
		// then shows the unlock item's count.
		if( target_no > -1 && Singleton<UserData>.Instance.Event.EventAreas[target_no].Locked ){
			spriteLock.gameObject.SetActive(true);
			stackItem.SetActive(true);
			UISprite spriteStackItem = stackItem.transform.FindChild("Sprite(StackItem)").gameObject.GetComponent<UISprite>();
			spriteStackItem.spriteName = "mc_stack_item" + area.unlockStackItemId;
			
			UIAtlas atlas = MapChipsIconManager.Instance.GetAtlas(spriteStackItem.spriteName);
			if (atlas != null) {
				spriteStackItem.atlas = atlas;
			}
			
			labelStackItem = stackItem.transform.FindChild("Label(StackItem)").gameObject.GetComponent<UILabel>();
			UserData.StackItem item = Singleton<UserData>.Instance.FindStackItemById(area.unlockStackItemId);
			labelStackItem.text = string.Empty + item.Num;
		}
	}
}


/// <summary>
/// idx must be below 5. Slots fill leftward from x = 0: with num = 3, idx 0, 1 and 2 sit at -88,
/// -44 and 0.
/// </summary>
public void SetChallengeButton(int idx, int num, bool achieve)
{
	//挑戦用ダンジョンボタンを作る
	//前のボタンをクリアする
	if(challengeButtons[idx] != null){
		// Destroys an earlier clone in the same slot before reusing it.
		Destroy(challengeButtons[idx]);
		challengeButtons[idx] = null;
	}
	
	challengeButtons[idx] = (GameObject)Instantiate(challengeButton);
	challengeButtons[idx].transform.FindChild("Sprite(Star)").gameObject.SetActive(achieve); // 達成状態
	challengeButtons[idx].transform.parent = this.transform;
	challengeButtons[idx].transform.localPosition = new Vector3( (num-1)*-44 + idx*44, 0 ,0);
	challengeButtons[idx].transform.localScale = Vector3.one;
	challengeButtons[idx].SetActive(true);
}

public void ClearChallengeButton()
{
	for(int i=0; i<challengeButtons.Length; i++){
		if(challengeButtons[i] != null){
			Destroy(challengeButtons[i]);
			challengeButtons[i] = null;
		}
	}
}

public int GetDungeonID()
{
	return id;
}


// 開発用
public void SetDebug(){
	Configure.Condition("Dev", () => {
		isAllView = true;
		gameObject.SetActive(true);
		DungeonButtonEventManager manager = transform.parent.gameObject.GetComponent<DungeonButtonEventManager>();
		if(manager != null){
			this.GetComponent<UIWidget>().alpha = 1.0f;
		}
	});
}

/// <summary>
/// Resets the stored per-id flag, keyed "area_info_" for Area and Event buttons and "dungeon_info_"
/// otherwise, then flushes.
/// </summary>
public void DebugClearDispStoryFlag()
{
	Configure.Condition("Dev", () => {
		if (name.Contains("Area"))
		{
			PellevoLib.CS.PlayerPrefs.SetInt("area_info_" + id, 0);
		}
		else if (name.Contains("Event"))
		{
			PellevoLib.CS.PlayerPrefs.SetInt("area_info_" + id, 0);
		}
		else
		{
			PellevoLib.CS.PlayerPrefs.SetInt("dungeon_info_" + id, 0);
		}
		PellevoLib.CS.PlayerPrefs.Flush();
	});
}


/// <summary>
/// Picks the first mission not yet achieved; if all are achieved, idx stays 0.
/// </summary>
public void SetChallengeDialog(){
	//見てない、クリアしてないチャレンジを見つける
	int idx = 0;
	int missionCount = StageDataManager.Instance.dungeonDataDict[id].mission_jobject.Count;
	for(int i=0; i<missionCount; i++){
		if(!Singleton<UserData>.Instance.IsMissionAchieved(id, i)){
			idx = i;
			break;
		}
	}
	
	dialogChallenge.GetComponent<DialogChallengeManager>().SetChallengeData(id, idx);
	dialogChallenge.GetComponent<GeneralDialogManager>().OnOpen();
}

/// <summary>
/// Falls back to the item for id 0 when the area is unknown, and callers read StackItemId 0 as no
/// requirement.
/// </summary>
public UserData.StackItem GetRequireStackItem()
{
	if (!StageDataManager.Instance.areaDataDict.ContainsKey(id)) {
		return Singleton<UserData>.Instance.FindStackItemById(0);
	}
	StageDataManager.AreaData area = StageDataManager.Instance.areaDataDict[id];
	
	int requireItemId = area.requireStackItemId; //特別ダンジョンを消費するタイプ
	
	return Singleton<UserData>.Instance.FindStackItemById(requireItemId);
}
}
