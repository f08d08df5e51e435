using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the built-in message table (id to text) that StringManager starts from.
/// </summary>
public class ExcelStringData : ScriptableObject {
	[System.Serializable]
	public class StringData{
		public string key;
		public string value;
	}

	public List<StringData> stringData = new List<StringData>();
}
