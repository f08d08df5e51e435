using System.Collections.Generic;
using UnityEngine;
using MapBGObject;

/// <summary>
/// The floor's background: the prefabs a stage names (StageData.bgNameList), shown under this
/// object. A background part with an objectName works while the map's event variable of that
/// name is not 0.
/// </summary>
public class MapBGManager : MonoBehaviour
{
	public static MapBGManager Instance { get; private set; }

	private List<GameObject> loaded = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void LoadPrefab(List<string> names)
	{
		ReleasePrefab();
		foreach (string name in names)
		{
			var prefab = Resources.Load<GameObject>(name);
			if (prefab == null)
				continue;
			var obj = (GameObject)Instantiate(prefab);
			obj.transform.parent = transform;
			loaded.Add(obj);
		}
		Modification(true);
	}

	public void ReleasePrefab()
	{
		foreach (var obj in loaded)
			Destroy(obj);
		loaded.Clear();
	}

	// イベント変数に合わせて動かす部分を切り替える
	public void Modification(bool isLoad)
	{
		foreach (var obj in loaded)
		{
			foreach (var p in obj.GetComponentsInChildren<MapBGObjectParamScroll>())
				p.activeFunctionFlag = IsActive(p.objectName, p.activeFunctionFlag);
			foreach (var p in obj.GetComponentsInChildren<MapBGObjectParamScroll2>())
				p.activeFunctionFlag = IsActive(p.objectName, p.activeFunctionFlag);
			foreach (var p in obj.GetComponentsInChildren<MapBGObjectParamSpawnObject>())
				p.activeFunctionFlag = IsActive(p.objectName, p.activeFunctionFlag);
		}
	}

	private static bool IsActive(string objectName, bool current)
	{
		if (string.IsNullOrEmpty(objectName))
			return current;
		return RogueLib.MapManager.GetEventCommandVariable(objectName) != 0;
	}
}
