/*
 * Holds the signed-in player's profile as one shared instance: currencies, stamina, fangs and
 * equip sets, stack items, presents, missions, stats, and server-sent settings and time tables.
 * The constructor runs Clear to build empty fang storage and equip sets; Init then fills fields
 * from the server's user JSON and ends by calling Update, which refreshes the parts that later
 * responses also carry. Server timestamps for stamina are rebased onto the local clock when read,
 * while ServerNow adds the stored offset back so event and time-table windows are tested in server
 * time. Fangs are filtered and sorted in place by options cached in memory and kept in
 * PlayerPrefs. Item use runs through dialogs and the web API and reports its outcome through an
 * observable, and stack-item changes are announced on OnChange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;

/// <summary>
/// Exported to Lua by SLua, like the nested classes marked the same way.
/// </summary>
[SLua.CustomLuaClass]
public class UserData : Singleton<UserData> {
	public static readonly int MAX_FANG_SET = 5;

	/// <summary>
	/// Private so the Singleton base owns creation; Clear runs here so Fangs and the equip sets are
	/// never null before Init.
	/// </summary>
	private UserData() {
		Clear();
	}

	/// <summary>
	/// Returns the same object as Instance, as a plain static method.
	/// </summary>
	public static UserData GetUserDataInstance()
	{
		return UserData.Instance;
	}

	public int NewClearDungeon = -1;
	public int NewClearArea = -1;

	public int StoryClearDungeon = -1;
	public int StoryClearArea = -1;

	/// <summary>
	/// Set by Init from the server and compared with newDungeon in IsNewDungeon; -1 until Init
	/// runs.
	/// </summary>
	public int AreaNo = -1;
	public int DungeonNo = -1;

	public int Id;

	/// <summary>
	/// Created by Clear. Fangs returns this same list, not a copy, so outside code such as
	/// PresentCommandResult.UpdateUserData adds to it directly.
	/// </summary>
	List<MonsterFang> fangs;
	public List<MonsterFang> Fangs { get { return this.fangs; } }
	public int UserCode;
	public string Name;
	public string InviteId;
	public string SecretCode;
	public string Role;

	public int Gold;

	public int Emerald;
	public int Scale; 
	public int ClearDungeon;

	public int WarehouseMax;

	public int MonsterBoxMax;

	public int BagItemMax;

	public int Stamina;
	public int StaminaMax;
	public int CostMax;

	public int HouseLevel;
	public int HouseImage;
	public int HouseImagePrev;

	public int Exp;
	public int CurExpTotal;
	public int NextExpTotal;
	public bool NewDungeon;

	/// <summary>
	/// Kept on the local clock: Init, Update and UseItem set it to local now minus the server-side
	/// time since the change.
	/// </summary>
	public DateTime LastStaminaChangedAt;

	/// <summary>
	/// Server time minus local time, taken once in Init; ServerNow adds it to DateTime.Now.
	/// </summary>
	public TimeSpan TimeDiff;

	/// <summary>
	/// Read from PlayerPrefs in Init, with true when nothing is stored; only IsNewDungeon reads it.
	/// </summary>
	bool newDungeon;

	/// <summary>
	/// Sent back to the server as is by SavePref.
	/// </summary>
	public JToken Pref;

	public EventInfo Event;

	public InviteInfoData InviteInfo;

	public bool IsReady;

	/// <summary>
	/// Resets the fang list, sets the box size to 30 until Init reads fang_box, and rebuilds the
	/// equip sets.
	/// </summary>
	public void Clear() {
		this.fangs = new List<MonsterFang>();
		this.MonsterBoxMax = 30;
		this.EquipFangs = new MonsterFang[3];
		this.EquipFangSets = new List<List<MonsterFang>>();
		// The set count comes from configuration with a default of 3, and each set starts with
		// three null slots. Init later indexes this list with current_equip_fang_set, so that
		// value must be below the count made here.
		int maxFangSet = Configure.GetInt("Home.MaxFangSet", 3);
		for (int i = 0; i < maxFangSet; ++i) {
			this.EquipFangSets.Add(new List<MonsterFang>{ null, null, null });
		}
	}

	/// <summary>
	/// Compares dotted version strings numerically, and equal counts as after. Settings must
	/// already be set by Update, and both strings must parse as a Version.
	/// </summary>
	public bool IsServerAfter(string version) {
		return new Version(Settings.ServerVersion) >= new Version(version);
	}

	/// <summary>
	/// Stamina projected to now without a server call. The configured value is treated as the
	/// number of seconds per point regained.
	/// </summary>
	public int StaminaNow {
		get {
			if (Stamina >= StaminaMax) return Stamina;

			// Both times are on the local clock: LastStaminaChangedAt was rebased onto local time
			// by the server's own offset wherever it is set.
			var timerSpan = (DateTime.Now - LastStaminaChangedAt).TotalSeconds;
			// If the local moment is earlier than the last change, no regeneration is counted.
			if (timerSpan < 0) return Stamina;
			// The division is floating point and the cast truncates. Example: Stamina 5,
			// StaminaMax 10, 600 seconds per point, 1500 seconds elapsed gives 5 + 2.5 = 7.5,
			// capped at 10, returned as 7.
			return (int)Math.Min(StaminaMax, Stamina + timerSpan / Configure.GetInt("Home.RegainStaminaPerSec", 600));
		}
	}

	/// <summary>
	/// Seconds until the next stamina point. It takes the moment stamina would be full, clamps the
	/// time left at zero, and keeps only the part within one regain period.
	/// </summary>
	public int StaminaRestSeconds {
		get {
			DateTime now = DateTime.Now;
			// Full time is the last change plus one period for each missing point.
			DateTime regain = this.LastStaminaChangedAt.AddSeconds(Configure.GetInt("Home.RegainStaminaPerSec", 600) * (this.StaminaMax - this.Stamina));
			// スマホに時刻をイジられた時の回避
			int result = (int)(Math.Max(0, (regain - now).TotalSeconds)) % Configure.GetInt("Home.RegainStaminaPerSec", 600);
			// Example: last change at 11:50:00, stamina 5 of 10, 600 s per point gives full at
			// 12:40:00. At 12:01:40 that is 2300 s, and 2300 % 600 = 500. When stamina is already
			// full the result is 0.
			return result;
		}
	}

	/// <summary>
	/// The equip set in use, copied as an array from EquipFangSets at the end of Init.
	/// </summary>
	public MonsterFang[] EquipFangs;
	public List<List<MonsterFang>> EquipFangSets;
	public int CurrentEquipFangSet;

	/// <summary>
	/// Keys read with an explicit cast are required in the JSON. Keys read through GetOrDefault are
	/// optional and fall back to the given default.
	/// </summary>
	public void Init(JToken json) {
		this.Name = json.GetOrDefault("name", string.Empty);
		this.Scale = (int)json["scale"];
		this.Gold = (int)json["gold"];
		this.Emerald = (int)json["emerald"];
		this.Stamina = (int)json["stamina"];
		this.StaminaMax = (int)json["stamina_max"];
		// Both values are taken at almost the same moment, so the difference is the server's clock
		// lead over the device.
		this.TimeDiff = DateTime.Parse((string)json["now"]) - DateTime.Now;
		// Example: server now 12:00:00 and last change 11:50:00 gives ten minutes, so the field
		// becomes local now minus ten minutes, whatever the device clock reads.
		this.LastStaminaChangedAt = DateTime.Now - (DateTime.Parse((string)json["now"]) - DateTime.Parse((string)json["last_stamina_changed_at"]));
		this.CostMax = (int)json["cost_max"];
		this.HouseLevel = (int)json["home_level"];
		this.HouseImage = (int)json["home_image_base"];
		this.HouseImagePrev = this.HouseImage;
		this.Exp = (int)json["exp"];
		this.CurExpTotal = (int)json["cur_exp_total"];
		this.NextExpTotal = (int)json["next_exp_total"];
		this.AreaNo = (int)json["area_no"];
		this.DungeonNo = (int)json["dungeon_no"];
		// Stored across sessions; IsNewDungeon writes false here after the first hit.
		this.newDungeon = PlayerPrefs.GetBool("new_dungeon", true);
		this.MonsterBoxMax = (int)json["fang_box"];

		this.Pref = json["pref"];
		this.CurrentEquipFangSet = (int)json["current_equip_fang_set"];
		this.Trophy = JsonUtil.Deserialize<TrophyData>(json["trophy"]);
		this.Missions = JsonUtil.Deserialize<List<Mission>>(json["missions"]);

		this.PackNo = json.GetOrDefault("pack_no", 0);
		this.CustomButtons = json.GetOrDefault("custom_buttons", new JArray()).ToJArray();

		// Built from an empty object when pvp is absent. It must exist before Update runs, because
		// Update writes Pvp.Dp.
		this.Pvp = JsonUtil.Deserialize<UserPvp>(json.GetOrDefault("pvp", new JObject()));
		this.Pvp.Initialize(this, json);

		this.RateUpType = json.GetOrDefault("rate_up_type", string.Empty);
		this.RateUpDesc = json.GetOrDefault("rate_up_desc", string.Empty);
		if (json["rate_up_types"] != null) {
			this.RateUpTypes = JsonUtil.Deserialize<string[]>(json["rate_up_types"]);
		}
		this.RateUpDisabledAt = json.GetOrDefault("rate_up_disabled_at", new DateTime(0L));

		// Update runs after the fields above, so any values it reads again, such as stamina and
		// the rate-up fields, end up as Update leaves them.
		Update(json);

		// Copies the slots of the current set, so later changes to EquipFangSets do not reach this
		// array.
		this.EquipFangs = this.EquipFangSets[this.CurrentEquipFangSet].ToArray();
	}

	/// <summary>
	/// Applies a server response. Stamina is applied only when the stamina key exists, and then now
	/// and last_stamina_changed_at must also be present.
	/// </summary>
	public void Update(JToken json) {
		if (json["stamina"] != null) {
			this.Stamina = (int)json["stamina"];
			this.LastStaminaChangedAt = DateTime.Now - (DateTime.Parse((string)json["now"]) - DateTime.Parse((string)json["last_stamina_changed_at"]));
		}

		// The dp block is triggered by the timestamp key, and dp must then be present too.
		// LastDpChangedAt is stored as parsed, not rebased to the local clock.
		if (json["last_dp_changed_at"] != null) {
			this.Pvp.Dp = (int)json["dp"];
			this.Pvp.LastDpChangedAt = DateTime.Parse((string)json["last_dp_changed_at"]);
		}

		this.RateUpType = json.GetOrDefault("rate_up_type", string.Empty);
		this.RateUpDesc = json.GetOrDefault("rate_up_desc", string.Empty);
		if (json["rate_up_types"] != null) {
			this.RateUpTypes = JsonUtil.Deserialize<string[]>(json["rate_up_types"]);
		}
		this.RateUpDisabledAt = json.GetOrDefault("rate_up_disabled_at", new DateTime(0L));

		// Time tables, settings, invite info and event data are replaced on every call with
		// whatever the JSON holds under these keys.
		this.TimeTables = JsonUtil.Deserialize<List<TimeTable>>(json["time_tables"]);

		this.Settings = JsonUtil.Deserialize<SettingsData>(json["settings"]);
		this.InviteInfo = JsonUtil.Deserialize<InviteInfoData>(json["invite_info"]);
		this.Event = JsonUtil.Deserialize<EventInfo>(json["event"]);
	}

	/// <summary>
	/// Posts the current Pref. The callback runs only from the response delegate, and no error
	/// handler is passed.
	/// </summary>
	public void SavePref(Action callback = null) {
		var request = new JObject {
			{ "pref", Pref}
		};

		WebApiManager webApiMgr = WebApiManager.Instance;
		webApiMgr.Request("user/save_pref", request, delegate(JToken res)
		{
			if (callback != null)
			{
				callback();
			}
		}, null);
	}

	/// <summary>
	/// Linear search that returns the first fang with that Id, or null.
	/// </summary>
	public MonsterFang FindFangById(long id) {
		return this.Fangs.Find(f => f.Id == id);
	}

	public int FindFangIndexById(long id) {
		return this.Fangs.FindIndex(f => f.Id == id);
	}

	/// <summary>
	/// Matches by reference across every equip set. An empty slot never counts: Find returns the
	/// matching element, and for a null fang that is null.
	/// </summary>
	public bool IsFangEquiped(MonsterFang fang) {
		return this.EquipFangSets.Find (fangset => fangset.Find(f => f == fang) != null) != null;
	}

	public bool IsPVPFangEquiped(MonsterFang fang) {
		return this.Pvp.EquipFangSets.Find (fangset => fangset.Find(f => f == fang) != null) != null;
	}

	/// <summary>
	/// An unknown id gives a null fang, which the overload above reports as not equipped.
	/// </summary>
	public bool IsFangEquiped(int id) {
		var fang = this.FindFangById(id);
		return this.IsFangEquiped(fang);
	}

	public bool IsPVPFangEquiped(int id) {
		var fang = this.FindFangById(id);
		return this.IsPVPFangEquiped(fang);
	}


	/// <summary>
	/// Swaps in fresh copies of fangs by Id and returns the old objects that were replaced.
	/// Example: Fangs holds Ids 1, 2, 3 and newFangs holds 2 and 4. The result is [old 2], and
	/// Fangs becomes 1, 3, new 2, 4. Replaced fangs move to the end, so call Sort again if order
	/// matters.
	/// </summary>
	public MonsterFang[] UpdateFangs(IEnumerable<MonsterFang> newFangs) {
		var replaced = this.Fangs.FindAll(f => newFangs.Any(f2 => f.Id == f2.Id)).ToArray();
		this.Fangs.RemoveAll(f => newFangs.Any(f2 => f.Id == f2.Id));
		this.Fangs.AddRange(newFangs);
		return replaced;
	}

	/// <summary>
	/// True only for the stored area and dungeon while the flag is set. It writes false to
	/// PlayerPrefs but leaves the in-memory flag alone, so later calls in the same session still
	/// return true; the stored false applies from the next Init.
	/// </summary>
	public bool IsNewDungeon(int areaNo, int dungeonNo) {
		if (areaNo == AreaNo && dungeonNo == DungeonNo && newDungeon) {
			PlayerPrefs.SetBool("new_dungeon", false);
			PlayerPrefs.Flush();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first non-zero key, so the keys act as ordered tie-breakers. Example: compare(0,
	/// -3, 7) gives -3.
	/// </summary>
	long compare(params long[] keys) {
		foreach (var key in keys) {
			if (key != 0) return key;
		}

		return 0;
	}

	/// <summary>
	/// Looks up the option for this kind through GetSortOption, which also makes it the last sort
	/// option.
	/// </summary>
	public void Sort(string kind) {
		this.Sort(this.GetSortOption(kind));
	}

	/// <summary>
	/// Marks each fang's Filtered flag, then sorts Fangs in place so that filtered fangs end up
	/// after the rest.
	/// </summary>
	public void Sort(SortOption opt) {
		// A fang is shown only when it matches at least one selected element flag and at least one
		// selected attribute flag. It returns true, meaning filtered out, otherwise.
		Predicate<MonsterFang> filterf = f => {
			var isSelectedElement = false;

			if ((opt.FilterKey & FilterKey.None) != 0 && f.Property == "NONE") isSelectedElement = true;
			if ((opt.FilterKey & FilterKey.Fire) != 0 && f.Property == "FIRE") isSelectedElement = true;
			if ((opt.FilterKey & FilterKey.Water) != 0 && f.Property == "WATER") isSelectedElement = true;
			if ((opt.FilterKey & FilterKey.Tree) != 0 && f.Property == "TREE") isSelectedElement = true;
			if ((opt.FilterKey & FilterKey.Light) != 0 && f.Property == "LIGHT") isSelectedElement = true;
			if ((opt.FilterKey & FilterKey.Dark) != 0 && f.Property == "DARK") isSelectedElement = true;

			var isSelectedAttribute = false;

			if ((opt.FilterKey & FilterKey.Exp) != 0) {
				if (f.Attribute.Any(x => x == "exp")) isSelectedAttribute = true;
			}

			if ((opt.FilterKey & FilterKey.Gold) != 0) {
				if (f.Attribute.Any(x => x == "gold")) isSelectedAttribute = true;
			}

			if ((opt.FilterKey & FilterKey.Merge) != 0) {
				if (f.Attribute.Any(x => x == "merge")) isSelectedAttribute = true;
			}

			// Other selects fangs that carry none of the exp, gold or merge attributes.
			if ((opt.FilterKey & FilterKey.Other) != 0) {
				if (!f.Attribute.Any(x => x == "exp")) {
					if (!f.Attribute.Any(x => x == "gold")) {
						if (!f.Attribute.Any(x => x == "merge")) {
							isSelectedAttribute = true;										
						}
					}
				}
			}


			return !(isSelectedElement && isSelectedAttribute);
		};


		foreach (var f in Fangs) {
			f.Filtered = filterf(f);
		}

		// Each key is b minus a, so a positive result puts a after b and larger values come first.
		// Example for LEVEL: a at level 10 and b at level 20 give 10, so b sorts ahead.
		Fangs.Sort((a, b) => {
			long result = 0;

			switch (opt.SortKey) {
			case SortKey.ID:
				result = b.Id - a.Id;
				break;

			case SortKey.RANK:
				// Ties fall back to rarity, then card id, then fang Id, so the order is total when
				// Ids are unique.
				result = compare(b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.LEVEL:
				result = compare(b.Level - a.Level, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.PROTECT:
				result = compare((b.Protected ? 1 : 0) - (a.Protected ? 1 : 0), b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.ATTACK:
				result = compare(b.Attack - a.Attack, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;
			case SortKey.DEFENSE:
				result = compare(b.Defense - a.Defense, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.GOLD:
				result = compare(b.Gold - a.Gold, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.COST:
				result = compare(b.Cost - a.Cost, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.PROPERTY:
				// This key is a minus b, so element order runs up from the lowest number, and
				// level (b minus a) breaks ties with the highest first.
				result = compare(propertyOrder(a.Property) - propertyOrder(b.Property), b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.HP:
				result = compare(b.Hp - a.Hp, b.Rarity - a.Rarity, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.PLUS:
				result = compare(b.PlusTotal - a.PlusTotal, b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
				break;

			case SortKey.LIMIT_BREAK:
				result = compare(b.LimitBreakCount - a.LimitBreakCount, b.Level - a.Level, b.CardId - a.CardId, b.Id - a.Id);
				break;
			}

			// Ascending order is the same comparison reversed.
			if (!opt.IsDesc) {
				result = -result;
			}

			// フィルタされているものを後にもっていく
			if (a.Filtered != b.Filtered) {
				result = (a.Filtered ? 1 : 0) - (b.Filtered ? 1 : 0);
			}

			// The long result is reduced to -1, 0 or 1 for the int comparer.
			return Math.Sign(result);
		});
	}

	/// <summary>
	/// In-memory cache of sort options per kind, filled from PlayerPrefs the first time each kind
	/// is asked for.
	/// </summary>
	Dictionary<string, SortOption> sortOptions = new Dictionary<string, SortOption>();
	SortOption lastSortOption = new SortOption();

	public SortOption GetLastSortOption() {
		return this.lastSortOption;
	}

	/// <summary>
	/// A kind seen for the first time is read from PlayerPrefs, and a missing entry deserializes
	/// "{}" into a default SortOption. Either way the result becomes the last sort option.
	/// </summary>
	public SortOption GetSortOption(string kind) {
		if (sortOptions.ContainsKey(kind)) {
			lastSortOption = sortOptions[kind];
		}
		else {
			// ソートオプションがPrefにあればストレージ代わりに
			lastSortOption = sortOptions[kind] = JsonConvert.DeserializeObject<SortOption>(PlayerPrefs.GetString("sort_option." + kind, "{}"));
		}
		return lastSortOption;
	}

	/// <summary>
	/// Writes to the cache and to PlayerPrefs right away. It does not change the last sort option.
	/// </summary>
	public void SetSortOption(string kind, SortOption value) {
		sortOptions[kind] = value;
		PlayerPrefs.SetString("sort_option." + kind, JsonConvert.SerializeObject(value));
		PlayerPrefs.Flush();
	}

	/// <summary>
	/// Element types other than NONE sort by their enum value.
	/// </summary>
	int propertyOrder(string property) {
		RogueLib.ELEMENT.TYPE t = RogueLib.ELEMENT.Element.GetType(property);
		if (t == RogueLib.ELEMENT.TYPE.NONE) {
			return 6; // 一番後ろに持っていく
		}
		return (int)t;
	}

	public List<Present> Presents = new List<Present>();
	/// <summary>
	/// Counts unread presents each time it is read.
	/// </summary>
	public int NewPresent {
		get {
			int c = 0;
			foreach (var present in Presents) {
				if (!present.Read) ++c;
			}
			return c;
		}
	}

	public List<Present> UnreadPresents() { return Presents.Where(present => !present.Read).ToList(); }

	public List<Present> ReadDonePresents() { return Presents.Where(present => present.Read).ToList(); }

	public List<TimeTable> TimeTables = new List<TimeTable>();

	/// <summary>
	/// Local time moved by the offset taken in Init; it does not change until Init runs again.
	/// </summary>
	public DateTime ServerNow {
		get {
			return DateTime.Now + TimeDiff;
		}
	}

	/// <summary>
	/// Returns the first event dungeon for the area whose window holds the server time. The window
	/// includes EnabledAt and excludes DisabledAt.
	/// </summary>
	public EventDungeon FindEnabledEventDungeon(int areaId) {
		var time = this.ServerNow;
		return this.Event.EventDungeons.Find(ev => areaId == ev.AreaId && ev.EnabledAt <= time && ev.DisabledAt > time);
	}

	public TimeTable FindTimeTable(string key) {
		var time = this.ServerNow;
		return this.TimeTables.Find(tt => tt.Key == key && tt.EnabledAt <= time && tt.DisabledAt > time);
	}

	/// <summary>
	/// Uses the same window test as FindTimeTable. It returns the content of the first active
	/// entry, or defaultValue.
	/// </summary>
	public string GetTimeTableContent(string key, string defaultValue = "") {
		var time = this.ServerNow;
		var first = this.TimeTables.Find(tt => tt.Key == key && tt.EnabledAt <= time && tt.DisabledAt > time);
		if (first == null) {
			return defaultValue;
		}
		else {
			return first.Content;
		}
	}

	/// <summary>
	/// With no active entry the content is the empty default, and parsing it throws. The catch then
	/// returns false, as it does for any non-numeric content. Any other number returns true.
	/// </summary>
	public bool IsRyujinFesta(){
		try {
			return (int.Parse (this.GetTimeTableContent ("costup_festa")) == 0)
				? false : true;
		} catch {
		}
		return false;
	}

	public DateTime RateUpDisabledAt;


	/// <summary>
	/// The required version comes from the settings field chosen by the configuration flags. The
	/// Android value is used when neither flag is set.
	/// </summary>
	public bool CheckVersion() {
		var requireVersion = new System.Version("0.0.0");
		if (Configure.GetBool("SmartPass", false)) {
			requireVersion = new System.Version(Settings.RequireSmartPassVersion);
		}
		else if (Configure.GetBool("AppPass", false)) {
			requireVersion = new System.Version(Settings.RequireAppPassVersion);
		}
		else {
			requireVersion = new System.Version(Settings.RequireAndroidVersion);
		}

		// When the installed version is older, it shows a dialog whose button opens the configured
		// update link and quits the app, and it returns false at once without waiting.
		if (requireVersion > new System.Version(Configure.Get("Version", null))) {
			CommonDialog.Instance.Open(StringManager.GetString("System:UPDATE"), StringManager.GetString("System:UPDATE_MESSAGE"), r => {
				string url = Configure.Get("UpdateUrl", "https://play.google.com/store/apps/details?id=com.pellevo.dragonfang");
				UnityEngine.Application.OpenURL(url);
				UnityEngine.Application.Quit();
			}, StringManager.GetString("System:UPDATE_YES"));
			return false;
		}

		return true;
	}

	/// <summary>
	/// Settings sent by the server in Update. The field initializers give the values used when
	/// nothing else sets them.
	/// </summary>
	[SLua.CustomLuaClass]
	public class SettingsData {
		public string DownloadUrl;
		public string ServerVersion = "0.0.0";
		public string MaxAreaNo;
		public int MergePlusCost = 1000;
		public string InviteReward;
		public string KeepoutAt;
		public string KeepoutMessage;
		public string Maintenance;
		public string MaintenanceMessage;
		public string RequireAndroidVersion;
		public string RequireIosVersion;
		public string RequireSmartPassVersion;
		public string RequireAppPassVersion;
		public DateTime MergeBonusEnabledAt;
		public DateTime MergeBonusDisabledAt;
		public DateTime MergeSkillBonusEnabledAt;
		public DateTime MergeSkillBonusDisabledAt;
		public string LobiDisabled = string.Empty;
		public bool IosDrafanCodeDisabled = false;
		public int SmartBeatLevelLimit = 40;
	}

	public SettingsData Settings;

	public bool FangIsLimitBreakReady(MonsterFang fang) {
		return fang.LimitBreakReady;
	}

	/// <summary>
	/// A present in the user's list. Read decides whether it counts in NewPresent.
	/// </summary>
	[SLua.CustomLuaClass]
	public class Present {
		public int Id;
		public bool Read;
		public JToken Action;
		public DateTime CreatedAt;
		public string Message;

		UserData.PresentAction actionInfo;
		/// <summary>
		/// Deserialized from Action on first access and then cached, so later changes to Action are
		/// not seen here.
		/// </summary>
		public UserData.PresentAction ActionInfo {
			get {
				if (this.actionInfo == null) {
					this.actionInfo = JsonUtil.Deserialize<UserData.PresentAction>(this.Action);
				}
				return this.actionInfo;
			}
		}
	}

	/// <summary>
	/// Reward contents of a present. Empty arrays and zero amounts stand for nothing.
	/// </summary>
	[SLua.CustomLuaClass]
	public class PresentAction {
		public int Emerald = 0;
		public int Scale = 0;
		public int Gold = 0;
		public StackItemInfo[] StackItems = new StackItemInfo[0];
		public FangInfo[] Cards = new FangInfo[0];

		public class StackItemInfo {
			public int Id;
			public int Num;
		}

		public class FangInfo {
			public int CardId;
			public int Level;
			public int Exp;
			public int Num;
		}

		/// <summary>
		/// Describes just one reward, picked in fixed order: emerald, then gold, then scale, then
		/// the first stack item, then the first card with a known template. It returns null when
		/// none of these applies.
		/// </summary>
		public DisplayInfo GetDisplayInfo() {
			var info = new DisplayInfo();

			if (this.Emerald > 0) {
				info.itemName = "竜のエメラルド " + Emerald + "個";
				info.spriteName = "mc_item_emerald";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Emerald;
				return info;
			}

			if (this.Gold > 0) {
				info.itemName = "ゴールド " + Gold + "G";
				info.spriteName = "mc_item_gold";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Gold;
				return info;
			}

			if (this.Scale > 0) {
				info.itemName = "竜のウロコ " + Scale + "枚";
				info.spriteName = "mc_item_scale01";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Scale;
				return info;
			}

			// The loop returns on its first pass, so only the first stack item is used. Its Id
			// must exist in the template dictionary or the lookup throws.
			foreach (var si in StackItems) {
				info.itemName = UserData.StackItemTemplate.Dict[si.Id].Name + " " + si.Num + "個";
				info.spriteName = "mc_stack_item" + si.Id;
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = si.Num;
				return info;
			}

			// Cards without a template are skipped. For a found card the count shown is set to 1,
			// while the name carries fi.Num.
			foreach (var fi in Cards) {
				if (FangTemplate.Dict.ContainsKey(fi.CardId)) {
					var f = FangTemplate.Dict[fi.CardId];
					info.itemName = f.RarityString + f.Name + " " + fi.Num + "個";
					info.spriteName = "fang_icon_" + fi.CardId;
					info.atlas = FangIconManager.Instance.GetAtlas(info.spriteName);
					info.num = 1;
					return info;
				}
			}
			return null;
		}

		public class DisplayInfo {
			public string itemName;
			public UIAtlas atlas;
			public string spriteName;
			public int num;
		}
	}

	/// <summary>
	/// Name looks up the template on each read and throws when Id is not in the dictionary.
	/// </summary>
	[SLua.CustomLuaClass]
	public class PresentStackItem {
		public int Id;
		public int Num;

		public string Name { get { return UserData.StackItemTemplate.Dict[Id].Name; } }
	}

	/// <summary>
	/// Defaults to one card at level 1 when the fields are not set.
	/// </summary>
	[SLua.CustomLuaClass]
	public class PresentFang {
		public int CardId;
		public int Level = 1;
		public int Num = 1;
	}

	/// <summary>
	/// Rewards attached to a shop item or present command. Each amount or list is optional.
	/// </summary>
	[SLua.CustomLuaClass]
	public class PresentCommand {
		public int Emerald = 0;
		public int Gold = 0;
		public int Scale = 0;
		public List<PresentStackItem> StackItems = new List<PresentStackItem>();
		public List<PresentFang> Cards = new List<PresentFang>();

		/// <summary>
		/// Lists every reward, unlike GetDisplayInfo. Example: Emerald 5 and Gold 100 give two
		/// entries joined by ", ", or by a line break when newline is true. Unknown card ids are
		/// left out.
		/// </summary>
		public string ToDescriptionString(bool newline = false) {
			var descriptions = new List<string>();

			if (this.Emerald > 0) {
				descriptions.Add("竜のエメラルド " + Emerald + "個");
			}

			if (this.Gold > 0) {
				descriptions.Add("ゴールド " + Gold + "G");
			}

			if (this.Scale > 0) {
				descriptions.Add("竜のウロコ " + Scale + "枚");
			}

			foreach (var si in StackItems) {
				descriptions.Add(si.Name + " " + si.Num + "個");
			}

			foreach (var fi in Cards) {
				if (FangTemplate.Dict.ContainsKey(fi.CardId)) {
					var f = FangTemplate.Dict[fi.CardId];
					descriptions.Add(f.RarityString + f.Name + " " + fi.Num + "個");
				}
			}

			if (descriptions.Count == 0) return string.Empty;

			if (newline) {
				return string.Join("\n", descriptions.ToArray());
			}
			else {
				return string.Join(", ", descriptions.ToArray());
			}
		}

		/// <summary>
		/// Follows the same pick order as PresentAction.GetDisplayInfo, except that a card reports
		/// fi.Num as its count.
		/// </summary>
		public UserData.PresentAction.DisplayInfo GetDisplayInfo() {
			var info = new UserData.PresentAction.DisplayInfo();

			if (this.Emerald > 0) {
				info.itemName = "竜のエメラルド " + Emerald + "個";
				info.spriteName = "mc_item_emerald";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Emerald;
				return info;
			}

			if (this.Gold > 0) {
				info.itemName = "ゴールド " + Gold + "G";
				info.spriteName = "mc_item_gold";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Gold;
				return info;
			}

			if (this.Scale > 0) {
				info.itemName = "竜のウロコ " + Scale + "枚";
				info.spriteName = "mc_item_scale01";
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = this.Scale;
				return info;
			}

			foreach (var si in StackItems) {
				info.itemName = UserData.StackItemTemplate.Dict[si.Id].Name + " " + si.Num + "個";
				info.spriteName = "mc_stack_item" + si.Id;
				info.atlas = MapChipsIconManager.Instance.GetAtlas(info.spriteName);
				info.num = si.Num;
				return info;
			}

			foreach (var fi in Cards) {
				if (FangTemplate.Dict.ContainsKey(fi.CardId)) {
					var f = FangTemplate.Dict[fi.CardId];
					info.itemName = f.RarityString + f.Name + " " + fi.Num + "個";
					info.spriteName = "fang_icon_" + fi.CardId;
					info.atlas = FangIconManager.Instance.GetAtlas(info.spriteName);
					info.num = fi.Num;
					return info;
				}
			}

			return null;
		}
	}

	[SLua.CustomLuaClass]
	public class PresentCommandResult {
		public int Emerald;
		public int Gold;
		public int Scale;
		public List<MonsterFang> Fangs;
		public List<StackItem> StackItems;
		public PresentCommand Action;

		/// <summary>
		/// Overwrites the currency totals with the values in this result rather than adding to
		/// them. Fangs are appended with no Id check. Both lists must be non-null, and OnChange
		/// fires once for each stack item.
		/// </summary>
		public void UpdateUserData(UserData user) {
			user.Emerald = this.Emerald;
			user.Gold = this.Gold;
			user.Scale = this.Scale;
			foreach(var f in this.Fangs) {
				user.Fangs.Add(f);
			}
			foreach(var si in this.StackItems) {
				user.UpdateStackItem(si);
			}
		}
	}

	[SLua.CustomLuaClass]
	public class EventInfo {
		public List<EventArea> EventAreas = new List<EventArea>();
		public List<EventDungeon> EventDungeons = new List<EventDungeon>();
	}

	[SLua.CustomLuaClass]
	public class EventArea {
		public int Id;
		public int AreaId;
		public DateTime EnabledAt;
		public DateTime DisabledAt;
		public DateTime ExchangeDisabledAt;
		public bool Locked;
	}

	/// <summary>
	/// Rate fields are applied elsewhere. FindEnabledEventDungeon uses only the area and the active
	/// window.
	/// </summary>
	[SLua.CustomLuaClass]
	public class EventDungeon {
		public int Id;
		public int DungeonId;
		public int AreaId;
		public int StaminaRate;
		public int BurstRate;
		public int ExpRate;
		public int DropRate;
		public int GoldRate;
		public DateTime EnabledAt;
		public DateTime DisabledAt;
	}

	[SLua.CustomLuaClass]
	public class Banner {
		public string ImageUrl;
		public string Href;
	}

	[SLua.CustomLuaClass]
	public class InviteInfoData {
		public bool UsedInToday;
		public int InviteCount;
		public int InvitedCount;
		public int Limit;
		public int RewardEmerald;
	}

	[SLua.CustomLuaClass]
	public class HelheimData {
		public int NumClear;
		public int MaxSoul;
		public int TotalSoul;
	}

	[SLua.CustomLuaClass]
	public class TrophyData {
		public HelheimData Helheim;
	}

	/// <summary>
	/// Content is free text. GetTimeTableContent returns it while the entry is active.
	/// </summary>
	[SLua.CustomLuaClass]
	public class TimeTable {
		public string Key;
		public string Content;
		public DateTime EnabledAt;
		public DateTime DisabledAt;
	}

	public TrophyData Trophy;


	/// <summary>
	/// Keyed by StackItemId, the template id, not by the item's own Id; UpdateStackItem writes
	/// under the same key.
	/// </summary>
	public Dictionary<int, UserData.StackItem> StackItems;
	public int PackNo;
	/// <summary>
	/// Returns the held entry when there is one. Otherwise it builds an unstored item with Num 0
	/// and the template when it is known; for an unknown id, Template stays null, and the
	/// properties that read it will then throw.
	/// </summary>
	public UserData.StackItem FindStackItemById(int stack_item_id) {
		if (this.StackItems.ContainsKey(stack_item_id)) {
			return this.StackItems[stack_item_id];
		}
		else {
			if (UserData.StackItemTemplate.Dict.ContainsKey(stack_item_id)) {
				var d = new UserData.StackItem();
				d.StackItemId = stack_item_id;
				d.Template = UserData.StackItemTemplate.Dict[stack_item_id];
				return d;
			}
			else {
				var d = new UserData.StackItem();
				d.StackItemId = stack_item_id;
				return d;
			}
		}
	}

	[SLua.CustomLuaClass]
	public class StackItemTemplate {
		public int Id;
		public string Type;
		public string Special;
		public int Param;
		public string Name;
		public int Order;

		/// <summary>
		/// Shared template table. It must be filled before stack items are deserialized or named.
		/// </summary>
		public static Dictionary<int, UserData.StackItemTemplate> Dict;

		/// <summary>
		/// ToString(null) on a string returns the same string, so this is the plain JSON text.
		/// </summary>
		public override string ToString() {
			return JsonConvert.SerializeObject(this).ToString(null);
		}
	}

	[SLua.CustomLuaClass]
	public class StackItem {
		public int Id;
		public int StackItemId;
		public int Num;

		public UserData.StackItemTemplate Template;

		/// <summary>
		/// Each of these reads through Template and needs it to be non-null.
		/// </summary>
		public string Type { get { return Template.Type; } }
		public string Special { get { return Template.Special; } }
		public int Param { get { return Template.Param; } }
		public string Name { get { return Template.Name; } }
		public int Order { get { return Template.Order; } }

		/// <summary>
		/// Runs after JSON deserialization to attach the template. An unknown id logs a warning and
		/// falls back to entry 1001, which must exist in the dictionary or the lookup throws.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context) {
			if (!UserData.StackItemTemplate.Dict.TryGetValue(this.StackItemId, out this.Template)) {
				UnityEngine.Debug.LogWarning("StackItemが見つかりません。 ID=" + this.StackItemId);
				this.Template = UserData.StackItemTemplate.Dict[1001];
			}
		}
			
		public override string ToString() {
			return JsonConvert.SerializeObject(this).ToString(null);
		}
	}

	/// <summary>
	/// Replaces the whole entry for that template id and then notifies OnChange subscribers.
	/// </summary>
	public void UpdateStackItem(UserData.StackItem item) {
		this.StackItems[item.StackItemId] = item;
		OnChange.OnNext(Unit.Default);
	}

	[SLua.CustomLuaClass]
	public class Mission {
		public int Id;
		public int DungeonId;
		public int MissionIdx;
	}

	public List<Mission> Missions;

	/// <summary>
	/// True when any recorded mission matches both the dungeon and the index. Duplicates in the
	/// list do not change the answer.
	/// </summary>
	public bool IsMissionAchieved(int dungeon_id, int mission_idx) {
		return this.Missions.Any(m => m.DungeonId == dungeon_id && m.MissionIdx == mission_idx);
	}

	/// <summary>
	/// Appends without a duplicate check.
	/// </summary>
	public void AchieveMission(Mission mission) {
		this.Missions.Add(mission);
	}

	/// <summary>
	/// Emits after each stack-item update. Subscribers get no other detail.
	/// </summary>
	public Subject<Unit> OnChange = new Subject<Unit>();

	[SLua.CustomLuaClass]
	public class PackItem {
		public string Id;
		public string ProductId;
		public string Name;
		public string Image;
		public int Price;

		public static Dictionary<string, UserData.PackItem> Dict;

		public override string ToString() {
			var b = new System.Text.StringBuilder();
			b.Append("Id:").Append(this.Id).Append(" ProductId:").Append(this.ProductId).Append(" Name:").Append(this.Name).Append(" Image:").Append(this.Image).Append(" Price:").Append(this.Price);
			return b.ToString();
		}
	}

	public JToken CustomButtons;
	
	[SLua.CustomLuaClass]
	public class FriendStatInfo {
		public int UserId;
		public int FriendLotNum;
	}
	/// <summary>
	/// Dict must be assigned before All is read.
	/// </summary>
	[SLua.CustomLuaClass]
	public class EmeraldShopItem {
		public string Id;
		public string Name;
		public string Desc;
		public string Image;
	    public int Order;
		public int Price;
		public UserData.PresentCommand Action;
		public int RequireHomeLevel;
		public int StackItemId;

		public static Dictionary<string, EmeraldShopItem> Dict;
		/// <summary>
		/// Not exported to Lua. It yields the items in ascending Order.
		/// </summary>
		[SLua.DoNotToLua]
		public static IEnumerable<UserData.EmeraldShopItem> All {
			get { return Dict.Values.OrderBy(i => i.Order); }
		}
	}

	public UserPvp Pvp;

	/// <summary>
	/// Returns an AsyncSubject that emits one bool and completes. True means the item was used;
	/// false means it was refused or cancelled. Subscribers that arrive after completion still get
	/// that value.
	/// </summary>
	public UniRx.IObservable<bool> UseItem(StackItem item, bool confirm = true) {
		var onFinished = new AsyncSubject<bool>();
		var hm = HomeManager.instance;
		var user = UserData.Instance;

		// Runs the use for each item type. Only consume items go to the server; gacha and event
		// items act on the client alone.
		Action use = delegate {
			switch (item.Type) {
			case "gacha":
				hm.gachaTicketPlay("TICKET" + item.StackItemId);
				// The count is lowered locally here, and no server response replaces the item.
				item.Num--;
				onFinished.OnNext(true);
				onFinished.OnCompleted();
				break;

			case "event":
				// Opens the exchange page for this item in a web view, passing the device id. The
				// count does not change.
				hm.OpenWebView(Configure.Get("site_url", null) + "/exchange/list/" + item.StackItemId + "?device_id=" + WebApiManager.DeviceId, "交換所");
				onFinished.OnNext(true);
				onFinished.OnCompleted();
				break;

			case "consume":
				{
					var request = new JObject();
					request.Add("stack_item_id", item.StackItemId);
					WebApiManager.instance.Request("user/use_item", request, delegate (JToken res) {
						switch (item.Type) {
						case "consume":
							switch (item.Special) {
							case "stamina":
								user.Stamina = (int)res["stamina"];
								// The same rebasing as in Init, using ServerNow in place of a
								// server-sent now.
								user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));
								hm.updateStaminaInfo(false);
								if (res.GetOrDefault("used", false)) {
									SoundManager.PlaySE("recoveryHp");
								}
								break;

							case "dp":
								user.Pvp.Dp = (int)res["dp"];
								user.Pvp.LastDpChangedAt = DateTime.Parse((string)res["last_dp_changed_at"]);
								hm.updateStaminaInfo(false);
								if (res.GetOrDefault("used", false)) {
									SoundManager.PlaySE("recoveryHp");
								}
								break;

							default:
								user.Stamina = (int)res["stamina"];
								user.LastStaminaChangedAt = DateTime.Now - (user.ServerNow - DateTime.Parse((string)res["last_stamina_changed_at"]));
								user.Pvp.Dp = (int)res["dp"];
								user.Pvp.LastDpChangedAt = DateTime.Parse((string)res["last_dp_changed_at"]);
								user.RateUpType = res.GetOrDefault("rate_up_type", string.Empty);
								user.RateUpDesc = res.GetOrDefault("rate_up_desc", string.Empty);
								if (res["rate_up_types"] != null) {
									RateUpTypes = JsonUtil.Deserialize<string[]>(res["rate_up_types"]);
								}
								user.RateUpDisabledAt = res.GetOrDefault("rate_up_disabled_at", new DateTime(0L));
								hm.updateStaminaInfo(false);
								if (res.GetOrDefault("used", false)) {
									SoundManager.PlaySE("recoveryHp");
								}
								break;
							}
							break;

						default:
							throw new Exception("アイテムの種類が不正です。Type=" + item.Type);
						}

						// The response must include stack_item. It replaces the held entry and
						// fires OnChange before the result is emitted.
						var stackItem = JsonUtil.Deserialize<UserData.StackItem>(res["stack_item"]);
						user.UpdateStackItem(stackItem);
						// When the server sends a message, the result waits until its dialog is
						// closed.
						if (res["message"] != null) {
							CommonDialog.Instance.Open(StringManager.GetString("System:ITEM_USED"), (string)res["message"], _ => {
								onFinished.OnNext(true);
								onFinished.OnCompleted();
							}, "閉じる");
						}
						else {
							onFinished.OnNext(true);
							onFinished.OnCompleted();
						}
					}, null);
				}
				break;
			}
		};

		// Refuses stamina or dp items when the value is already at its cap, before any dialog or
		// request.
		if (item.Type == "consume") {
			switch (item.Special) {
			case "dp":
				// The cap for dp is checked as DpNow of 3 or more.
				if (user.Pvp.DpNow >= 3) {
					CommonDialog.Instance.Open("使用できません", "DPはすでに最大です。", null, "閉じる");
					onFinished.OnNext(false);
					onFinished.OnCompleted();
					return onFinished;
				}
				break;

			case "stamina":
				if (user.StaminaNow >= user.StaminaMax) {
					CommonDialog.Instance.Open("使用できません", "スタミナはすでに最大です。", null, "閉じる");
					onFinished.OnNext(false);
					onFinished.OnCompleted();
					return onFinished;
				}
				break;
			}
		}

		if (confirm) {
			CommonDialog.Instance.Open2(StringManager.GetString("System:CONFIRM"), StringManager.Format("System:USE_ITEM_CONFIRM", new System.Object[]{item.Name}), n => {
				// Button 0 confirms; any other choice emits false.
				if (n == 0) {
					use();
				}
				else {
					onFinished.OnNext(false);
					onFinished.OnCompleted();
				}
			}, "はい", "いいえ", null);
		}
		else {
			use();
		}

		return onFinished;
	}

	[SLua.CustomLuaClass]
	public class QuestSummaryClass {
		public int Found;
		public int Achieved;
		public int LastFound;
		public int LastAchieved;
	}
	public QuestSummaryClass QuestSummary = new QuestSummaryClass();
	public bool QuestChanged;
	/// <summary>
	/// Resolves the template and creates a zero entry under the template id on first use. It
	/// returns null and logs a warning when the id is unknown.
	/// </summary>
	UserStat GetStatById(int id) {
		UserStatTemplate template;
		if(UserStatTemplate.Dict.TryGetValue(id, out template)) {
			UserStat stat;
			if (!this.Stat.TryGetValue(template.Id, out stat)) {
				stat = new UserStat{ StatId = template.Id };
				this.Stat[stat.StatId] = stat;
			}
			return stat;
		}
		UnityEngine.Debug.LogWarning("Unknown user stat id " + id);
		return null;
	}

	/// <summary>
	/// Does the same as GetStatById but looks the template up by name.
	/// </summary>
	UserStat GetStatByName(string name) {
		UserStatTemplate template;
		if(UserStatTemplate.DictByName.TryGetValue(name, out template)) {
			UserStat stat;
			if(!this.Stat.TryGetValue(template.Id, out stat)) {
				stat = new UserStat{ StatId = template.Id };
				this.Stat[stat.StatId] = stat;
			}
			return stat;
		}
		UnityEngine.Debug.LogWarning("Unknown user stat name " + name);
		return null;
	}

	/// <summary>
	/// Returns 0 for an unknown name. For a known name it also creates the entry if it was missing.
	/// </summary>
	public int GetStatNum(string name) {
		var stat = GetStatByName(name);
		if (stat != null) {
			return stat.Num;
		}
		return 0;
	}

	/// <summary>
	/// Changes Num only; OrigNum keeps the value from the last UpdateStat.
	/// </summary>
	public void IncreaseStat(string name, int num) {
		var stat = GetStatByName(name);
		if (stat != null) {
			stat.Num += num;
		}
	}
	public Dictionary<int, UserStat> Stat = new Dictionary<int, UserStat>();
	/// <summary>
	/// Each row is expected to be [stat id, count]. The dictionary is cleared first, so stats
	/// missing from data disappear until they are next read. An unknown id logs one warning inside
	/// GetStatById and another here.
	/// </summary>
	public void UpdateStat(int[][] data) {
		// update
		this.Stat.Clear();
		for (int i = 0; i < data.Length; i++) {
			var stat = GetStatById(data[i][0]);
			if (stat != null) {
				// Num and OrigNum start equal, so IncreaseStat moves Num away from the server
				// value.
				stat.Num = stat.OrigNum = data[i][1];
			}
			else {
				UnityEngine.Debug.LogWarning("Unknown user stat id = " +  data[i][0]);
			}
		}
	}

	public void CommitStat() {
	}
	/// <summary>
	/// Opens the box-full dialog when the fang count has reached MonsterBoxMax, except during the
	/// tutorial.
	/// </summary>
	public void ValidateFangCount() {
		if (!TutorialController.isTutorial && UserData.Instance.Fangs.Count >= UserData.Instance.MonsterBoxMax) {
			HomeManager.instance.OpenDialogLotsMaxError(false);
		}
	}

	/// <summary>
	/// Replaced only when a response carries rate_up_types, so it keeps its earlier value
	/// otherwise.
	/// </summary>
	public string[] RateUpTypes = new string[]{};
	public string RateUpType;
	public string RateUpDesc;
}
