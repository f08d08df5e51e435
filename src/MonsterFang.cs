/*
 * Holds one owned fang card: its stored fields sit in ObscuredTypes wrappers behind plain int,
 * long and bool properties, and its derived stats come from static lookup tables keyed by CardId.
 * Recalc rebuilds every derived value and runs on creation through FromCardId and
 * GetDummyMonsterFang and again after deserialization. Recalc looks up the template, computes
 * MaxLevel, clamps Level, takes base stats and exp bounds from ParamsOfLevel, resolves skills and
 * souls, and finally adds the Plus bonuses. GetMergeSkillExp scores skill exp for a pair of fangs,
 * and ValidateLimitBreak checks a list of fangs against the next limit-break step.
 */
using System.Linq;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterFang
{
	/// <summary>
	/// Stats and exp bounds for one level as built by ParamsOfLevel; ExpTotal is the exp total for
	/// that level and NextExpTotal the one for the level after it.
	/// </summary>
	public class LevelParam
	{
		public int Level;
		public int Hp;
		public int Attack;
		public int Defense;
		public int ExpTotal;
		public int NextExpTotal;
	}

	/// <summary>
	/// Result of ValidateLimitBreak; NecessaryFangs are dummy fangs built from card ids for
	/// display, while Fangs are the matching fangs chosen from the caller's list.
	/// </summary>
	public class LimitBreakInfo {
		public LimitBreakState State;

		public List<MonsterFang> NecessaryFangs;

		public LimitBreakType LimitBreakType;

		private ObscuredInt _LimitBreakCount;

		public List<MonsterFang> Fangs;

		private ObscuredInt _CustomFangNum;

		public int LimitBreakCount {
			get { return _LimitBreakCount; }
			set { _LimitBreakCount = value; }
		}

		public int CustomFangNum {
			get { return _CustomFangNum; }
			set { _CustomFangNum = value; }
		}
	}

	/// <summary>
	/// Values combine bitwise, so several problems can be reported at once; the two alias names
	/// share bits with NOT_ENOGH_ITEM and NO_PARTNER, so testing an alias tests the same bit.
	/// </summary>
	[Flags]
	public enum LimitBreakState {
		OK                   = 0,
		NOT_ENOUGH_LEVEL     = 1 << 0,
		NO_PARTNER           = 1 << 1,
		NOT_ENOGH_ITEM       = 1 << 2,
		OVER_LIMIT_BREAK     = 1 << 3,
		// 合成画面での呼び名
		NecessaryFangsNotEnough = NOT_ENOGH_ITEM,
		SameNecessaryCardId  = NO_PARTNER,
	}

	/// <summary>
	/// Each stored field is wrapped in an ObscuredTypes value and read or written as a plain value
	/// through its property, which converts implicitly.
	/// </summary>
	private ObscuredLong _Id;

	public long Id {
		get { return _Id; }
		set { _Id = value; }
	}

	private ObscuredInt _Level;

	public int Level {
		get { return _Level; }
		set { _Level = value; }
	}

	private ObscuredInt _CardId;

	public int CardId {
		get { return _CardId; }
		set { _CardId = value; }
	}

	private ObscuredInt _Exp;

	public int Exp {
		get { return _Exp; }
		set { _Exp = value; }
	}

	private ObscuredInt _SkillLevel;

	public int SkillLevel {
		get { return _SkillLevel; }
		set { _SkillLevel = value; }
	}

	private ObscuredInt _SkillExp;

	public int SkillExp {
		get { return _SkillExp; }
		set { _SkillExp = value; }
	}

	/// <summary>
	/// May be null, which Recalc turns into an empty CustomSouls; each id is indexed directly in
	/// PassiveSkill.Dict, so an unknown id makes Recalc throw.
	/// </summary>
	public int[] CustomSoulIds;

	/// <summary>
	/// Overwritten by Recalc: the template's soul id comes first, then the PvpSoulNo of each custom
	/// soul whose PvpSoulNo is non-zero.
	/// </summary>
	public int[] PvpSoulIds = new int[]{};

	private ObscuredBool _Protected;

	public bool Protected {
		get { return _Protected; }
		set { _Protected = value; }
	}

	private ObscuredBool _Unopen;

	public bool Unopen {
		get { return _Unopen; }
		set { _Unopen = value; }
	}

	private ObscuredBool _Discovery;
	
	public bool Discovery {
		get { return _Discovery; }
		set { _Discovery = value; }
	}

	private ObscuredInt _PlusHp;

	public int PlusHp {
		get { return _PlusHp; }
		set { _PlusHp = value; }
	}

	private ObscuredInt _PlusAttack;

	public int PlusAttack {
		get { return _PlusAttack; }
		set { _PlusAttack = value; }
	}

	private ObscuredInt _PlusDefense;

	public int PlusDefense {
		get { return _PlusDefense; }
		set { _PlusDefense = value; }
	}

	private ObscuredInt _LimitBreakCount;

	public int LimitBreakCount {
		get { return _LimitBreakCount; }
		set { _LimitBreakCount = value; }
	}

	private ObscuredInt _MvpCount;

	public int MvpCount {
		get { return _MvpCount; }
		set { _MvpCount = value; }
	}

	/// <summary>
	/// This and the other privately set stats below are written only inside Recalc.
	/// </summary>
	private ObscuredInt _MaxLevel;

	public int MaxLevel {
		get { return _MaxLevel; }
		private set { _MaxLevel = value; }
	}

	private ObscuredInt _ExpCurLevel;

	public int ExpCurLevel {
		get { return _ExpCurLevel; }
		private set { _ExpCurLevel = value; }
	}

	private ObscuredInt _ExpNextLevel;

	public int ExpNextLevel {
		get { return _ExpNextLevel; }
		private set { _ExpNextLevel = value; }
	}

	private ObscuredInt _BaseHp;

	public int BaseHp {
		get { return _BaseHp; }
		private set { _BaseHp = value; }
	}

	private ObscuredInt _BaseAttack;

	public int BaseAttack {
		get { return _BaseAttack; }
		private set { _BaseAttack = value; }
	}

	private ObscuredInt _BaseDefense;

	public int BaseDefense {
		get { return _BaseDefense; }
		private set { _BaseDefense = value; }
	}

	/// <summary>
	/// Assigned by Recalc; every property that forwards to Template throws NullReferenceException
	/// until Recalc has run.
	/// </summary>
	public FangTemplate Template;

	public int PlusExp { get { return Template.PlusExp; } }

	private ObscuredInt _Hp;

	public int Hp {
		get { return _Hp; }
		private set { _Hp = value; }
	}

	private ObscuredInt _Attack;

	public int Attack {
		get { return _Attack; }
		set { _Attack = value; }
	}

	private ObscuredInt _Defense;

	public int Defense {
		get { return _Defense; }
		private set { _Defense = value; }
	}

	public Skill Skill { get; set; }

	public PassiveSkill[] CustomSouls;

	public PassiveSkill PSkill { get; set; }

	public PvpSkill PvpSkill { get; private set; }

	public PvpSoul[] PvpSouls { get; private set; }

	/// <summary>
	/// True when the fang is at its level cap and unused limit-break types remain; for example, a
	/// template with 3 types and LimitBreakCount 3 gives false.
	/// </summary>
	public bool LimitBreakReady { get { return Level >= MaxLevel && LimitBreakCount < Template.LimitBreakType.Count (); } }

	public string Name { get { return Template.Name; } }
	
	public int Rarity { get { return Template.Rarity; } }
	
	public string RarityString { get { return Template.RarityString; } }
	
	public int EnemyNo { get { return Template.EnemyNo; } }
	
	public int Cost { get { return Template.Cost; } }
	
	public int Gold { get { return Template.Gold; } }
	
	public int BurstCost { get { return Template.BurstCost; } }
	
	public int BurstHpRate { get { return Template.BurstHpRate; } }
	
	public string Property { get { return Template.Property; } }
	
	public string[] Attribute { get { return Template.Attribute; } }
	
	public int PlusSkillExp { get { return Template.PlusSkillExp; } }
	
	public int PlusSkillRarity { get { return Template.PlusSkillRarity; } }
	
	public string[] LimitBreakType { get { return Template.LimitBreakType; } }
	
	public int LimitBreakItem { get { return Template.LimitBreakItem; } }
	
	public string Serif { get { return Template.Serif; } }
	
	public string SpecialText { get { return Template.SpecialText; } }

	public bool NoPlusSkillPropertyBonus { get { return Template.NoPlusSkillPropertyBonus; } }

	public int BraveGuage { get { return Template.BraveGuage; } }

	public string SpecialLabel { get { return Template.SpecialLabel; } }

	public PvpAttribute[] PvpAttributes { get { return Template.PvpAttributes; } }

	public string[] AutoType { get { return Template.AutoType; } }

	/// <summary>
	/// Integer division truncates: Hp 1234 with BurstHpRate 150 gives 1851.
	/// </summary>
	public int BurstedHp { get { return Hp * BurstHpRate / 100; } }
	
	/// <summary>
	/// Fraction of the way through the current level: Exp 150, ExpCurLevel 100 and ExpNextLevel 300
	/// give 0.25.
	/// </summary>
	public float ExpRate { get { return (float)(Exp - ExpCurLevel) / (ExpNextLevel - ExpCurLevel); } }
	
	public int PlusTotal { get { return PlusHp + PlusAttack + PlusDefense; } }

	public bool Filtered = false;
	
	/// <summary>
	/// Builds a level-1 fang with no custom souls and computes its stats immediately.
	/// </summary>
	public static MonsterFang FromCardId (int cardId)
	{
		var mfang = new MonsterFang ();
		mfang.CardId = cardId;
		mfang.Level = 1;
		mfang.Recalc ();
		
		return mfang;
	}
	
	public override string ToString ()
	{
		var sb = new StringBuilder ();
		sb.Append ("Id:").Append (Id)
			.Append (" Name:").Append (Name)
			.Append (" Rarity:").Append (Rarity)
			.Append (" EnemyNo:").Append (EnemyNo)
			.Append (" CardId:").Append (CardId)
			.Append (" Level:").Append (Level)
			.Append (" MaxLevel:").Append (MaxLevel)
			.Append (" Cost:").Append (Cost)
			.Append (" Exp:").Append (Exp)
			.Append (" ExpCurLevel:").Append (ExpCurLevel)
			.Append (" ExpNextLevel:").Append (ExpNextLevel)
			.Append (" Hp:").Append (Hp)
			.Append (" Attack:").Append (Attack)
			.Append (" Defense:").Append (Defense)
			.Append (" Serif:").Append (Serif);
		if (Skill != null) {
			sb.Append (" Skill:").Append (Skill.ToString ());
		}
		sb.Append (" SkillExp:").Append (SkillExp);
		if (PSkill != null) {
			sb.Append (" PSkill:").Append (PSkill.ToString ());
		}
		sb.Append (" Gold:").Append (Gold)
			.Append (" Protected:").Append (Protected)
			.Append (" PlusExp:").Append (PlusExp)
			.Append (" BurstCost:").Append (BurstCost)
			.Append (" Unopen:").Append (Unopen)
			.Append (" Property:").Append (Property);
		// Array.ConvertAll throws on a null array, so Attribute and LimitBreakType must be
		// non-null here.
		sb.Append (" Attribute:").Append (string.Join (",", Array.ConvertAll (Attribute, value => value)));
		sb.Append (" Discovery:").Append (Discovery)
			.Append (" BurstHpRate:").Append (BurstHpRate)
			.Append (" PlusHp:").Append (PlusHp)
			.Append (" PlusAttack:").Append (PlusAttack)
			.Append (" PlusDefense:").Append (PlusDefense)
			.Append (" LimitBreakCount:").Append (LimitBreakCount)
			.Append (" LimitBreakReady:").Append (LimitBreakReady);
		sb.Append (" LimitBreakType:").Append (string.Join (",", Array.ConvertAll (LimitBreakType, value => value)));
		sb.Append (" LimitBreakItem:").Append (LimitBreakItem)
			.Append (" PlusSkillExp:").Append (PlusSkillExp)
			.Append (" PlusSkillRarity:").Append (PlusSkillRarity)
			.Append (" NoPlusSkillPropertyBonus:").Append (NoPlusSkillPropertyBonus)
			.Append (" SpecialText:").Append (SpecialText);

		return sb.ToString ();
	}
	
	/// <summary>
	/// Runs after serializer deserialization so that derived stats, skills and souls are rebuilt
	/// from the stored fields.
	/// </summary>
	[OnDeserialized ()]
	void OnDeserialized (StreamingContext context)
	{
		Recalc ();
	}
	
	void Recalc ()
	{
		// An unknown CardId is logged and replaced with a fixed fallback id, which the next line
		// then indexes.
		if (!FangTemplate.Dict.ContainsKey (CardId)) {
			Debug.LogError ("Cannot find fang CardId = " + CardId);
			CardId = 11001;
		}
		
		var template = Template = FangTemplate.Dict [CardId];
		// clacurate maxlevel
		MaxLevel = template.MaxLevel + LimitBreakCount * 5;
		if (Level > MaxLevel) {
			Debug.LogWarning("レベルの最大値を超えています。ID="+Id+" Name="+Name+" Lv="+Level+" MaxLv="+MaxLevel);
			Level = MaxLevel;
		}
		// Must run after Template and Level are set: ParamsOfLevel reads Template and is given Level.
		var param = ParamsOfLevel (Level);
		BaseHp = param.Hp;
		BaseAttack = param.Attack;
		BaseDefense = param.Defense;
		ExpCurLevel = param.ExpTotal;
		ExpNextLevel = param.NextExpTotal;
		Skill s;
		// TryGetValue leaves null for a missing id, so Skill and PSkill can be null; ToString and
		// GetMergeSkillExp check for that.
		Skill.Dict.TryGetValue (template.SkillId, out s);
		PassiveSkill p;
		PassiveSkill.Dict.TryGetValue (template.PskillId, out p);
		Skill = s;
		PSkill = p;
		if (CustomSoulIds != null) {
			CustomSouls = CustomSoulIds.Select (id => PassiveSkill.Dict[id]).ToArray ();
		} else {
			CustomSouls = new PassiveSkill[] {};
		}

		PvpSkill ps;
		PvpSkill.Dict.TryGetValue (template.PvpSkillId, out ps);
		PvpSkill = ps;

		// bind player soul
		var matchableSouls = CustomSouls.ToList ().FindAll (dt => dt.PvpSoulNo != 0).ConvertAll (dt => dt.PvpSoulNo);
		if (matchableSouls.Count > 0) {
			matchableSouls.Insert (0, template.PvpSoulId);
			PvpSoulIds = matchableSouls.ToArray ();
		} else {
			PvpSoulIds = new int[]{template.PvpSoulId};
		}

		// Ids missing from PvpSoul.Dict produce null entries instead of being dropped.
		PvpSouls = PvpSoulIds.Select (id => { PvpSoul ssoul; PvpSoul.Dict.TryGetValue (id, out ssoul); return ssoul; }).ToArray ();

		Hp =  BaseHp + PlusHp;
		Attack = BaseAttack + PlusAttack;
		Defense = BaseDefense + PlusDefense;
	}

	/// <summary>
	/// Below the template cap, stats are interpolated linearly from base to max and rounded half
	/// up; for example, BaseHp 100, MaxHp 1000, MaxLevel 10 and lv 4 give 66.67 + 333.33 + 0.5,
	/// floored to 400.
	/// </summary>
	public LevelParam ParamsOfLevel (int lv) {
		var template = Template;
		var param = new LevelParam ();
		if (lv < template.MaxLevel) {
			var b = 1f * (lv - 1) / (template.MaxLevel - 1);
			if (float.IsNaN(b)) {
				b = 1f;
			}
			var a = 1f - b;
			param.Hp = Mathf.FloorToInt (template.BaseHp * a + template.MaxHp * b + 0.5f);
			param.Attack = Mathf.FloorToInt (template.BaseAttack * a + template.MaxAttack * b + 0.5f);
			param.Defense = Mathf.FloorToInt (template.BaseDefense * a + template.MaxDefense * b + 0.5f);
		} else {
			param.Hp = template.MaxHp;
			param.Attack = template.MaxAttack;
			param.Defense = template.MaxDefense;
			
			// Levels past the template cap add limit-break table gains per block of five levels:
			// with MaxLevel 50 and lv 57, type 0 adds its table(5) and type 1 adds its table(2);
			// LimitBreakType needs an entry for every block started.
			var rmnLevel = lv - template.MaxLevel;
			int i = 0;
			while (rmnLevel > 0) {
				var limitBreak = global::LimitBreakType.Dict [template.LimitBreakType [i]];
				if (rmnLevel >= 5) {
					param.Hp += limitBreak.HpTable (5);
					param.Attack += limitBreak.AttackTable (5);
					param.Defense += limitBreak.DefenseTable (5);
					++i;
					rmnLevel -= 5;
				} else {
					param.Hp += limitBreak.HpTable (rmnLevel);
					param.Attack += limitBreak.AttackTable (rmnLevel);
					param.Defense += limitBreak.DefenseTable (rmnLevel);
					rmnLevel = 0;
				}
			}
		}
		
		param.ExpTotal = ExpOfLevel (lv);
		param.NextExpTotal = ExpOfLevel (lv + 1);
		
		return param;
	}
	
	/// <summary>
	/// Indexes MonsterLevel.List by level; a level at or past the end of the list returns the fixed
	/// value 99999999, so the last level's NextExpTotal takes that value.
	/// </summary>
	public int ExpOfLevel (int lv)
	{
		if (MonsterLevel.List.Count () <= lv) {
			return 99999999;
		}
		return MonsterLevel.List[lv].ExpTotal;
	}
	/// <summary>
	/// Returns 10 when both fangs have the same skill id; otherwise, when target has PlusSkillExp
	/// and its PlusSkillRarity is 0 (no limit) or at least fang's Rarity, it returns PlusSkillExp,
	/// doubled when Property matches and fang does not opt out; for example, 5 becomes 10. Any
	/// other case returns 0.
	/// </summary>
	public static int GetMergeSkillExp (MonsterFang fang, MonsterFang target)
	{
		var exp = 0;
		var isPlayerMerge = fang.Skill != null && target.Skill != null && fang.Skill.Id == target.Skill.Id;
		if (isPlayerMerge) {
			// same kind players exp
			exp = 10;
		} else if (target.PlusSkillExp > 0) {
			// skill merge target check
			if (target.PlusSkillRarity == 0 || target.PlusSkillRarity >= fang.Rarity) {
				if (target.Property == fang.Property && !fang.NoPlusSkillPropertyBonus) {
					exp = target.PlusSkillExp * 2;			// same property
				} else {
					exp = target.PlusSkillExp;
				}
			}
		}
		return exp;
	}
	
	/// <summary>
	/// Like FromCardId, but it also sets both soul id arrays to empty before Recalc.
	/// </summary>
	public static MonsterFang GetDummyMonsterFang(int cardId) {
		var fang = new MonsterFang ();
		fang.Level = 1;
		fang.CardId = cardId;
		fang.CustomSoulIds = new int[0];
		fang.PvpSoulIds = new int[0];
		fang.Recalc ();
		return fang;
	}

	/// <summary>
	/// Checks are not short-circuited; every failing condition adds its flag. A partner is another
	/// fang with the same CardId and a different Id.
	/// </summary>
	public static LimitBreakInfo ValidateLimitBreak(MonsterFang baseFang, List<MonsterFang> fangs) {
		var lbInfo = new LimitBreakInfo();
		if(! baseFang.LimitBreakReady) {
			lbInfo.State |= LimitBreakState.NOT_ENOUGH_LEVEL;
		}
		if(! fangs.Any(f => f.CardId == baseFang.CardId && f.Id != baseFang.Id)) {
			lbInfo.State |= LimitBreakState.NO_PARTNER;
		}
		if(baseFang.LimitBreakCount < baseFang.LimitBreakType.Count()) {
			var type = baseFang.LimitBreakType[baseFang.LimitBreakCount];
			var limitBreak = global::LimitBreakType.Dict[type];

			lbInfo.LimitBreakCount = baseFang.LimitBreakCount + 1;
			lbInfo.LimitBreakType = limitBreak;
			// The item row for the next step is picked by the current count; entries equal to 1
			// need a fang of one fixed card id, and entries equal to 2 need a custom fang.
			var limitBreakItems = limitBreak.Items[baseFang.LimitBreakCount];

			// This query is lazy, so it is enumerated separately for NecessaryFangs and for the
			// loop below.
			var necessaryCardIds = limitBreakItems.Where(n => n == 1).Select(i => 13071);		// hardcord
			lbInfo.NecessaryFangs = necessaryCardIds.Select(c => GetDummyMonsterFang(c)).ToList();
			
			lbInfo.Fangs = new List<MonsterFang>();
			foreach(var necessaryCardId in necessaryCardIds) {
				// A fang already chosen is skipped by reference comparison, so two required
				// entries need two distinct fang objects.
				Func<MonsterFang, bool> match = (f => {
					return f.CardId == necessaryCardId && ! lbInfo.Fangs.Exists(f2 => f2 == f);
				});
				var necessaryFang = fangs.Where(match).FirstOrDefault();
				if(necessaryFang == null) {
					lbInfo.State |= LimitBreakState.NOT_ENOGH_ITEM;
					// Stops at the first shortfall, leaving Fangs holding only the fangs found so
					// far.
					break;
				} else {
					lbInfo.Fangs.Add(necessaryFang);
				}
			}
			
			lbInfo.CustomFangNum = limitBreakItems.Where(n => n == 2).Count();
			// Only counts are compared here; the custom fangs are neither chosen nor added to
			// Fangs.
			var customFangNum = fangs.Where(f => f.LimitBreakItem == 2).Count();
			if(customFangNum < lbInfo.CustomFangNum) {
				lbInfo.State |= LimitBreakState.NOT_ENOGH_ITEM;
			}
		} else {
			// No further step exists, so NecessaryFangs, Fangs and LimitBreakType stay at their
			// defaults.
			lbInfo.State |= LimitBreakState.OVER_LIMIT_BREAK;
		}
		return lbInfo;
	}
}
