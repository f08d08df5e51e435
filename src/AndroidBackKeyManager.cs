/*
 * Keeps one static stack of (object, method name) entries that every caller shares. Push and
 * PushForce append an entry and create a listener object that survives scene loads if one is not
 * found. The listener's Update passes the Escape key to the newest entry whose object still
 * exists. Pop and PopForce each remove only the newest entry of their own kind, so Pop skips past
 * a forced entry sitting above normal ones.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Android の戻るキー。開いた画面やダイアログが (オブジェクト, メソッド) を積み、戻るキーで一番上に送る。
/// PushForce で積んだものは Pop では外れず、PopForce（か Clear）で外す。
/// </summary>
public class AndroidBackKeyManager : MonoBehaviour {

	class Entry {
		public GameObject target;
		public string method;
		public bool force;
	}

	static readonly List<Entry> entries = new List<Entry>();

	public static void Push(GameObject target, string method) {
		entries.Add(new Entry { target = target, method = method });
		Listen();
	}

	public static void PushForce(GameObject target, string method) {
		entries.Add(new Entry { target = target, method = method, force = true });
		Listen();
	}

	/// <summary>一番上の、PushForce でないものを外す</summary>
	public static void Pop() {
		Remove(false);
	}

	/// <summary>一番上の PushForce したものを外す</summary>
	public static void PopForce() {
		Remove(true);
	}

	public static void Clear() {
		entries.Clear();
	}

	static void Remove(bool force) {
		// The search runs from the end, so entries pushed above it with the other flag stay in
		// place; with no match nothing is removed.
		var i = entries.FindLastIndex(e => e.force == force);
		if (i >= 0) {
			entries.RemoveAt(i);
		}
	}

	/// <summary>
	/// 戻るキーを受けるオブジェクトを用意する
	/// </summary>
	static void Listen() {
		if (GameObject.Find("AndroidBackKeyManager") == null) {
			var obj = new GameObject("AndroidBackKeyManager");
			DontDestroyOnLoad(obj);
			obj.AddComponent<AndroidBackKeyManager>();
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			OnBackKey();
		}
	}

	/// <summary>
	/// 戻るキー：一番上に積まれたものへ送る（破棄されたものは飛ばす）
	/// </summary>
	public void OnBackKey() {
		// Destroyed GameObjects compare equal to null in Unity, so dropping them first means the
		// message only goes to a live object.
		entries.RemoveAll(e => e.target == null);
		if (entries.Count > 0) {
			var top = entries[entries.Count - 1];
			top.target.SendMessage(top.method);
		}
	}
}
