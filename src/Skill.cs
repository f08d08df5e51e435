/*
 * Master-data record for a skill, stored in a static int-keyed dictionary, with Obscured backing
 * fields behind plain properties. Besides the text fields, it derives two level-dependent numbers:
 * the turns the skill needs at a given level and the experience needed to reach the next level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// スキルデータクラス
/// </summary>
public class Skill
{
	/// <summary>
	/// スキルデータ辞書
	/// </summary>
	public static Dictionary<int, Skill> Dict = new Dictionary<int, Skill>();
	
	////////// オブジェクト変数 //////////
	/// <summary>スキルNo</summary>
	private ObscuredInt _Id;
	/// <summary>スキルNo</summary>
	public int Id{get {return _Id;} set {_Id = value;}}
	
	/// <summary>スキル名</summary>
	private ObscuredString _Name;
	/// <summary>スキル名</summary>
	public string Name{get {return _Name;} set {_Name = value;}}
	
	/// <summary>最大レベル</summary>
	private ObscuredInt _LevelMax;
	/// <summary>最大レベル</summary>
	public int LevelMax{get {return _LevelMax;} set {_LevelMax = value;}}
	
	/// <summary>種別</summary>
	private ObscuredString _Kind;
	/// <summary>種別</summary>
	public string Kind{get {return _Kind;} set {_Kind = value;}}
	
	/// <summary>リーダースキル効果</summary>
	private ObscuredString _Param;
	/// <summary>リーダースキル効果</summary>
	public string Param{get {return _Param;} set {_Param = value;}}
	
	/// <summary>リーダースキルバースト効果</summary>
	private ObscuredString _BurstParam;
	/// <summary>リーダースキルバースト効果</summary>
	public string BurstParam{get {return _BurstParam;} set {_BurstParam = value;}}
	
	/// <summary>説明</summary>
	private ObscuredString _Desc;
	/// <summary>説明</summary>
	public string Desc{get {return _Desc;} set {_Desc = value;}}
	
	/// <summary>説明2</summary>
	private ObscuredString _Desc2;
	/// <summary>説明2</summary>
	public string Desc2{get {return _Desc2;} set {_Desc2 = value;}}
	
	/// <summary>バースト中リーダースキル説明</summary>
	private ObscuredString _BurstDesc;
	/// <summary>バースト中リーダースキル説明</summary>
	public string BurstDesc{get {return _BurstDesc;} set {_BurstDesc = value;}}
	
	/// <summary>バースト中リーダースキル説明2</summary>
	private ObscuredString _BurstDesc2;
	/// <summary>バースト中リーダースキル説明2</summary>
	public string BurstDesc2{get {return _BurstDesc2;} set {_BurstDesc2 = value;}}
	
	/// <summary>基準となるターン数</summary>
	private ObscuredInt _BaseTurn;
	/// <summary>基準となるターン数</summary>
	public int BaseTurn{get {return _BaseTurn;} set {_BaseTurn = value;}}
	
	/// <summary>ボス戦における溜まりやすさ</summary>
	private ObscuredInt _SkillLevelRate;
	/// <summary>ボス戦における溜まりやすさ</summary>
	public int SkillLevelRate{get {return _SkillLevelRate;} set {_SkillLevelRate = value;}}
	
	/// <summary>闘技場における溜まりやすさ</summary>
	private ObscuredInt _SkillLevelRate2;
	/// <summary>闘技場における溜まりやすさ</summary>
	public int SkillLevelRate2{get {return _SkillLevelRate2;} set {_SkillLevelRate2 = value;}}
	
	/// <summary>
	/// 文字列に変換
	/// </summary>
	/// <returns>変換した文字列</returns>
	public override string ToString()
	{
		// Flattens every property into a space-separated "Name:value" string.
		StringBuilder builder = new StringBuilder();
	    builder.Append("Id:" ).Append( Id )
	    .Append( " Name:" ).Append( Name )
	    .Append( " LevelMax:" ).Append( LevelMax )
	    .Append( " Kind:" ).Append( Kind )
	    .Append( " Param:" ).Append( Param )
	    .Append( " BurstParam:" ).Append( BurstParam )
	    .Append( " Desc:" ).Append( Desc )
	    .Append( " Desc2:" ).Append( Desc2 )
	    .Append( " BurstDesc:" ).Append( BurstDesc )
	    .Append( " BurstDesc2:" ).Append( BurstDesc2 )
	    .Append( " BaseTurn:" ).Append( BaseTurn )
	    .Append( " SkillLevelRate:" ).Append( SkillLevelRate )
	    .Append( " SkillLevelRate2:" ).Append( SkillLevelRate2 )
	    ;
		return builder.ToString();
	}
	
	/// <summary>
	/// 次のレベルにするのに必要な経験値を取得
	/// </summary>
	/// <returns>次のレベルになるまでに必要な経験値量</returns>
	public int GetExpMax(int level)
	{
		// The required turn count drops by one for each level above 1, the same value GetTurn
		// returns.
		int turn = BaseTurn - (level - 1);
		
		// Integer division with the divisor floored at 1. Example: BaseTurn 10 at level 3 gives
		// turn 8; with SkillLevelRate 5 and SkillLevelRate2 2, the result is 50 / 6 = 8. Once turn
		// minus SkillLevelRate2 reaches 0 or less, the result stays at SkillLevelRate * 10.
		return SkillLevelRate * 10 / Math.Max(1, turn - SkillLevelRate2);
	}
	
	/// <summary>
	/// 必要ターン数を取得
	/// </summary>
	/// <returns>戦闘必要ターン</returns>
	public int GetTurn(int level)
	{
		// Level 1 returns BaseTurn and each further level subtracts one; the result is not
		// clamped, so level BaseTurn + 1 gives 0 and any higher level gives a negative count.
		return BaseTurn - (level - 1);
	}
}
