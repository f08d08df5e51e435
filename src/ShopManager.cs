/*
 * Switches the shop between its top menu and its emerald purchase menu. Emerald purchases are sent
 * as receipt plus signature, and the emerald total comes back from the server.
 */
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;

/// <summary>
/// ショップ画面。トップメニューとエメラルド購入メニューを切り替える。
/// 購入したエメラルドはサーバーがレシートを確かめてから加算する。
/// </summary>
public class ShopManager : MonoBehaviour {

	public GameObject panelTopMenu;
	public GameObject panelEmeraldMenu;

	public void SetTopMenuMode() {
		panelEmeraldMenu.SetActive(false);
		panelTopMenu.SetActive(true);
	}

	public void OpenEmeraldMenu() {
		panelTopMenu.SetActive(false);
		panelEmeraldMenu.SetActive(true);
	}

	/// <summary>
	/// toTop ならトップメニューに戻す
	/// </summary>
	public void CloseEmeraldMenu(bool toTop) {
		panelEmeraldMenu.SetActive(false);
		// With toTop false, both panels end up hidden.
		if (toTop) {
			SetTopMenuMode();
		}
	}

	/// <summary>
	/// no 番の商品の購入レシートを送り、認められた分だけエメラルドを加算する
	/// </summary>
	public void plusEmerald(int no, string infojson, string signature) {
		var request = new JObject();
		request["no"] = no;
		request["receipt"] = infojson;
		request["signature"] = signature;
		WebApiManager.Instance.Request("shop/buy_emerald", request, (JToken res) => {
			var user = Singleton<UserData>.Instance;
			// The server's total replaces the local count; nothing is added locally.
			user.Emerald = (int)res["emerald"];
			FiveRocksHelper.Emerald(user.Emerald);
			MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
		});
	}
}
