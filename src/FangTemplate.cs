/*
 * Holds one template record whose values sit in obscured fields behind plain int, string and bool
 * properties, shared through a static int-keyed Dict. After deserialization, the five PvpAttribute
 * string slots are resolved into objects through PvpAttribute.Dict. That dictionary therefore has
 * to be filled before these records are read, unless the MasterDataManager bind flag makes the
 * step return early. RarityString maps the numeric Rarity onto a fixed label table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

public class FangTemplate
{
	/// <summary>
	/// Starts empty, and nothing in this class adds to it.
	/// </summary>
	public static Dictionary<int, FangTemplate> Dict = new Dictionary<int, FangTemplate>();

	/// <summary>
	/// Each Obscured* field from the Anti-Cheat Toolkit keeps its value encoded in memory; the
	/// property converts implicitly to and from the plain type on every get and set.
	/// </summary>
	ObscuredInt _Id;
	public int Id {
		get {return _Id; }
		set { _Id = value; }
	}

	ObscuredString _Name;
	public string Name {
		get {return _Name; }
		set { _Name = value; }
	}

	ObscuredInt _Rarity;
	public int Rarity {
		get {return _Rarity; }
		set { _Rarity = value; }
	}

	ObscuredInt _EnemyNo;
	public int EnemyNo {
		get {return _EnemyNo; }
		set { _EnemyNo = value; }
	}

	ObscuredInt _Cost;
	public int Cost {
		get {return _Cost; }
		set { _Cost = value; }
	}

	ObscuredInt _BaseHp;
	public int BaseHp {
		get {return _BaseHp; }
		set { _BaseHp = value; }
	}

	ObscuredInt _BaseAttack;
	public int BaseAttack {
		get {return _BaseAttack; }
		set { _BaseAttack = value; }
	}

	ObscuredInt _BaseDefense;
	public int BaseDefense {
		get {return _BaseDefense; }
		set { _BaseDefense = value; }
	}

	ObscuredInt _MaxLevel;
	public int MaxLevel {
		get {return _MaxLevel; }
		set { _MaxLevel = value; }
	}

	ObscuredInt _MaxHp;
	public int MaxHp {
		get {return _MaxHp; }
		set { _MaxHp = value; }
	}

	ObscuredInt _MaxAttack;
	public int MaxAttack {
		get {return _MaxAttack; }
		set { _MaxAttack = value; }
	}

	ObscuredInt _MaxDefense;
	public int MaxDefense {
		get {return _MaxDefense; }
		set { _MaxDefense = value; }
	}

	ObscuredString _Serif;
	public string Serif {
		get {return _Serif; }
		set { _Serif = value; }
	}

	ObscuredString _SpecialText;
	public string SpecialText {
		get {return _SpecialText; }
		set { _SpecialText = value; }
	}

	/// <summary>
	/// Unlike the other strings, this one starts as empty rather than null when an instance is
	/// constructed.
	/// </summary>
	ObscuredString _SpecialLabel = string.Empty;
	public string SpecialLabel {
		get {return _SpecialLabel; }
		set { _SpecialLabel = value; }
	}

	ObscuredInt _SkillId;
	public int SkillId {
		get {return _SkillId; }
		set { _SkillId = value; }
	}

	ObscuredInt _PskillId;
	public int PskillId {
		get {return _PskillId; }
		set { _PskillId = value; }
	}

	ObscuredInt _PvpSkillId;
	public int PvpSkillId {
		get {return _PvpSkillId; }
		set { _PvpSkillId = value; }
	}

	ObscuredInt _PvpSoulId;
	public int PvpSoulId {
		get {return _PvpSoulId; }
		set { _PvpSoulId = value; }
	}

	ObscuredInt _Gold;
	public int Gold {
		get {return _Gold; }
		set { _Gold = value; }
	}

	ObscuredInt _PlusExp;
	public int PlusExp {
		get {return _PlusExp; }
		set { _PlusExp = value; }
	}

	ObscuredInt _BurstCost;
	public int BurstCost {
		get {return _BurstCost; }
		set { _BurstCost = value; }
	}

	ObscuredInt _BurstHpRate;
	public int BurstHpRate {
		get {return _BurstHpRate; }
		set { _BurstHpRate = value; }
	}

	ObscuredString _Property;
	public string Property {
		get {return _Property; }
		set { _Property = value; }
	}

	/// <summary>
	/// Starts as an empty array on construction, while Attribute and LimitBreakType below have no
	/// initializer and stay null until assigned.
	/// </summary>
	public string[] AutoType = new string[] { };

	public string[] Attribute;

	public string[] LimitBreakType;

	ObscuredInt _LimitBreakItem;
	public int LimitBreakItem {
		get {return _LimitBreakItem; }
		set { _LimitBreakItem = value; }
	}

	ObscuredInt _PlusSkillExp;
	public int PlusSkillExp {
		get {return _PlusSkillExp; }
		set { _PlusSkillExp = value; }
	}

	ObscuredInt _PlusSkillRarity;
	public int PlusSkillRarity {
		get {return _PlusSkillRarity; }
		set { _PlusSkillRarity = value; }
	}

	ObscuredBool _NoPlusSkillPropertyBonus;
	public bool NoPlusSkillPropertyBonus {
		get {return _NoPlusSkillPropertyBonus; }
		set { _NoPlusSkillPropertyBonus = value; }
	}

	ObscuredInt _PvpEnemyid;
	public int PvpEnemyid {
		get {return _PvpEnemyid; }
		set { _PvpEnemyid = value; }
	}

	ObscuredInt _BraveGuage;
	public int BraveGuage {
		get {return _BraveGuage; }
		set { _BraveGuage = value; }
	}

	/// <summary>
	/// Label table indexed by Rarity: Rarity 3 yields R and Rarity 6 yields SR+.
	/// </summary>
	private static readonly ObscuredString[] _RarityStringList = new ObscuredString[] { "", "N", "N+", "R", "R+", "SR", "SR+"};
	public string RarityString
	{
		// Rarity is used directly as the index, so a value below 0 or above 6 throws
		// IndexOutOfRangeException.
		get { return _RarityStringList[Rarity]; }
	}

    /// <summary>
    /// Filled from PvpAttribute0 to PvpAttribute4 by OnDeserialized, and left untouched when that
    /// method returns early.
    /// </summary>
    public PvpAttribute[] PvpAttributes;

	ObscuredString _PvpAttribute0;
	public string PvpAttribute0 {
		get {return _PvpAttribute0; }
		set { _PvpAttribute0 = value; }
	}

	ObscuredString _PvpAttribute1;
	public string PvpAttribute1 {
		get {return _PvpAttribute1; }
		set { _PvpAttribute1 = value; }
	}

	ObscuredString _PvpAttribute2;
	public string PvpAttribute2 {
		get {return _PvpAttribute2; }
		set { _PvpAttribute2 = value; }
	}

	ObscuredString _PvpAttribute3;
	public string PvpAttribute3 {
		get {return _PvpAttribute3; }
		set { _PvpAttribute3 = value; }
	}

	ObscuredString _PvpAttribute4;
	public string PvpAttribute4 {
		get {return _PvpAttribute4; }
		set { _PvpAttribute4 = value; }
	}
    /// <summary>
    /// Runs after deserialization and returns at once when MasterDataManager.Instance exists with
    /// masterBindflag set. Otherwise it drops null or empty slots and looks up the rest in
    /// PvpAttribute.Dict in slot order. Slots a, empty, b give the two-element array [a, b]. An id
    /// absent from the dictionary throws KeyNotFoundException.
    /// </summary>
    [OnDeserialized]
    void OnDeserialized(StreamingContext context)
    {
        if (MasterDataManager.Instance != null && MasterDataManager.Instance.masterBindflag)
            return;
		PvpAttributes = new string[]{ PvpAttribute0, PvpAttribute1, PvpAttribute2, PvpAttribute3, PvpAttribute4 }
					   .Where(s => !string.IsNullOrEmpty(s)).Select(s => PvpAttribute.Dict[s]).ToArray();
    }
}
