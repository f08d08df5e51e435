/*
 * Shows a scrollable list of quests grouped by kind, fetching them with the "quests/list" request
 * when the frame starts and again on activation only when UserData flags a change. Refetched
 * quests pass through ReplaceItems, which keeps client-side Found marks. ReloadItems then picks
 * the quests for the current view mode, or debug templates, and Redraw returns all pooled rows and
 * ribbons before laying them out again. Clicking a row marks a Found quest Opened and pushes the
 * detail frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using PellevoLib.CS;

public class QuestManager : FrameWindowBase
{
	public List<Quest> allItems = new List<Quest>();
	public UIScrollView scrollView;
	public UIWidget scrollPanel;
	public GameObject itemNotFound;
	public UILabel viewModeLabel;
	public PoolBehavior itemPool;
	public PoolBehavior ribbonPool;
	
	private IEnumerable<Quest> items;
	private bool isDebugMode;
	private List<GameObject> ribbons = new List<GameObject>();
	private List<QuestItemManager> itemManagers = new List<QuestItemManager>();
	private bool showGiven;
	/// <summary>
	/// Stays false until the first response arrives, so Redraw hides the not-found message while
	/// the list is still empty from loading.
	/// </summary>
	private bool loaded = false;

	public override void OnFrameStart(FrameOption opt)
	{
		opt.Background = "home";
		opt.HeaderTitle = "ミッション";
		opt.HeaderDesc = "ミッションを選択してください";

		isDebugMode = opt.urlParam.ContainsKey("debug");

		MonoAutoSingleton<WebApiManager>.instance.Request("quests/list", null, (result) => 
		{
			allItems = JsonUtil.Deserialize<List<Quest>>(result["quests"]);
			UserData.Instance.UpdateStat(JsonUtil.Deserialize<int[][]>(result["stats"]));
			loaded = true;
			ReloadItems();
			scrollView.ResetPosition();
			UserData.Instance.QuestChanged = false;
		}, null);
	}

	public override void OnFrameActivate()
	{
		if (UserData.Instance.QuestChanged)
		{
			MonoAutoSingleton<WebApiManager>.instance.Request("quests/list", null, (response) =>
			{				
				ReplaceItems(JsonUtil.Deserialize<List<Quest>>(response["quests"]));
				UserData.Instance.UpdateStat(JsonUtil.Deserialize<int[][]>(response["stats"]));
				ReloadItems();
				UserData.Instance.QuestChanged = false;
				// Unlike the start path, the scroll position is kept and only moved by a tiny
				// amount.
				scrollView.Scroll(1e-4f);
			}, null);
		}
		else
		{
			ReloadItems();
		}
	}

	/// <summary>
	/// The lambda reads the old allItems before ToList finishes and the field is reassigned. For
	/// example, old {5: Found} and new {5: Opened, 9: Opened} with 9 unseen makes both quests
	/// Found.
	/// </summary>
	void ReplaceItems(List<Quest> newQuests)
	{
		allItems = newQuests.Select(q => {
			var already = allItems.FirstOrDefault(q2 => q.Id == q2.Id);
			if (already != null && already.Status == QuestStatus.Found && q.Status == QuestStatus.Opened)
			{
				q.Status = QuestStatus.Found;
			}
			if (already == null && q.Status == QuestStatus.Opened)
			{
				q.Status = QuestStatus.Found;
			}
			return q;
		}).ToList();
		UpdateSummary();
	}

	/// <summary>
	/// Recounts Achieved from allItems, zeroes the Found count and asks HomeManager to refresh its
	/// stamina info.
	/// </summary>
	void UpdateSummary()
	{
		UserData.Instance.QuestSummary.Achieved = allItems.Count(q => q.Status == QuestStatus.Achieved);
		UserData.Instance.QuestSummary.Found = 0;
		MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);
	}

	void ReloadItems()
	{
		if (isDebugMode)
		{
			// Debug mode ignores server data and shows the first ten templates as Found quests.
			items = QuestTemplate.Dict.Values.Take(10).Select(it => new Quest()
			                                                  {
				Id = it.Id, QuestId = it.Id, Status = QuestStatus.Found
			}).ToList();
		}
		else if (!showGiven)
		{
			items = allItems.Where(i => i.Status == QuestStatus.Found || 
			                       i.Status == QuestStatus.Opened ||
			                       i.Status == QuestStatus.Achieved).ToList();
		}
		else
		{
			items = allItems.Where(i => i.Status == QuestStatus.Given).ToList();
		}
		Redraw();
	}

	/// <summary>
	/// Keys compare as strings, for example "A:0:12" before "A:1:3". Within a kind, Achieved quests
	/// come first, then QuestId order as text.
	/// </summary>
	string GetQuestOrder(Quest quest)
	{
		return quest.Kind + ":" + (quest.Status == QuestStatus.Achieved ? 0 : 1) + ":" + quest.QuestId;
	}

	void Redraw()
	{
		if (showGiven)
		{
			viewModeLabel.text = "達成";
		}
		else
		{
			viewModeLabel.text = "未達成";
		}
		
		foreach (var im in itemManagers)
		{
			itemPool.Release(im.gameObject);
		}
		itemManagers.Clear();
		foreach (var ribbon in ribbons)
		{
			ribbonPool.Release(ribbon);
		}
		ribbons.Clear();

		var i = 0;
		// Each ribbon consumes 70 units of height and each row 120, moving downward from -160.
		var y = -160;
		string lastKind = null;

		foreach (var item in items.OrderBy(it => GetQuestOrder(it)))
		{
			// A ribbon is added only when the kind changes, which relies on the sort keeping each
			// kind together.
			if (lastKind != item.Kind)
			{
				var ribbon = CreateRibbon(item.KindName);
				ribbons.Add(ribbon);
				ribbon.transform.parent = scrollPanel.transform;
				ribbon.transform.localScale = new Vector3(0.8f, 0.8f);
				ribbon.transform.localPosition = new Vector3(-234f, y + 20);
				ribbon.SetActive(true);
				y -= 70;
				lastKind = item.Kind;
			}
			
			var obj = itemPool.Create();
			obj.transform.parent = scrollPanel.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(0f, y);
			obj.SetActive(true);
			y -= 120;

			var im = obj.GetComponent<QuestItemManager>();
			im.Quest = item;
			itemManagers.Add(im);
			
			i++;
		}

		if (items.Count() == 0 && loaded)
		{
			itemNotFound.SetActive(true);
		}
		else
		{
			itemNotFound.SetActive(false);
		}
		
		// Height reserves 120 per item plus 360 and never goes below 704. For example, 5 items
		// give max(960, 704) = 960. Ribbon rows (70 each) are also added to this total.
		var totalHeight = Math.Max(items.Count() * 120 + ribbons.Count * 70 + 360, 704);
		// Shifting the panel down by half its height keeps its top edge at 0, for example 960
		// gives -480. The collider is given the same size and offset.
		scrollPanel.transform.localPosition = new Vector3(0f, -totalHeight / 2);
		scrollPanel.height = totalHeight;
		var box = scrollPanel.collider as BoxCollider;
		box.size = new Vector3(640, totalHeight);
		box.center = new Vector3(0, -totalHeight / 2);
		scrollView.RestrictWithinBounds(this);
	}

	GameObject CreateRibbon(string name)
	{
		var obj = ribbonPool.Create();
		var title = obj.transform.FindChild("RibbonTitle").GetComponent<UILabel>();
		title.text = name;
		return obj;
	}

	public void OnItemClick()
	{
		SoundManager.PlaySE("button_on");
		// The button name must hold the quest Id after its first colon. First throws if no quest
		// in allItems has that Id.
		var id = int.Parse(UIButton.current.name.Split(':')[1]);
		var item = allItems.First(i => i.Id == id);
		var opt = WindowManager.GetDefaultOption();
		opt.Param = item;

		// The Found-to-Opened change happens before UpdateSummary and the frame push, so the
		// detail frame receives the updated quest.
		if (item.Status == QuestStatus.Found)
		{
			item.Status = QuestStatus.Opened;
		}
		UpdateSummary();
		WindowManager.PushFrame("QuestDetail", opt);
	}

	public void OnViewModeClick()
	{
		SoundManager.PlaySE("button_on");
		// Toggles between Given quests and all others, then redraws from the top.
		showGiven = !showGiven;
		ReloadItems();
		scrollView.ResetPosition();
	}
}
