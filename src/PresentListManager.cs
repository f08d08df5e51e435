/*
 * Rebuilds the list by cloning a hidden template button for each entry of UserData.Presents, and
 * opens or deletes entries by list index. Deleting removes the entry locally without waiting for
 * the server, then rebuilds every button so the indexes line up again.
 */
using System.Collections.Generic;
using PellevoLib.CS;
using UnityEngine;

/// <summary>
/// プレゼントBOXの一覧。UserData.Presents の順にボタンを並べ、ボタンの Index がその番号。
/// ファングの入ったプレゼントはガシャで受け取り、それ以外は開いたときに受信され (サーバーが報酬を付与する) 既読になる。
/// </summary>
public class PresentListManager : MonoBehaviour {
	/// <summary>
	/// At 120 units per row, entry i = 2 sits at y = -240.
	/// </summary>
	const int ButtonHeight = 120;

	/// <summary>並べるボタンのひな形</summary>
	public PresentButton buttonBase;
	public PresentDialogManager presentDialog;

	readonly List<GameObject> buttons = new List<GameObject>();

	public void SetPresentButtons() {
		// Old clones are destroyed first; Destroy takes effect at the end of the frame.
		foreach (var obj in buttons) {
			Destroy(obj);
		}
		buttons.Clear();
		buttonBase.gameObject.SetActive(false);

		var presents = Singleton<UserData>.Instance.Presents;
		for (int i = 0; i < presents.Count; i++) {
			var obj = Instantiate(buttonBase.gameObject) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0, -i * ButtonHeight, 0);
			obj.SetActive(true);

			var button = obj.GetComponent<PresentButton>();
			button.Index = i;
			button.SetMessage(presents[i].Message);
			button.SetDate(presents[i].CreatedAt.ToString("yyyy/MM/dd"));
			button.SetOpenIcon(presents[i].Read);
			buttons.Add(obj);
		}
	}

	public void OpenPresent(int index) {
		var present = Singleton<UserData>.Instance.Presents[index];
		// Any cards make it a gacha present, which is not marked read here.
		var isGacha = present.ActionInfo.Cards.Length > 0;
		presentDialog.OpenDialog(index, this, present.Read, isGacha);
		if (!isGacha && !present.Read) {
			// Read is set before the request so the icon changes at once and reopening does not
			// send it again.
			present.Read = true;
			buttons[index].GetComponent<PresentButton>().SetOpenIcon(true);
			// 受信した報酬はサーバーが付与して既読にし、その後の残高で置き換える
			WebApiManager.Instance.Request("presents/read_and_draw", new Newtonsoft.Json.Linq.JObject { { "id", present.Id } },
				res => JsonUtil.Deserialize<UserData.PresentCommandResult>(res).UpdateUserData(Singleton<UserData>.Instance));
		}
	}

	public void DeletePresent(int index) {
		// 捨てたプレゼントはサーバーの BOX からも消す (答えは残った BOX)
		WebApiManager.Instance.Request("presents/delete", new Newtonsoft.Json.Linq.JObject { { "id", Singleton<UserData>.Instance.Presents[index].Id } }, null);
		Singleton<UserData>.Instance.Presents.RemoveAt(index);
		SetPresentButtons();
	}
}
