/*
 * Data types for quests, user stats and login bonuses, each marked with CustomLuaClass so SLua can
 * expose it to Lua. The template classes keep lookup tables in static dictionaries, and these must
 * be filled before any dependent property is read. A Quest holds only its ids and status and reads
 * every display field through its template. UserStat works the same way through UserStatTemplate.
 * QuestTemplate.Url falls back to the URL of the stat named by CondStat when no override is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SLua;

/// <summary>
/// The numeric values follow declaration order, from Hidden = 0 to Given = 4.
/// </summary>
public enum QuestStatus {
    Hidden,
    Found,
    Opened,
    Achieved,
    Given,
};

[CustomLuaClass]
public class QuestTemplate {
    public int Id;
    public string Kind;
    public string Title;
    public string Desc;
    public string CondStat;
    public int CondNum;
    public int RequireId;
    public int Effect;
    public string OverrideUrl;
    public bool JumpAnytime;
    public UserData.PresentCommand Reward;
    /// <summary>
    /// Quest.Template reads this dictionary by QuestId and uses the entry at key 0 as its fallback,
    /// so key 0 is expected to be present.
    /// </summary>
    public static Dictionary<int, QuestTemplate> Dict;
    public string Url {
        get {
            // A null or empty override falls back to the stat template whose name equals CondStat;
            // if CondStat is not a key in DictByName, the indexer throws KeyNotFoundException.
            if( OverrideUrl == null || OverrideUrl == "" ) {
                return UserStatTemplate.DictByName[CondStat].Url;
            }
            return OverrideUrl;
        }
    }
    public string KindName {
        get {
            // Builds the string key from Kind in upper case, so Kind "daily" looks up
            // "System:QUEST_KIND_DAILY"; a null Kind throws.
            return StringManager.GetString("System:QUEST_KIND_"+Kind.ToUpperInvariant());
        }
    }
}

[CustomLuaClass]
public class Quest
{
    public int Id;
    public int QuestId;
    public QuestStatus Status;

    public QuestTemplate Template
    {
        get
        {
            // An unknown QuestId resolves to the template at key 0 rather than throwing; it throws
            // only if key 0 is missing too. Every read repeats the dictionary lookup.
            return QuestTemplate.Dict.ContainsKey( this.QuestId ) ? QuestTemplate.Dict[this.QuestId] : QuestTemplate.Dict[0];
        }
    }

    public string Kind
    {
        get
        {
            // This property and every one after it forwards to Template, so each access resolves
            // the template again by QuestId.
            return this.Template.Kind;
        }
    }

    public string KindName
    {
        get
        {
            return this.Template.KindName;
        }
    }

    public string Title
    {
        get
        {
            return this.Template.Title;
        }
    }

    public string Desc
    {
        get
        {
            return this.Template.Desc;
        }
    }

    public string CondStat
    {
        get
        {
            return this.Template.CondStat;
        }
    }

    public int CondNum
    {
        get
        {
            return this.Template.CondNum;
        }
    }

    public int Effect
    {
        get
        {
            return this.Template.Effect;
        }
    }

    public string Url
    {
        get
        {
            return this.Template.Url;
        }
    }

    public bool JumpAnytime
    {
        get
        {
            return this.Template.JumpAnytime;
        }
    }

    public UserData.PresentCommand Reward
    {
        get
        {
            return this.Template.Reward;
        }
    }
}

[CustomLuaClass]
public class UserStatTemplate
{
  public int Id;
  public string Name;
  public string Desc;
  public string Url;
  public static Dictionary<int, UserStatTemplate> Dict;
  public static Dictionary<string, UserStatTemplate> DictByName;
}

[CustomLuaClass]
public class UserStat
{
    public int StatId;
    public int Num;
    public int OrigNum;

    public string Name
    {
        get
        {
            return this.Template.Name;
        }
    }

    public string Desc
    {
        get
        {
            return this.Template.Desc;
        }
    }

    public UserStatTemplate Template
    {
        get
        {
            // There is no fallback here: a StatId missing from Dict throws KeyNotFoundException
            // from Name, Desc or Template.
            return UserStatTemplate.Dict[this.StatId];
        }
    }
}

[CustomLuaClass]
public class LoginSheet {
    public string Id;
    public string Name;
    /// <summary>
    /// Initialized on construction, so Bonuses is never null on a newly created sheet.
    /// </summary>
    public List<LoginBonus> Bonuses = new List<LoginBonus>();
    public static Dictionary<string, LoginSheet> Dict;
}

[CustomLuaClass]
public class LoginBonus {
    public int Id;
    public string SheetId;
    public UserData.PresentCommand Action;
}

[CustomLuaClass]
public class LoginBonusResult {
    public class LoginSheetElement {
        public string SheetId;
        public int Num;
        public LoginSheetElement NextSheet;
    }
    public class BonusElement {
        public string Type;
        public string Name;
        public string AtlasName;
        public string SpriteName;
        public UserData.PresentCommand Action;
    }
    public LoginSheetElement[] LoginSheets;
    public BonusElement[] Bonuses;
    public bool HasBonus;
}
