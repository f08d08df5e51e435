/*
 * Binds the trap table from "Traps.bdat" the same way the item table is bound: BindAsync sets the
 * file name and waits on the base class, and BindDataMain rebuilds list from the "Traps" array,
 * one Trap per record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FileManager;

using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;

public class ExcelTraps : ExcelDataBinder
{
	public List<Trap> list = new List<Trap>();
	/// <summary>
	/// Values sit in Obscured wrapper fields and convert implicitly through the plain-typed
	/// properties.
	/// </summary>
	public class Trap
	{
		ObscuredInt _id;
		public int id{get{return _id;} set{_id = value;}}
		ObscuredString _trapCode;
		public string trapCode{get{return _trapCode;} set{_trapCode = value;}}
		ObscuredString _name;
		public string name{get{return _name;} set{_name = value;}}
		ObscuredString _driverName;
		public string driverName{get{return _driverName;} set{_driverName = value;}}
		ObscuredString _driverParameter;
		public string driverParameter{get{return _driverParameter;} set{_driverParameter = value;}}
		ObscuredInt _probability;
		public int probability{get{return _probability;} set{_probability = value;}}
		ObscuredString _soundName;
		public string soundName{get{return _soundName;} set{_soundName = value;}}
	}
	public IEnumerator BindAsync()
	{
		fileName = "Traps.bdat";
		
		StartCoroutine(BindAsyncStart());
		while(IsEndBind == false){yield return 0;}
	}
	
	public override void BindDataMain(JObject objectData)
	{
		// Cleared first so a repeated bind replaces the list.
		list.Clear();
		var jsonDatas = (JArray)objectData["Traps"];
		foreach(JObject temp in jsonDatas.ToArray())
		{
			try
			{
				var tempData = new Trap();
				// A missing id or probability throws and the record is logged and skipped; missing
				// strings become null.
				tempData.id = (int)temp["id"];
				tempData.trapCode = (string)temp["trapCode"];
				tempData.name = (string)temp["name"];
				tempData.driverName = (string)temp["driverName"];
				tempData.driverParameter = (string)temp["driverParameter"];
				tempData.probability = (int)temp["probability"];
				tempData.soundName = (string)temp["soundName"];
				list.Add(tempData);
			} catch(System.Exception e){
				Configure.Condition("Dev", ()=>{Debug.Log("<color=red><b>Trapsが間違ってます</b></color>");});
				Debug.LogException(e);
			}
		}
	}
}
