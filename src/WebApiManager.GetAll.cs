/*
 * Fetches user/get_all and rebuilds the UserData singleton from the reply. It clears the user,
 * fills in fangs, stack items and presents, and turns the equip-set ids into owned fangs. It then
 * copies the account fields and only after that marks the user ready. The optional callback runs
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;

/// <summary>
/// user/get_all: ユーザーデータをサーバーの答えから作り直して IsReady にします。
/// ファングや所持品はマスターデータ (MasterDataManager) を引くので、それが入ってから呼びます。
/// </summary>
public partial class WebApiManager
{
	public Coroutine GetAll(Action callback = null)
	{
		return Request("user/get_all", null, res => {
			BindUser(res);
			if (callback != null) {
				callback();
			}
		});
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
		// Copies only where both the reply's table and the user's sets have room, so a reply of a
		// different shape neither throws nor resizes the sets.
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
