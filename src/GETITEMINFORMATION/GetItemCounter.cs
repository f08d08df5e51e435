/*
 * Keeps a total and a shown flag for each item, stored as JSON under one PlayerPrefs key. Load
 * keeps only the saved entries whose code appears in the given item table. AddItem changes memory
 * only, so Save must follow for counts to persist, while ResetTotalNewGetItem saves by itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace GETITEMINFORMATION
{
	/// <summary>
	/// How many of each item (by itemCode) were ever got, and which first gets are still to be
	/// shown; kept in PlayerPrefs.
	/// </summary>
	public class GetItemCounter
	{
		private const string KEY = "GetItemCounter";

		private class Entry
		{
			public int total;
			public bool shown;
		}

		private Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

		public void Load(ExcelItems excelItems)
		{
			// A missing key reads as "{}", which gives an empty dictionary.
			var saved = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(PlayerPrefs.GetString(KEY, "{}"));
			entries.Clear();
			foreach (var item in excelItems.list)
			{
				Entry e;
				if (saved != null && saved.TryGetValue(item.itemCode, out e))
					entries[item.itemCode] = e;
			}
		}

		public void Save()
		{
			PlayerPrefs.SetString(KEY, JsonConvert.SerializeObject(entries));
			PlayerPrefs.Save();
		}

		public void AddItem(string itemCode, int count)
		{
			Entry e;
			if (!entries.TryGetValue(itemCode, out e))
				entries[itemCode] = e = new Entry();
			// Counts add up across calls; a code seen for the first time starts at zero.
			e.total += count;
		}

		// 初めて手に入れて、まだ説明を出していない
		public bool IsTotalNewGetItem(string itemCode)
		{
			Entry e;
			return entries.TryGetValue(itemCode, out e) && e.total > 0 && !e.shown;
		}

		public void ResetTotalNewGetItem(string itemCode)
		{
			Entry e;
			if (entries.TryGetValue(itemCode, out e))
				e.shown = true;
			// Saves even when the code has no entry.
			Save();
		}
	}
}
