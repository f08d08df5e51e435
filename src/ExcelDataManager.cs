/*
 * Keeps one persistent instance that owns the enemy, item and trap table components, binds them
 * one after another and builds id-to-position indexes for lookup. BindDataAsyncMain starts each
 * table's BindAsync, waits frame by frame until its IsEndBind is true, then either logs the
 * failure or fills that table's dictionary. The Get methods read the lists and indexes, so they
 * are meant for use after isBinded is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExcelDataManager : MonoBehaviour
{
	static ExcelDataManager instance;
	public static ExcelDataManager Instance
	{
		get
		{
			return instance;
		}
	}
	private bool isBindFlag = false;
	public bool isBinded
	{
		get {
			return isBindFlag;
		}
	}
	
	[HideInInspector] public ExcelEnemys excelEnemys;
	[HideInInspector] public ExcelItems excelItems;
	[HideInInspector] public ExcelTraps excelTraps;
	
	private Dictionary<int, int> enemysIndex;
	private Dictionary<int, int> itemsIndex;
	private Dictionary<int, int> trapsIndex;

	void Awake()
	{
		// A later copy destroys its own GameObject and leaves the first instance in place; the
		// first one survives scene loads.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		// The table components live on this same GameObject, so their coroutines run here.
		excelEnemys = gameObject.AddComponent<ExcelEnemys>();
		excelItems = gameObject.AddComponent<ExcelItems>();
		excelTraps = gameObject.AddComponent<ExcelTraps>();
	}
	/// <summary>
	/// Returns the Coroutine so a caller can yield on it; onResultAction runs once all three tables
	/// have ended.
	/// </summary>
	public YieldInstruction BindDataAsync(System.Action onResultAction = null)
	{
		isBindFlag = false;
		return StartCoroutine(BindDataAsyncMain(onResultAction));
	}
	
	private IEnumerator BindDataAsyncMain(System.Action onResultAction)
	{
		// excelEnemys
		StartCoroutine(excelEnemys.BindAsync());
		// Each check waits one frame.
		while( excelEnemys.IsEndBind == false ){ yield return 0; }
		if(excelEnemys.IsError) {
			Configure.Condition("Dev", ()=>{Debug.Log("LoadError : excelEnemys");});
		}else{
			// Maps each id to its list position, e.g. list ids [3, 8] give {3:0, 8:1}; a duplicate
			// id makes Dictionary.Add throw.
			enemysIndex = new Dictionary<int, int>(excelEnemys.list.Count);
			for(int i=0;i<excelEnemys.list.Count;i++){
				enemysIndex.Add(excelEnemys.list[i].id, i);
			}
		}
		
		// excelItems
		StartCoroutine(excelItems.BindAsync());
		while( excelItems.IsEndBind == false ){ yield return 0; }
		if(excelItems.IsError) {
			Configure.Condition("Dev", ()=>{Debug.Log("LoadError : excelItems");});
		}else{
			itemsIndex = new Dictionary<int, int>(excelItems.list.Count);
			for(int i=0;i<excelItems.list.Count;i++){
				itemsIndex.Add(excelItems.list[i].id, i);
			}
		}
		
		// excelTraps
		StartCoroutine(excelTraps.BindAsync());
		while( excelTraps.IsEndBind == false ){ yield return 0; }
		if(excelTraps.IsError) {
			Configure.Condition("Dev", ()=>{Debug.Log("LoadError : excelTraps");});
		}else{
			trapsIndex = new Dictionary<int, int>(excelTraps.list.Count);
			for(int i=0;i<excelTraps.list.Count;i++){
				trapsIndex.Add(excelTraps.list[i].id, i);
			}
		}
		
		
		// Set once all three tables have ended, whether or not any of them failed.
		isBindFlag = true;
		if(onResultAction!=null)
		{
			onResultAction();
		}
	}
	
	
	//enemy
	public List<ExcelEnemys.Enemy> getEnemyList()
	{
		List<ExcelEnemys.Enemy> list = new List<ExcelEnemys.Enemy>();
		
		for(int i=0; i<excelEnemys.list.Count; i++){
			// Entries with id 0 are left out of the returned list.
			if(excelEnemys.list[i].id == 0){
				continue;
			}
			list.Add(excelEnemys.list[i]);
		}
		
		return list;
	}

	public ExcelEnemys.Enemy GetEnemyData(int id)
	{
		if(!enemysIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogWarning("GetEnemyData not found " + id);});
			return null;
		}
		return excelEnemys.list[enemysIndex[id]];
	}
	
	public ExcelEnemys.Enemy GetCardId2EnemyData(int cardid){
		// Linear search; returns the first enemy with that cardId, or null when none matches.
		return excelEnemys.list.Find((ExcelEnemys.Enemy d) => d.cardId == cardid);
	}
	
	public string GetEnemyName(int id)
	{
		if(!enemysIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogWarning("GetEnemyName not found " + id);});
			return string.Empty;
		}
		return excelEnemys.list[enemysIndex[id]].name;
	}
	
	public string GetEnemyName(int id1, int id2)
	{
		// Prefers id2 when it is nonzero and differs from id1: (5, 7) gives the name of 7, while
		// (5, 0) and (5, 5) give the name of 5.
		if(id1 != id2 && id2 != 0){
			return GetEnemyName(id2);
		}
		
		return GetEnemyName(id1);
	}
	
	//item
	public ExcelItems.Item GetItemData(int id)
	{
		if(!itemsIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogError("GetItemData not found " + id);});
			return null;
		}
		return excelItems.list[itemsIndex[id]];
	}
	
	public ExcelItems.Item GetItemDataforGold()
	{
		// First item whose type is "ITEM" and fittingType is "money", or null when none matches.
		return excelItems.list.Find((ExcelItems.Item d) => d.type == "ITEM" && d.fittingType == "money");
	}
	
	public ExcelItems.Item GetItemFromItemCode(string itemCode)
	{
		// Only the argument is upper-cased, so a stored code matches only if it is upper case:
		// "potion" is looked up as "POTION".
		itemCode = itemCode.ToUpper();
		return excelItems.list.Find((ExcelItems.Item d) => d.itemCode == itemCode);
	}
	
	public string GetItemName(int id)
	{
		// Unlike GetEnemyName, a missing id here returns null, not an empty string.
		if(!itemsIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogError("GetItemName not found " + id);});
			return null;
		}
		return excelItems.list[itemsIndex[id]].name;
	}

	//trap
	public ExcelTraps.Trap GetTrapData(int id)
	{
		if(!trapsIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogError("GetTrapData not found " + id);});
			return null;
		}
		return excelTraps.list[trapsIndex[id]];
	}
	
	public ExcelTraps.Trap getTrapDataFromTrapCode(string trapCode)
	{
		// Exact, case-sensitive match, unlike the item-code lookup.
		return excelTraps.list.Find((ExcelTraps.Trap d) => d.trapCode == trapCode);
	}
	
	public string GetTrapName(int id)
	{
		if(!trapsIndex.ContainsKey(id))
		{
			Configure.Condition("Dev", ()=>{Debug.LogError("GetTrapName not found " + id);});
			return null;
		}
		return excelTraps.list[trapsIndex[id]].name;
	}
}
