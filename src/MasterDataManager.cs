/*
 * Loads the downloaded masters.json once, through a coroutine, and fills the static tables of each
 * master class. A single instance survives scene loads. BindDataAsync clears isBinded, then runs
 * the load a frame later and calls Bind when the file parses. isBinded is set, and the callback
 * runs, even when the file failed to load. Bind fills the tables in a fixed order and then
 * resolves each fang's PvP attribute names against the already-loaded attribute table.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;

/// <summary>
/// マスターデータ (ファング・スキル・魂・アイテム・ショップ・ログインボーナス・クエスト・PvP・レベル・カットインの表) を、
/// サーバーからダウンロードした masters.json ({"表の名前": [行, ...], ...}) から各クラスの Dict / List に入れます。
/// </summary>
public class MasterDataManager : MonoBehaviour
{
	public const string FileName = "masters.json";

	static MasterDataManager instance;
	public static MasterDataManager Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>表を入れている間 true です。FangTemplate はこの間、読んだ時の PvP 属性の解決をしません。</summary>
	public bool masterBindflag;

	/// <summary>
	/// This stays false from the start of each BindDataAsync until its coroutine finishes.
	/// </summary>
	private bool isBindFlag = false;
	public bool isBinded
	{
		get {
			return isBindFlag;
		}
	}

	void Awake()
	{
		// A second manager destroys itself, so the first keeps its tables across scenes.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public YieldInstruction BindDataAsync(System.Action onResultAction = null)
	{
		// Cleared before the coroutine starts, so callers polling isBinded wait for this run and
		// not an earlier one.
		isBindFlag = false;
		return StartCoroutine(BindDataAsyncMain(onResultAction));
	}

	/// <summary>
	/// Like ExcelDataManager, a file that can't be read is only logged, and binding still completes.
	/// </summary>
	private IEnumerator BindDataAsyncMain(System.Action onResultAction)
	{
		// Defers the load by one frame.
		yield return 0;
		FileManager.IFile file = FileManager.FileLoader.Load(FileName);
		if (file == null || file.IsLoadError) {
			Configure.Condition("Dev", ()=>{Debug.Log("LoadError : " + FileName);});
		} else {
			Bind(JToken.Parse(Encoding.UTF8.GetString(file.Bytes)));
		}
		// Set after both branches, so a failed load still reports completion with the old tables
		// left in place.
		isBindFlag = true;
		if (onResultAction != null)
		{
			onResultAction();
		}
	}

	/// <summary>
	/// Converts the JSON array called name into rows and indexes them by key. ToDictionary throws
	/// if two rows share a key.
	/// </summary>
	static Dictionary<K, T> Table<K, T>(JToken masters, string name, Func<T, K> key)
	{
		return JsonUtil.Deserialize<List<T>>(masters[name]).ToDictionary(key);
	}

	/// <summary>
	/// ファングはスキル・魂・限界突破の表を引くので、それらを先に入れます。
	/// PvP 属性は全ての表が入ってから名前で引きます。
	/// </summary>
	public void Bind(JToken m)
	{
		masterBindflag = true;
		Skill.Dict = Table<int, Skill>(m, "skills", t => t.Id);
		PassiveSkill.Dict = Table<int, PassiveSkill>(m, "passive_skills", t => t.Id);
		PvpSkill.Dict = Table<int, PvpSkill>(m, "pvp_skills", t => t.Id);
		PvpSoul.Dict = Table<int, PvpSoul>(m, "pvp_souls", t => t.Id);
		PvpAttribute.Dict = Table<string, PvpAttribute>(m, "pvp_attributes", t => t.Id);
		LimitBreakType.Dict = Table<string, LimitBreakType>(m, "limit_break_types", t => t.Id);
		MonsterLevel.List = JsonUtil.Deserialize<List<MonsterLevel>>(m["monster_levels"]);
		// Fang templates are loaded after the skill, soul and limit-break tables they refer to.
		FangTemplate.Dict = Table<int, FangTemplate>(m, "fang_templates", t => t.Id);
		UserData.StackItemTemplate.Dict = Table<int, UserData.StackItemTemplate>(m, "stack_item_templates", t => t.Id);
		UserData.PackItem.Dict = Table<string, UserData.PackItem>(m, "pack_items", t => t.Id);
		UserData.EmeraldShopItem.Dict = Table<string, UserData.EmeraldShopItem>(m, "emerald_shop_items", t => t.Id);
		LoginSheet.Dict = Table<string, LoginSheet>(m, "login_sheets", t => t.Id);
		QuestTemplate.Dict = Table<int, QuestTemplate>(m, "quest_templates", t => t.Id);
		UserStatTemplate.Dict = Table<int, UserStatTemplate>(m, "user_stat_templates", t => t.Id);
		// A second index by Name over the same objects. Duplicate names throw.
		UserStatTemplate.DictByName = UserStatTemplate.Dict.Values.ToDictionary(t => t.Name);
		PvpLeague.Dict = Table<int, PvpLeague>(m, "pvp_leagues", t => t.Id);
		PvpUnificationRule.Dict = Table<int, PvpUnificationRule>(m, "pvp_unification_rules", t => t.Id);
		PvpGrade.List = JsonUtil.Deserialize<PvpGrade[]>(m["pvp_grades"]);
		SpecialCutinOption.Dict = Table<string, SpecialCutinOption>(m, "special_cutin_options", t => t.Id);
		foreach (FangTemplate f in FangTemplate.Dict.Values) {
			// Up to five attribute names are kept, with empty ones dropped and the rest looked up.
			// For example, {"a","","b",null,""} gives two attributes. A name that is missing from
			// PvpAttribute.Dict throws.
			f.PvpAttributes = new string[]{ f.PvpAttribute0, f.PvpAttribute1, f.PvpAttribute2, f.PvpAttribute3, f.PvpAttribute4 }
				.Where(s => !string.IsNullOrEmpty(s)).Select(s => PvpAttribute.Dict[s]).ToArray();
		}
		masterBindflag = false;
	}

	/// <summary>その魂 (パッシブスキル) を持つファングです。無ければ null です。</summary>
	public FangTemplate GetFangDataBySoul(int soulId)
	{
		// Returns the first match in the dictionary's enumeration order.
		return FangTemplate.Dict.Values.FirstOrDefault(f => f.PskillId == soulId);
	}
}
