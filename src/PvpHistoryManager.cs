/*
 * Shows a scrollable list of past PvP duels and opens a replay for the one picked. OnFrameStart
 * requests the histories from the web API into items, and each response calls Redraw, which lays
 * out one row per history from pooled copies of itemBase and sizes the scroll panel to fit. With a
 * "debug" URL parameter the query endpoint is used, results also go into PvpHistory.Cache, and a
 * "query" parameter opens a dialog to fetch one id. OnReplayClick finds the pressed row's history
 * in items by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UnityEngine;

public class PvpHistoryManager : MonoBehaviour, WindowManager.IFrameWindow {
	public UIScrollView scrollView;
	public UIWidget      scrollPanel;
	public PvpHistoryItemManager itemBase;
	public GameObject    itemNotFound;

	private List<PvpHistoryItemManager> itemManagers = new List<PvpHistoryItemManager>();

	private IEnumerable<PvpHistory> items;

	/// <summary>
	/// Pool of hidden row objects: ReleaseCachedObject pushes rows here and CreateCachedObject pops
	/// them, so Redraw instantiates only when the pool is empty.
	/// </summary>
	private Stack<GameObject> cache = new Stack<GameObject>();

	private bool isDebugMode = false;

	public void OnFrameStart(FrameOption opt) {
		isDebugMode = opt.urlParam.ContainsKey("debug");

		// Starts empty so a Redraw before any response arrives lays out no rows and shows the
		// not-found marker.
		items = new List<PvpHistory>();

		if (isDebugMode) {
			MonoAutoSingleton<WebApiManager>.instance.Request(
					"query/pvp_history",
					null,
					res => {
						items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
						PvpHistory.Cache.Add(items);
						Redraw();
						scrollView.ResetPosition();
					}
			);
			
			if (opt.urlParam.ContainsKey("query")) {
				DfangUtil.ShowInputDialog("ID指定", "IDを指定してください", (ok, str) => {
					if (ok) {
						MonoAutoSingleton<WebApiManager>.instance.Request(
								"query/pvp_history",
								new JObject {
									{"q", new JObject {{"id_eq", int.Parse(str)}}}
								},
								res => {
									items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
									PvpHistory.Cache.Add(items);
									Redraw();
									scrollView.ResetPosition();
								}
						);
					}
				});
			}
		} else {
			MonoAutoSingleton<WebApiManager>.instance.Request(
					"pvp/histories",
					null,
					res => {
						items = JsonUtil.Deserialize<List<PvpHistory>>(res["histories"]).ToList();
						Redraw();
						scrollView.ResetPosition();
					}
			);
		}
		
		// The template stays hidden; only its clones are shown as rows.
		itemBase.gameObject.SetActive(false);
	}

	public void OnFrameActivate() {
		var home = MonoSingleton<HomeManager>.instance;

		home.updateHeader("デュエル履歴");
		home.informationManager.gameObject.SetActive(false);

		// ガイド
		home.labelGuide.text = "リプレイするデュエルを選択してください";

		home.PlayBgm("bgm_pvp_home01");
		Redraw();
	}
	
	public void OnFrameDeactivate() {}
	public void OnFrameFinish()     {}

	void Start() {}
	void Update() {}

	void Redraw() {
		// Every current row returns to the pool first, so repeated redraws replace rows instead of
		// stacking them.
		foreach (var itemManager in itemManagers) {
			ReleaseCachedObject(itemManager.gameObject);
		}
		itemManagers.Clear();

		int i = 0;
		foreach (var item in items) {
			var obj = CreateCachedObject();
			obj.transform.parent = scrollPanel.transform;
			obj.transform.localScale = Vector3.one;
			// Rows sit 120 apart from -160 down, e.g. i = 2 gives y = -400.
			obj.transform.localPosition = new Vector3(0, -160 - i * 120);
			obj.SetActive(true);

			var manager = obj.GetComponent<PvpHistoryItemManager>();
			manager.item = item;

			itemManagers.Add(manager);
			++i;
		}

		if (items.Count() == 0) {
			itemNotFound.SetActive(true);
		} else {
			itemNotFound.SetActive(false);
		}

		{
			// Rows plus a 160 margin, but at least 704: 3 items give 520, raised to 704; 6 give
			// 880. Centering at -height/2 keeps the top edge at y = 0.
			int height = Math.Max(items.Count() * 120 + 160, 704);
			scrollPanel.transform.localPosition = new Vector3(0, -(height / 2));
			scrollPanel.height = height;

			var collider = scrollPanel.collider as BoxCollider;
			collider.size = new Vector3(640, height);
			collider.center = new Vector3(0, -(height / 2));
		}
	}

	GameObject CreateCachedObject() {
		if (cache.Count > 0) {
			return cache.Pop();
		} else {
			return Instantiate(itemBase.gameObject) as GameObject;
		}
	}

	void ReleaseCachedObject(GameObject obj) {
		obj.SetActive(false);
		cache.Push(obj);
	}

	public void OnReplayClick() {
		SoundManager.PlaySE("button_on");
		// The button name must be "text:id" with a numeric id, and First throws if no history has
		// that id.
		int id = int.Parse(UIButton.current.name.Split(':')[1]);
		var item = items.First(i => i.Id == id);

		// Records older than the configured pvp_version (default 0) open an error dialog instead
		// of a replay.
		if (item.Data.Version >= Configure.GetInt("pvp_version", 0)) {
			WindowManager.PushFrame("PvpReady?mode=replay", new FrameOption() { Param = new PvpReadyManager.Option { History = item } });
		} else {
			CommonDialog.Instance.Open("エラー", "この記録はリプレイできません。\n\n※データの更新などにより、リプレイできなくなることがございます。\nあらかじめご了承ください。", (Action<int>) null, "閉じる");
		}
	}

	public void OnItemClick() {
	}
}
