using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;

/// <summary>
/// user/get_all: サーバーのマスターデータを各表の Dict に入れ、ユーザーデータを作り直して IsReady にします。
/// </summary>
public partial class WebApiManager
{
	public Coroutine GetAll(Action callback = null)
	{
		return Request("user/get_all", null, res => {
			BindMasters(res["masters"]);
			BindUser(res);
			if (callback != null) {
				callback();
			}
		});
	}

	static Dictionary<K, T> Table<K, T>(JToken masters, string name, Func<T, K> key)
	{
		return JsonUtil.Deserialize<List<T>>(masters[name]).ToDictionary(key);
	}

	/// <summary>ファングはスキル・魂・属性・限界突破を引くので、それらの表を先に入れます。</summary>
	static void BindMasters(JToken m)
	{
		Skill.Dict = Table<int, Skill>(m, "skills", t => t.Id);
		PassiveSkill.Dict = Table<int, PassiveSkill>(m, "passive_skills", t => t.Id);
		PvpSkill.Dict = Table<int, PvpSkill>(m, "pvp_skills", t => t.Id);
		PvpSoul.Dict = Table<int, PvpSoul>(m, "pvp_souls", t => t.Id);
		PvpAttribute.Dict = Table<string, PvpAttribute>(m, "pvp_attributes", t => t.Id);
		LimitBreakType.Dict = Table<string, LimitBreakType>(m, "limit_break_types", t => t.Id);
		FangTemplate.Dict = Table<int, FangTemplate>(m, "fang_templates", t => t.Id);
		UserData.StackItemTemplate.Dict = Table<int, UserData.StackItemTemplate>(m, "stack_item_templates", t => t.Id);
		UserData.PackItem.Dict = Table<string, UserData.PackItem>(m, "pack_items", t => t.Id);
		UserData.EmeraldShopItem.Dict = Table<string, UserData.EmeraldShopItem>(m, "emerald_shop_items", t => t.Id);
		LoginSheet.Dict = Table<string, LoginSheet>(m, "login_sheets", t => t.Id);
		QuestTemplate.Dict = Table<int, QuestTemplate>(m, "quest_templates", t => t.Id);
		UserStatTemplate.Dict = Table<int, UserStatTemplate>(m, "user_stat_templates", t => t.Id);
		UserStatTemplate.DictByName = UserStatTemplate.Dict.Values.ToDictionary(t => t.Name);
		PvpLeague.Dict = Table<int, PvpLeague>(m, "pvp_leagues", t => t.Id);
		PvpUnificationRule.Dict = Table<int, PvpUnificationRule>(m, "pvp_unification_rules", t => t.Id);
		PvpGrade.List = JsonUtil.Deserialize<PvpGrade[]>(m["pvp_grades"]);
		MonsterLevel.List = JsonUtil.Deserialize<List<MonsterLevel>>(m["monster_levels"]);
	}

	/// <summary>装備セットはファングの Id の表で届くので、持っているファングに置き換えます (0 は空き)。</summary>
	static void BindUser(JToken res)
	{
		UserData user = UserData.Instance;
		user.Clear();
		user.Fangs.AddRange(JsonUtil.Deserialize<List<MonsterFang>>(res["fangs"]));
		user.StackItems = JsonUtil.Deserialize<List<UserData.StackItem>>(res["stack_items"]).ToDictionary(i => i.StackItemId);
		user.Presents = JsonUtil.Deserialize<List<UserData.Present>>(res["presents"]);
		long[][] sets = JsonUtil.Deserialize<long[][]>(res["equip_fang_sets"]);
		for (int i = 0; i < sets.Length && i < user.EquipFangSets.Count; i++) {
			for (int j = 0; j < sets[i].Length && j < user.EquipFangSets[i].Count; j++) {
				user.EquipFangSets[i][j] = sets[i][j] == 0 ? null : user.FindFangById(sets[i][j]);
			}
		}
		JToken json = res["user"];
		user.Id = (int)json["id"];
		user.UserCode = (int)json["user_code"];
		user.InviteId = (string)json["invite_id"];
		user.SecretCode = (string)json["secret_code"];
		user.Role = (string)json["role"];
		user.Init(json);
		user.IsReady = true;
	}

	static partial void ClearUserData()
	{
		UserData.Instance.IsReady = false;
		UserData.Instance.Clear();
	}
}
