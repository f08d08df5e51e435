/*
 * Master-data record for a passive skill, with a static int-keyed dictionary to hold loaded
 * records. Each value sits in an anti-cheat Obscured field and is exposed through a plain int or
 * string property. The effect strings Param and BurstParam are parsed into JSON objects once, on
 * the first ParamWithBurst call, and the parsed objects are reused afterwards.
 */
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json.Linq;
using System;

/// <summary>
/// パッシブスキルマスターデータクラス
/// </summary>
public class PassiveSkill
{
	/// <summary>
	/// パッシブスキルデータ辞書
	/// </summary>
	public static Dictionary<int, PassiveSkill> Dict = new Dictionary<int, PassiveSkill>();
	
	////////// オブジェクト変数 //////////
	/// <summary>パッシブスキルNo</summary>
	private ObscuredInt _Id;
	/// <summary>パッシブスキルNo</summary>
	public int Id{get {return _Id;} set {_Id = value;}}
	
	/// <summary>パッシブスキル名</summary>
	private ObscuredString _Name;
	/// <summary>パッシブスキル名</summary>
	public string Name{get {return _Name;} set {_Name = value;}}
	
	/// <summary>種別</summary>
	private ObscuredString _Type;
	/// <summary>種別</summary>
	public string Type{get {return _Type;} set {_Type = value;}}
	
	/// <summary>パッシブスキル効果</summary>
	private ObscuredString _Param;
	/// <summary>パッシブスキル効果</summary>
	public string Param{get {return _Param;} set {_Param = value;}}
	
	/// <summary>パッシブスキルバースト効果</summary>
	private ObscuredString _BurstParam;
	/// <summary>パッシブスキルバースト効果</summary>
	public string BurstParam{get {return _BurstParam;} set {_BurstParam = value;}}

	/// <summary>対象</summary>
	private ObscuredString _Target;
	/// <summary>対象</summary>
	public string Target{get {return _Target;} set {_Target = value;}}
	
	/// <summary>説明</summary>
	private ObscuredString _Desc;
	/// <summary>説明</summary>
	public string Desc{get {return _Desc;} set {_Desc = value;}}
	
	/// <summary>説明2</summary>
	private ObscuredString _Desc2;
	/// <summary>説明2</summary>
	public string Desc2{get {return _Desc2;} set {_Desc2 = value;}}
	
	/// <summary>バースト中パッシブスキル説明</summary>
	private ObscuredString _BurstDesc;
	/// <summary>バースト中パッシブスキル説明</summary>
	public string BurstDesc{get {return _BurstDesc;} set {_BurstDesc = value;}}
	
	/// <summary>バースト中パッシブスキル説明2</summary>
	private ObscuredString _BurstDesc2;
	/// <summary>バースト中パッシブスキル説明2</summary>
	public string BurstDesc2{get {return _BurstDesc2;} set {_BurstDesc2 = value;}}
	
	/// <summary>基礎攻撃力</summary>
	private ObscuredInt _Pow;
	/// <summary>基礎攻撃力</summary>
	public int Pow{get {return _Pow;} set {_Pow = value;}}
	
	/// <summary>バースト中基礎攻撃力</summary>
	private ObscuredInt _BurstPow;
	/// <summary>バースト中基礎攻撃力</summary>
	public int BurstPow{get {return _BurstPow;} set {_BurstPow = value;}}

	/// <summary>PVP用バフ魂No</summary>
	private ObscuredInt _PvpSoulNo;

	/// <summary>PVP用バフ魂No</summary>
	public int PvpSoulNo { get {return _PvpSoulNo;} set {_PvpSoulNo = value;} }

	/// <summary>キャッシュ済みかどうか</summary>
	private bool cached;

	/// <summary>キャッシュしたJson（0:通常 1:バースト）</summary>
	private JObject[] cachedParams;

    /// <summary>
    /// 文字列に変換
    /// </summary>
    /// <returns>変換した文字列</returns>
	public override string ToString()
	{
		// Lists every property as space-separated "Name:value" pairs.
		StringBuilder builder = new StringBuilder();
		builder.Append("Id:" ).Append( Id )
			.Append( " Name:" ).Append( Name )
			.Append( " Type:" ).Append( Type )
			.Append( " Param:" ).Append( Param )
			.Append( " BurstParam:" ).Append( BurstParam )
			.Append( " Target:" ).Append( Target )
			.Append( " Desc:" ).Append( Desc )
			.Append( " Desc2:" ).Append( Desc2 )
			.Append( " BurstDesc:" ).Append( BurstDesc )
			.Append( " BurstDesc2:" ).Append( BurstDesc2 )
			.Append( " Pow:" ).Append( Pow )
			.Append( " BurstPow:" ).Append( BurstPow )  
			.Append( " PvpSoulNo:" ).Append( PvpSoulNo )
		;
		return builder.ToString();
	}

	//キャッシュ用dataを更新
	public void updateCache()
	{
		// The cached flag is never cleared, so changes to Param or BurstParam after the first
		// parse are not reflected.
		if(cached){ return; } //該当skillにdetail cacheがあったらreturn
		cached = true;
		cachedParams = new JObject[2];
		// A null or empty effect string is replaced by "{}", which writes back into the property
		// and parses to an empty object rather than leaving the slot null.
		if(Param == null || Param == string.Empty) Param = "{}";
		if(BurstParam == null || BurstParam == string.Empty) BurstParam = "{}";
		// Only text that starts with "{" after trimming is parsed; anything else, such as "[1]",
		// leaves that slot null, so callers of ParamWithBurst must handle null.
		if(Param.Trim().StartsWith("{"))
		{
			cachedParams[0] = JObject.Parse(Param);
		}
		if(BurstParam.Trim().StartsWith("{"))
		{
			cachedParams[1] = JObject.Parse(BurstParam);
		}
	}

     /// <summary>
     /// バースト時、非バースト時でJsonを使い分け
     /// </summary>
     /// <param name="bursted">バースト時かどうか</param>
     public JObject ParamWithBurst(bool bursted)
     {
         updateCache();
         // Index 1 holds the burst effect and index 0 the normal one.
         return cachedParams[bursted ? 1 : 0];
     }
}
