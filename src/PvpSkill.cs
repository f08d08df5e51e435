/*
 * Data record for a PvP skill, filled by Json.NET deserialization and kept in a static int-keyed
 * dictionary. Scalar values sit in Obscured fields behind plain properties, while Param stays an
 * unparsed JToken for callers to read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// スキルデータクラス
/// </summary>
public class PvpSkill
{
	/// <summary>
	/// スキルデータ辞書
	/// </summary>
	public static Dictionary<int, PvpSkill> Dict = new Dictionary<int, PvpSkill>();
	
	////////// オブジェクト変数 //////////
	/// <summary>スキルNo</summary>
	private ObscuredInt _Id;
	/// <summary>スキルNo</summary>
	public int Id{get {return _Id;} set {_Id = value;}}
	
	/// <summary>スキル名</summary>
	private ObscuredString _Name;
	/// <summary>スキル名</summary>
	public string Name{get {return _Name;} set {_Name = value;}}
	
	/// <summary>パラメータ</summary>
	public JToken Param;

	/// <summary>必要チャージ</summary>
	private ObscuredInt _Charge;
	/// <summary>必要チャージ</summary>
	public int Charge{get {return _Charge;} set {_Charge = value;}}

    /// <summary>スキル種別</summary>
    private ObscuredString _SkillType;
    /// <summary>スキル種別</summary>
    public string SkillType { get { return _SkillType; } set { _SkillType = value; } }

    /// <summary>付与</summary>
    private ObscuredString _GiveTarget;
    /// <summary>付与</summary>
    public string GiveTarget { get { return _GiveTarget; } set { _GiveTarget = value; } }

    /// <summary>付与量</summary>
    private ObscuredInt _GiveAmount;
    /// <summary>付与量</summary>
    public int GiveAmount { get { return _GiveAmount; } set { _GiveAmount = value; } }
	
	/// <summary>説明（フィールド）</summary>
	private ObscuredString _Desc;
	/// <summary>説明（フィールド）</summary>
	public string Desc{get {return _Desc;} set {_Desc = value;}}

	/// <summary>説明（詳細）</summary>
	private ObscuredString _Desc2;
	/// <summary>説明（詳細）</summary>
	public string Desc2{get {return _Desc2;} set {_Desc2 = value;}}

    /// <summary>遠距離エフェクト名</summary>
    private ObscuredString _Memo1;

    /// <summary>遠距離エフェクト名</summary>
    public string Memo1 { get { return _Memo1; } set { _Memo1 = value; } }

	/// <summary>基準となるターン数</summary>
	private ObscuredInt _ChargeTurn;
	/// <summary>基準となるターン数</summary>
	public int ChargeTurn{get {return _ChargeTurn;} set {_ChargeTurn = value;}}
	
	/// <summary>
	/// 文字列に変換
	/// </summary>
	/// <returns>変換した文字列</returns>
	public override string ToString()
	{
		// Serializes with Json.NET's default rules for public members, so Param appears as nested
		// JSON and the private Obscured backing fields are left out.
		return JsonConvert.SerializeObject(this).ToString();
	}

	/// <summary>
	/// Json.NET calls this after filling the object, so a record whose charge is missing or 0 ends
	/// up needing 50; any other value, including a negative one, is kept.
	/// </summary>
	[OnDeserialized]
	private void OnDeserialized(StreamingContext context)
	{
		if(Charge == 0) Charge = 50; //0だったら50で補正
	}
}
