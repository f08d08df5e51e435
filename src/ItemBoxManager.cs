/*
 * Lists the player's stack items as a scrolling column of pooled rows cloned from a hidden
 * template. The frame window callbacks drive it: OnFrameActivate sets the home header, subscribes
 * to user-data changes and reloads, and OnFrameDeactivate disposes that subscription. ReloadItems
 * picks the data source, and Redraw returns every existing row to the pool before laying out the
 * items with a positive count, sorted by Order.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using PellevoLib.CS;
using UniRx;
using UniLinq;

public class ItemBoxManager : MonoBehaviour, WindowManager.IFrameWindow
{
	public UIScrollView scrollView;
	public UIWidget     scrollPanel;

	public ItemBoxItemManager itemBase;
	public GameObject         itemNotFound;

	IEnumerable<UserData.StackItem> items;
	bool                            isDebugMode;

	public void OnFrameStart(FrameOption opt)
	{
		opt.Background = "home";
		// Debug mode depends only on whether the debug key is present in the URL parameters,
		// whatever its value.
		isDebugMode    = opt.urlParam.ContainsKey("debug");

		ReloadItems();
		scrollView.ResetPosition();
	}

	public void OnFrameActivate()
	{
		var home = MonoSingleton<HomeManager>.instance;
		{
			home.updateHeader("アイテム一覧");
			home.informationManager.gameObject.SetActive(false);
			home.labelGuide.text = "使用するアイテムを選んでください";
		}

		// The template row stays hidden; only clones made from it are shown.
		itemBase.gameObject.SetActive(false);

		userChangeEvent = Singleton<UserData>.Instance.OnChange.Subscribe(_ =>
		{
			ReloadItems();
		});

		ReloadItems();
	}

	IDisposable userChangeEvent;

	public void OnFrameDeactivate()
	{
		userChangeEvent.Dispose();
	}

	public void OnFrameFinish()
	{

	}

	private void Start()
	{

	}

	private void Update()
	{

	}

	void ReloadItems()
	{
		if (isDebugMode)
		{
			items = UserData.StackItemTemplate.Dict.Values.Select(it =>
			{
				// A JSON round trip copies each template, so the edits below leave the template
				// dictionary unchanged.
				var item = JsonConvert.DeserializeObject<UserData.StackItem>(JsonConvert.SerializeObject(it));
				item.StackItemId = item.Id;
				// Random.Range with ints excludes the upper bound, giving ids and counts from 0 to
				// 9999.
				item.Id   = UnityEngine.Random.Range(0, 10000);
				item.Num  = UnityEngine.Random.Range(0, 10000);

				return item;
			}).ToList();
		}
		else
		{
			items = Singleton<UserData>.Instance.StackItems.Values;
		}

		Redraw();
	}

	private List<ItemBoxItemManager> itemManagers = new List<ItemBoxItemManager>();

	void Redraw()
	{
		foreach (var mgr in itemManagers)
		{
			ReleaseCachedObject(mgr.gameObject);
		}
		itemManagers.Clear();

		int shown = 0;
		foreach (var item in items.Where(it => it.Num > 0).OrderBy(it => it.Order))
		{
			GameObject obj = CreateCachedObject();
			obj.transform.parent        = scrollPanel.transform;
			obj.transform.localScale    = Vector3.one;
			// Rows are 120 units apart starting at -160, so the third shown row (shown = 2) sits
			// at y = -400.
			obj.transform.localPosition = new Vector3(0, -160 - (shown * 120));
			obj.SetActive(true);

			var mgr = obj.GetComponent<ItemBoxItemManager>();
			mgr.stackItem = item;
			itemManagers.Add(mgr);

			shown++;
		}

		if (items.Count() == 0)
		{
			itemNotFound.SetActive(true);
		}
		else
		{
			itemNotFound.SetActive(false);
		}

		{
			// Panel height is 120 per item plus 160, but never below 704: 3 items give 520, so 704
			// is used, and 6 give 880.
			int currentHeight = Math.Max(items.Count() * 120 + 160, 704);
			{
				// The panel and its collider are offset by half the height so they extend downward
				// from the top.
				scrollPanel.transform.localPosition = new Vector3(0, -currentHeight / 2);

				scrollPanel.height = currentHeight;

				{
					var tformBoxCollider = scrollPanel.collider as BoxCollider;

					tformBoxCollider.size   = new Vector3(640, currentHeight);
					tformBoxCollider.center = new Vector3(0, -currentHeight / 2);
				}
			}
		}
	}

	Stack<GameObject> cache = new Stack<GameObject>();

	GameObject CreateCachedObject()
	{
		if (cache.Count > 0) return cache.Pop();

		return Instantiate(itemBase.gameObject) as GameObject;
	}

	void ReleaseCachedObject(GameObject obj)
	{
		obj.SetActive(false);
		cache.Push(obj);
	}

	public void OnUseClick()
	{
		SoundManager.PlaySE("button_on");

		// Relies on row buttons being named UseButton:<Id>; the part after the colon is parsed as
		// the item Id.
		int id = int.Parse(UIButton.current.name.Split(':')[1]);
		var item = items.First(i => i.Id == id);

		Singleton<UserData>.Instance.UseItem(item, true).Subscribe(used =>
		{
			if (used)
			{
				ReloadItems();
			}
		});
	}

	public void OnItemClick()
	{
		SoundManager.PlaySE("button_on");

		int id = int.Parse(UIButton.current.name.Split(':')[1]);
		var item = items.First(i => i.Id == id);

		Singleton<UserData>.Instance.UseItem(item, true);
	}
}
