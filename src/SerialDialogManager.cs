/*
 * Asks for a serial code and sends it to the server. The server's reply message is shown in a
 * dialog, and the user data is then reloaded in full.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// シリアルコード入力。サーバーが受け付けたら、そのメッセージを出してプレゼントを読み直す。
/// </summary>
public class SerialDialogManager : MonoBehaviour {

	public void startDialog() {
		DfangUtil.ShowInputDialog("シリアルコード", "シリアルコードを入力してください", (ok, code) => {
			// A cancelled or empty entry sends nothing.
			if (!ok || string.IsNullOrEmpty(code)) {
				return;
			}
			var request = new JObject();
			request["code"] = code;
			WebApiManager.Instance.Request("user/serial_code", request, (JToken res) => {
				CommonDialog.Instance.Open("シリアルコード", (string)res["message"], null, "閉じる");
				MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
			});
		});
	}
}
