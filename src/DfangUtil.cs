/*
 * Gathers independent static helpers for screens that share no state. Each one formats a value for
 * display, builds a UI object, or wraps a call into another manager such as CommonDialog,
 * UserData's server time, FangIconManager or MonsterEquipManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib.ELEMENT;
using UnityEngine;

/// <summary>
/// 画面で使う小物
/// </summary>
public static class DfangUtil
{
	/// <summary>
	/// "?a=1&amp;b=x" を a→1, b→x にする。値の無いキーは空文字。
	/// </summary>
	public static Dictionary<string, string> ParseQueryString(string query)
	{
		var result = new Dictionary<string, string>();
		// Empty pieces are skipped, a repeated key keeps its last value, and only the value has
		// '+' turned into a space. For example, "?a=1&b=x%3Dy&c" gives a→1, b→x=y and c→empty.
		foreach (var pair in query.TrimStart('?').Split('&')) {
			if (pair == string.Empty) {
				continue;
			}
			var kv = pair.Split(new[] { '=' }, 2);
			result[Uri.UnescapeDataString(kv[0])] = (kv.Length > 1) ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
		}
		return result;
	}

	/// <summary>
	/// 文字を入力するダイアログ。OK なら (true, 文字)、やめたら (false, null) を返す。
	/// </summary>
	public static void ShowInputDialog(string title, string message, Action<bool, string> callback, string defaultText = null, string placeholder = null)
	{
		var obj = new GameObject("InputDialog");
		var dialog = obj.AddComponent<InputDialog>();
		// A null defaultText is shown as an empty string in the input label.
		dialog.Open(title, message, defaultText ?? string.Empty, callback);
	}

	/// <summary>
	/// 入力ダイアログ。OnSubmit(文字) か OnCancel で閉じる。
	/// </summary>
	public class InputDialog : MonoBehaviour
	{
		Action<bool, string> callback;

		public void Open(string title, string message, string text, Action<bool, string> callback)
		{
			this.callback = callback;
			AddLabel("Label(Title)", title);
			AddLabel("Label(Message)", message);
			AddLabel("Label(Input)", text);
		}

		void AddLabel(string name, string text)
		{
			var obj = new GameObject(name);
			obj.transform.parent = transform;
			obj.AddComponent<UILabel>().text = text;
		}

		public void OnSubmit(string text)
		{
			Close(true, text);
		}

		public void OnCancel()
		{
			Close(false, null);
		}

		void Close(bool ok, string text)
		{
			// Destroy completes at the end of the frame, so the callback still runs after this
			// line.
			Destroy(gameObject);
			callback(ok, text);
		}
	}

	/// <summary>
	/// 外部のページへ出る前に確かめる。「はい」なら true。
	/// </summary>
	public static void OpenOutgoingLink(Action<bool> callback)
	{
		// Button 0 is "はい", so only that choice maps to true, and "いいえ" gives false.
		CommonDialog.Instance.Open2("確認", "外部のページを開きます。\nよろしいですか？", n => callback(n == 0), "はい", "いいえ");
	}

	/// <summary>
	/// url を GET し、成功したら本文を callback に渡す
	/// </summary>
	public static IEnumerator HttpRequestInCoroutine(string url, Action<string> callback)
	{
		var www = new WWW(url);
		yield return www;
		// Only a null or empty error counts as success; on failure the callback is never called
		// and a warning is logged.
		if (string.IsNullOrEmpty(www.error)) {
			callback(www.text);
		} else {
			Debug.LogWarning(url + ": " + www.error);
		}
	}

	/// <summary>
	/// Resources のプレハブを複製して parent の下に置く
	/// </summary>
	public static GameObject CreateObjectFromResource(string name, GameObject parent = null)
	{
		var obj = UnityEngine.Object.Instantiate(Resources.Load(name)) as GameObject;
		// The copy is named after the last path segment, so "UI/Dialog/Popup" becomes "Popup".
		obj.name = name.Split('/').Last();
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		// Position and scale are reset after parenting so that the copy sits at the parent's
		// origin at unit scale.
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		return obj;
	}

	/// <summary>
	/// サーバー時刻から date までの残り（「あと2日」「あと3時間」「あと5分」）。過ぎていれば空。
	/// </summary>
	public static string RestTimeString(DateTime date)
	{
		var rest = date - Singleton<UserData>.Instance.ServerNow;
		if (rest <= TimeSpan.Zero) {
			return string.Empty;
		}
		// Each unit is truncated. One day and 20 hours gives "あと1日", 59 minutes gives "あと59分", and
		// 30 seconds still gives "あと1分" because of the Max.
		if (rest.TotalDays >= 1) {
			return "あと" + (int)rest.TotalDays + "日";
		}
		if (rest.TotalHours >= 1) {
			return "あと" + (int)rest.TotalHours + "時間";
		}
		return "あと" + Math.Max(1, (int)rest.TotalMinutes) + "分";
	}

	/// <summary>
	/// ダンジョンのミッション1件の説明
	/// </summary>
	public static string MissionJsonToString(this JToken mission)
	{
		// A missing or null description gives an empty string instead of null.
		return (string)mission["description"] ?? string.Empty;
	}

	/// <summary>
	/// イベントの倍率（10 で等倍）を「経験値1.5倍 ゴールド2倍」のように並べる
	/// </summary>
	public static string BonusMessage(UserData.EventDungeon dungeon)
	{
		var rates = new[] {
			new KeyValuePair<string, int>("経験値", dungeon.ExpRate),
			new KeyValuePair<string, int>("ゴールド", dungeon.GoldRate),
			new KeyValuePair<string, int>("ドロップ", dungeon.DropRate),
			new KeyValuePair<string, int>("バースト", dungeon.BurstRate),
			new KeyValuePair<string, int>("スタミナ", dungeon.StaminaRate),
		};
		// Rates are in tenths, so 15 shows as "経験値1.5倍" and 20 as "ゴールド2倍". Rates of 0 or less and
		// exactly 10 are left out, and the rest are joined with spaces.
		return string.Join(" ", rates
			.Where(r => r.Value > 0 && r.Value != 10)
			.Select(r => r.Key + (r.Value / 10f) + "倍")
			.ToArray());
	}

	/// <summary>
	/// 属性の数字の色（上・下のグラデーション）
	/// </summary>
	public static Color[] GetElementFontColors(TYPE element)
	{
		// The first colour is the top of the gradient and the second the bottom; any element not
		// listed gets white over light grey.
		switch (element) {
		case TYPE.FIRE: return new[] { new Color(1f, 0.9f, 0.5f), new Color(1f, 0.2f, 0.1f) };
		case TYPE.WATER: return new[] { new Color(0.7f, 0.9f, 1f), new Color(0.1f, 0.4f, 1f) };
		case TYPE.WOOD: return new[] { new Color(0.8f, 1f, 0.6f), new Color(0.1f, 0.7f, 0.2f) };
		case TYPE.LIGHT: return new[] { new Color(1f, 1f, 0.8f), new Color(1f, 0.8f, 0.2f) };
		case TYPE.DARK: return new[] { new Color(0.9f, 0.7f, 1f), new Color(0.5f, 0.1f, 0.7f) };
		default: return new[] { Color.white, new Color(0.8f, 0.8f, 0.8f) };
		}
	}

	public static string GetFangBackSpriteName(MonsterFang fang)
	{
		return FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
	}

	/// <summary>
	/// 属性ごとのファングの台座
	/// </summary>
	public static string GetFangSpriteNameByProperty(string property)
	{
		return MonsterEquipManager.getFangKindName(property);
	}
}
