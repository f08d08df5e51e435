/*
 * Binds the item table from "Items.bdat": each record in the "Items" array becomes an Item whose
 * fields are held in anti-cheat Obscured wrappers. BindAsync sets the file name, starts the base
 * class's load and waits until binding ends, while BindDataMain, called by the base class with the
 * parsed data, rebuilds the list. Each record is parsed inside its own try, so a bad record is
 * logged and skipped while the rest still load.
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

public class ExcelItems : ExcelDataBinder
{
	public List<Item> list = new List<Item>();
	/// <summary>
	/// Each property stores its value in an ObscuredInt, ObscuredString or ObscuredBool field and
	/// converts implicitly on get and set, so callers see plain int, string and bool.
	/// </summary>
	public class Item
	{
		ObscuredInt _id;
		public int id {get{return _id;} set{_id = value;}}
		ObscuredInt _sortId;
		public int sortId {get{return _sortId;} set{_sortId = value;}}
		ObscuredString _itemCode;
		public string itemCode{get{return _itemCode;} set{_itemCode = value;}}
		ObscuredString _macpchip;
		public string macpchip{get{return _macpchip;} set{_macpchip = value;}}
		ObscuredString _name;
		public string name{get{return _name;} set{_name = value;}}
		ObscuredString _type;
		public string type{get{return _type;} set{_type = value;}}
		ObscuredString _fittingType;
		public string fittingType{get{return _fittingType;} set{_fittingType = value;}}
		ObscuredString _attribute;
		public string attribute{get{return _attribute;} set{_attribute = value;}}
		ObscuredString _param;
		public string param{get{return _param;} set{_param = value;}}
		/// <summary>
		/// Filled only when param holds a JSON object; otherwise it stays null.
		/// </summary>
		public JObject paramJson;
		ObscuredInt _attackDice;
		public int attackDice{get{return _attackDice;} set{_attackDice = value;}}
		ObscuredInt _attackCount;
		public int attackCount{get{return _attackCount;} set{_attackCount = value;}}
		ObscuredInt _attackAdjust;
		public int attackAdjust{get{return _attackAdjust;} set{_attackAdjust = value;}}
		ObscuredInt _defenseDice;
		public int defenseDice{get{return _defenseDice;} set{_defenseDice = value;}}
		ObscuredInt _defenseCount;
		public int defenseCount{get{return _defenseCount;} set{_defenseCount = value;}}
		ObscuredInt _defenseAdjust;
		public int defenseAdjust{get{return _defenseAdjust;} set{_defenseAdjust = value;}}
		ObscuredInt _criticalHitRate;
		public int criticalHitRate{get{return _criticalHitRate;} set{_criticalHitRate = value;}}
		ObscuredInt _durability;
		public int durability{get{return _durability;} set{_durability = value;}}
		ObscuredInt _margeCount;
		public int margeCount{get{return _margeCount;} set{_margeCount = value;}}
		ObscuredInt _breakRate;
		public int breakRate{get{return _breakRate;} set{_breakRate = value;}}
		ObscuredInt _weight;
		public int weight{get{return _weight;} set{_weight = value;}}
		ObscuredInt _rarity;
		public int rarity{get{return _rarity;} set{_rarity = value;}}
		ObscuredInt _price;
		public int price{get{return _price;} set{_price = value;}}
		ObscuredString _soundName;
		public string soundName{get{return _soundName;} set{_soundName = value;}}
		ObscuredBool _isRare;
		public bool isRare{get{return _isRare;} set{_isRare = value;}}
		ObscuredBool _isExclusive;
		public bool isExclusive{get{return _isExclusive;} set{_isExclusive = value;}}
		ObscuredBool _isPickup;
		public bool isPickup{get{return _isPickup;} set{_isPickup = value;}}
		ObscuredBool _isUse;
		public bool isUse{get{return _isUse;} set{_isUse = value;}}
		ObscuredBool _isDrop;
		public bool isDrop{get{return _isDrop;} set{_isDrop = value;}}
		ObscuredBool _isEquip;
		public bool isEquip{get{return _isEquip;} set{_isEquip = value;}}
		ObscuredBool _isShot;
		public bool isShot{get{return _isShot;} set{_isShot = value;}}
		ObscuredBool _isSwing;
		public bool isSwing{get{return _isSwing;} set{_isSwing = value;}}
		ObscuredBool _isDeadBox;
		public bool isDeadBox{get{return _isDeadBox;} set{_isDeadBox = value;}}
		ObscuredBool _isClearBox;
		public bool isClearBox{get{return _isClearBox;} set{_isClearBox = value;}}
		ObscuredBool _isBringingBox;
		public bool isBringingBox{get{return _isBringingBox;} set{_isBringingBox = value;}}
		ObscuredString _extraType;
		public string extraType{get{return _extraType;} set{_extraType = value;}}
		ObscuredString _description;
		public string description{get{return _description;} set{_description = value;}}
		
		/// <summary>
		/// Shallow copy: the new Item shares the same paramJson object as the original, so changing
		/// that JObject through one changes it for both.
		/// </summary>
		public Item Clone()
		{
			return this.MemberwiseClone() as Item;
		}
	}
	public IEnumerator BindAsync()
	{
		// Must be set before BindAsyncStart, which reads it to load the file.
		fileName = "Items.bdat";
		
		StartCoroutine(BindAsyncStart());
		// Polls once per frame until the base class reports success or error.
		while(IsEndBind == false){yield return 0;}
	}
	
	public override void BindDataMain(JObject objectData)
	{
		// Clearing first makes a repeated bind replace the list rather than append to it.
		list.Clear();
		// Records are JSON objects in the "Items" array; note the sort order comes from the key
		// "sort_id".
		var jsonDatas = (JArray)objectData["Items"];
		foreach(JObject temp in jsonDatas.ToArray())
		{
			try
			{
				var tempData = new Item();
				// Explicit casts from a missing or null token throw for int and bool, sending the
				// record to the catch, while string casts yield null instead.
				tempData.id = (int)temp["id"];
				tempData.sortId = (int)temp["sort_id"];
				tempData.itemCode = (string)temp["itemCode"];
				tempData.macpchip = (string)temp["macpchip"];
				tempData.name = (string)temp["name"];
				tempData.type = (string)temp["type"];
				tempData.fittingType = (string)temp["fittingType"];
				tempData.attribute = (string)temp["attribute"];
				tempData.param = (string)temp["param"];
				//paramがJSON形式だったら、JObjectに変換する
				if(tempData.param.Trim().StartsWith("{"))
				{
					// For example a param of {"hp":5} is parsed into paramJson and param becomes
					// empty; text that starts with "{" but is not valid JSON throws and skips the
					// record, and a null param already throws at Trim.
					tempData.paramJson = JsonConvert.DeserializeObject<JObject>(tempData.param);
					tempData.param = string.Empty;
				}
				// These two are always zero after binding; the record's own values for them are
				// not read.
				tempData.attackDice = 0;
				tempData.attackCount = 0;
				
				tempData.attackAdjust = (int)temp["attackAdjust"];
				tempData.defenseDice = (int)temp["defenseDice"];
				tempData.defenseCount = (int)temp["defenseCount"];
				tempData.defenseAdjust = (int)temp["defenseAdjust"];
				tempData.criticalHitRate = (int)temp["criticalHitRate"];
				tempData.durability = (int)temp["durability"];
				tempData.margeCount = (int)temp["margeCount"];
				tempData.breakRate = (int)temp["breakRate"];
				tempData.weight = (int)temp["weight"];
				tempData.rarity = (int)temp["rarity"];
				tempData.price = (int)temp["price"];
				tempData.soundName = (string)temp["soundName"];
				tempData.isRare = (bool)temp["isRare"];
				tempData.isExclusive = (bool)temp["isExclusive"];
				tempData.isPickup = (bool)temp["isPickup"];
				tempData.isUse = (bool)temp["isUse"];
				tempData.isDrop = (bool)temp["isDrop"];
				tempData.isEquip = (bool)temp["isEquip"];
				tempData.isShot = (bool)temp["isShot"];
				tempData.isSwing = (bool)temp["isSwing"];
				tempData.isDeadBox = (bool)temp["isDeadBox"];
				tempData.isClearBox = (bool)temp["isClearBox"];
				tempData.isBringingBox = (bool)temp["isBringingBox"];
				tempData.extraType = (string)temp["extraType"];
				tempData.description = (string)temp["description"];
				
				// Only records that parsed completely reach the list, so list positions can differ
				// from record positions in the file.
				list.Add(tempData);
			} catch(System.Exception e){
				Configure.Condition("Dev", ()=>{Debug.Log("<color=red><b>Itemsが間違ってます</b></color>");});
				Debug.LogException(e);
			}
		}
	}
}
