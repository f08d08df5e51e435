/*
 * Drives the fang merge panel. First a base fang is chosen through DecideBaseMonsterByUID. Then up
 * to five feed slots are filled, either one slot at a time or by toggling fangs in a multi-select
 * list, and updateGoldExp recomputes the cost, experience, plus values and skill-experience
 * preview after each change. The five-element targetFeedsMonsters array, where -1 marks an empty
 * slot, is the shared state that most methods read or clear together with the matching slot
 * sprites. Three modes read from _monsterManager (limit-break merge, jewel change and plain merge)
 * decide which slots are covered or locked. StartMonsterMerge sends the base and feed ids to the
 * web API and, on success, updates the local fang list and equipped sets, then reloads the panel
 * with the resulting fang.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;

// モンスター合成用マネージャ
public class MonsterMergeManager : MonoBehaviour
{
    public MonsterManager _monsterManager;                   // モンスターマネージャリンク
	public GameObject panelMerge;                        // 合成パネル
	public GameObject dialogNoGold;
	public UIButton mergeStart;                          // 合成スタートボタン
	public UISprite spriteBaseMonster;                   // メインモンスターアイコンスプライト
	/// <summary>
	/// Each sprite's parent object holds the UIButton and MonsterButtonSimple for that slot, and
	/// index i here matches index i in targetFeedsMonsters.
	/// </summary>
	public UISprite[] spriteFeedsMonsters = new UISprite[5];         // 素材選択アイコンスプライト
	public UILabel labelGold;                            // 合成費用ラベル
	public UILabel labelExp;                             // 合成経験値ラベル
	public UILabel labelHP;
	public UILabel labelAttack;
	public UILabel labelDefense;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelLevel;
	public UILabel labelNextExp;
	public UILabel labelFangSkillName;
	public UILabel labelFangSkillTurn;
	public UILabel labelFangSkillLevel;
	public UILabel labelFangSkillDscrpt;
	public UIProgressBar barExpNext;
	public UITripleProgressBar barSkillExp;
	public UILabel labelMultiGold;                       // 合成費用ラベル
	public UILabel labelMultiExp;                        // 合成経験値ラベル
	public UILabel labelMultiSelectNum;                  // 選択数
	/// <summary>
	/// Mirrors the number of filled feed slots shown in the "n/5" label.
	/// </summary>
	int selectNum = 0;                                  // 選択数
	/// <summary>
	/// In mode 0, DecideFeedMonsterByUID writes into the slot at targetFeedsNo. In mode 1, it
	/// toggles the fang out of its current slot or into the first free one.
	/// </summary>
	private int feedsAddMode = 0;                          // 素材の追加モード（0:単独、１：null判定無し複数）
	/// <summary>
	/// When positive at Awake, this fang is loaded as the base straight away.
	/// </summary>
	public long auto_base_uid = 0;                             // 自動選択
	public GameObject monsterFeeds;                    // モータ選択用
	public GameObject limitBreakFeedCover;             // 限界突破用
	public GameObject buttonMultiAddFeeds;             // 複数選択用
	public UISprite limitChangeJewelCover;                 // 御玉交換用
	public GameObject plateSkill;						 // スキルプレート
	public GameObject plateJewel;
	
	public GameObject labelNoToppabo;                  // 限界突破必須条件トッパボが足りないためのラベル
	public GameObject labelNoSameCardId;               // 限界突破条件：本体ファングと素材2にしたファングが同じでないためのラベル
	public GameObject labelNoGold;
	public GameObject labelNeedPair;
	public GameObject labelNeedJuelbow;                // 狩りごの絆のつづらに必要なキーが足りないためのラベル
	
	/// <summary>
	/// Set by DecideBaseMonsterByUID and read by DecideChangeEquipedJewel, so it stays null until a
	/// base has been chosen.
	/// </summary>
	MonsterFang base_fang;
	/// <summary>
	/// Set by OpenFeedsSelectPanel from the clicked button's name, or by SetFeedsNo.
	/// </summary>
	private int targetFeedsNo = -1;						// 対象素材（０始まり）
	private long targetBaseMonster = -1;					// ベースファングのId
	/// <summary>
	/// The array initializer leaves these at 0, and they become -1 only through Reset, Awake with
	/// an auto base, or the clearing paths. The "&gt; -1" checks elsewhere count 0 as a filled
	/// slot.
	/// </summary>
	private long[] targetFeedsMonsters = new long[5];	// 素材ファングのId
	private string message = string.Empty;
	
	/// <summary>
	/// Captured once when the component is constructed and reused for every fang lookup.
	/// </summary>
	private UserData user = Singleton<UserData>.Instance;	// ユーザ情報
														
	public void Reset()
	{
		// Clears the base and all five slots back to the "enemy" placeholder and re-enables each
		// slot button. It zeroes the summary labels and then sets the covers and plates for the
		// current mode.
		mergeStart.isEnabled = false;
		targetBaseMonster = -1;
		targetFeedsNo = -1;
		for( int i = 0; i < 5; i++ )
		{
			targetFeedsMonsters[i] = -1;
			spriteFeedsMonsters[i].spriteName = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
			spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled= true;
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
			// The path reaches the plus label, and .parent hides its container, so the whole plus
			// badge disappears.
			spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
			spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
		}
		labelGold.text = "0";
		labelMultiGold.text = "0G";
		labelMultiSelectNum.text = "0/5";
		labelExp.text = "0";
		labelMultiExp.text = "0";
		
		// Limit-break and jewel-change modes both show the feed cover and hide the multi-add
		// button. They differ only in which plate is shown: skill for limit-break, jewel for jewel
		// change.
		if( _monsterManager.IsLimitBreakMerge )
		{
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			plateSkill.SetActive(true);
			plateJewel.SetActive(false);
		}
		else if( 	_monsterManager.IsChangeJewel )
		{
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			plateSkill.SetActive(false);
			plateJewel.SetActive(true);
			
		}
		else
		{
			limitBreakFeedCover.SetActive(false);
			buttonMultiAddFeeds.SetActive(true);
			plateSkill.SetActive(true);
			plateJewel.SetActive(false);
		}
		
	}
	
	// Use this for initialization
	void Awake ()
	{
		// Runs only when auto_base_uid was set before Awake. DecideBaseMonsterByUID itself calls
		// Reset, and the loop then puts every slot back to the placeholder, including its disabled
		// sprite.
		if( auto_base_uid > 0 )
		{
			DecideBaseMonsterByUID( auto_base_uid );
			targetFeedsNo = -1;
			for( int i = 0; i < 5; i++ )
			{
				targetFeedsMonsters[i] = -1;
				spriteFeedsMonsters[i].spriteName = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable()
	{
		// Recomputes the summary on each activation. Outside the tutorial, updateGoldExp returns
		// at once while no base is set.
		updateGoldExp();
	}
	
	public void DecideBaseMonsterByUID( long uid )
	{
		// Reset runs first, so choosing a new base always drops the previous feeds. The fang
		// returned by the lookup is dereferenced without a check, so uid must belong to an owned
		// fang.
		Reset();
		MonsterFang fang = user.FindFangById( uid );
		base_fang = fang;
		targetBaseMonster = uid;
		labelHP.text = "" + fang.Hp;
		labelAttack.text = "" + fang.Attack;
		labelDefense.text = "" + fang.Defense;
		// Plus values appear as "(+n)" only when above zero. For example, PlusHp 3 shows "(+3)"
		// and 0 shows nothing.
		labelPlusHP.text = ( fang.PlusHp > 0 ? "(+" + fang.PlusHp + ")" : "" );
		labelPlusAttack.text = ( fang.PlusAttack > 0 ? "(+" + fang.PlusAttack + ")" : "" );
		labelPlusDefense.text = ( fang.PlusDefense > 0 ? "(+" + fang.PlusDefense + ")" : "" );
		// At or above the level cap, the label reads "最大", the remaining-exp text is blank and the
		// bar is full. Otherwise the bar takes ExpRate.
		if( fang.Level >= fang.MaxLevel )
		{
			labelLevel.text = "[FFE600]最大[FFFFFF]/" + fang.MaxLevel;
			labelNextExp.text = "";
			barExpNext.value = 1;
		}
		else
		{
			labelLevel.text = "" + fang.Level + "/" + fang.MaxLevel;
			labelNextExp.text = "" + (fang.ExpNextLevel - fang.Exp);
			barExpNext.value = (float)fang.ExpRate;
		}

		// The skill bar starts hidden and is shown again only for a skill below its level cap.
		this.barSkillExp.gameObject.SetActive (false);
		if( fang.Skill != null )
		{
			labelFangSkillName.text = fang.Skill.Name;
			labelFangSkillTurn.text = "" + fang.Skill.GetTurn(fang.SkillLevel);

			if( fang.SkillLevel >= fang.Skill.LevelMax )
			{
				labelFangSkillLevel.text = "[FFE600]最大[FFFFFF]";
			}else
			{
				labelFangSkillLevel.text = "" + fang.SkillLevel;
				// The fill is current skill exp over the cap for this level. For example, 30 of
				// 120 gives 0.25. value2 equals value because no feeds are counted yet.
				barSkillExp.value = 1f*fang.SkillExp / fang.Skill.GetExpMax(fang.SkillLevel);
				barSkillExp.value2 = barSkillExp.value;
				barSkillExp.gameObject.SetActive (true);
			}
			labelFangSkillDscrpt.text = fang.Skill.Desc;

		}
		else
		{
			labelFangSkillName.text = "";
			labelFangSkillLevel.text = "";
			labelFangSkillTurn.text = "";
			labelFangSkillDscrpt.text = "";
		}
		
		string iconName = "fang_icon_" + fang.CardId;
		// If no atlas matches the icon name, the sprite keeps its previous atlas and name, and the
		// button copies whatever name the sprite currently has.
		UIAtlas atlas = FangIconManager.Instance.GetAtlas( iconName );
		if( atlas != null )
		{
			spriteBaseMonster.atlas = atlas;
			spriteBaseMonster.spriteName = iconName;
		}
		spriteBaseMonster.gameObject.GetComponent<UIButton>().normalSprite = spriteBaseMonster.spriteName;
		spriteBaseMonster.gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName( fang.Property, fang.Rarity );
		spriteBaseMonster.gameObject.GetComponent<MonsterButtonSimple>().SetMonster( fang );
		
		// The jewel cover is hidden by default and shown again only in the jewel-change branch
		// below.
		limitChangeJewelCover.gameObject.SetActive( false );
		
		if( _monsterManager.IsLimitBreakMerge )
		{
			// When the validation yields null or no necessary fangs, the slots stay as Reset left
			// them.
			MonsterFang.LimitBreakInfo info = MonsterFang.ValidateLimitBreak( fang, user.Fangs );

			if( info != null && info.NecessaryFangs != null )
			{

				// Cover buttons 02 to 05 are hidden for the first CustomFangNum positions, which
				// exposes those slots for selection, and shown for the rest. With CustomFangNum 1,
				// Monster02 is hidden and 03 to 05 stay covered.
				for( int i = 0; i < 4; i++ )
				{
					GameObject go = limitBreakFeedCover.transform.FindChild("Button(Monster0" + (2+i)).gameObject;
					if( i < info.CustomFangNum )
					{
						go.SetActive( false );
					}
					else
					{
						go.SetActive( true );
					}
				}
							
				// Slot 0 holds the same-card feed and slots 1 to CustomFangNum the custom feeds,
				// so the required fangs start after them. With CustomFangNum 1, the first required
				// fang goes to slot 2.
				int index = 1 + info.CustomFangNum;
				foreach( var f in info.NecessaryFangs )
				{
					iconName = "fang_icon_" + f.CardId;
					atlas = FangIconManager.Instance.GetAtlas( iconName );
					if( atlas != null )
					{
						spriteFeedsMonsters[index].atlas = atlas;
						spriteFeedsMonsters[index].spriteName = iconName;
					}
					spriteFeedsMonsters[index].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[index].spriteName;
					spriteFeedsMonsters[index].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = spriteFeedsMonsters[index].spriteName;
					spriteFeedsMonsters[index].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName( f.Property, f.Rarity );
					spriteFeedsMonsters[index].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster( f );
					// index-CustomFangNum-1 maps the slot back to a position in info.Fangs. For
					// example, CustomFangNum 1 and index 2 give Fangs[0]. An owned match pre-fills
					// the slot id; otherwise the button is disabled and shows only the required
					// icon.
					if( info.Fangs.Count+info.CustomFangNum >= index && info.Fangs[index-info.CustomFangNum-1] != null)
					{
						targetFeedsMonsters[index] = info.Fangs[index-info.CustomFangNum-1].Id;
					}
					else
					{
						spriteFeedsMonsters[index].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
					}
					index++;
				}
				
			}
		}
		else if( 	_monsterManager.IsChangeJewel )
		{
			// Jewel change uses only slot 0. Slots 1 to 4 are disabled, reset to the placeholder
			// and covered.
			for( int i = 1; i < 5; i++ )
			{
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
				spriteFeedsMonsters[i].spriteName = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
				limitBreakFeedCover.transform.FindChild("Button(Monster0" + (1+i)).gameObject.SetActive( true );
			}
			limitChangeJewelCover.spriteName = "mc_stack_item1012";
			limitChangeJewelCover.atlas = MapChipsIconManager.Instance.GetAtlas( limitChangeJewelCover.spriteName );
			limitChangeJewelCover.MakePixelPerfect();
			limitChangeJewelCover.gameObject.SetActive(true);
			
		}
		else
		{
			// Plain merge re-enables the buttons and colliders of slots 2 to 5, which the other
			// modes may have switched off.
			GameObject[] feeds = new GameObject[4];
			for( int i = 0; i < 4; i++ )
			{
				feeds[i] = monsterFeeds.transform.FindChild("Button(Monster0" + (2+i)).gameObject;
				feeds[i].GetComponent<UIButton>().isEnabled = true;
				feeds[i].GetComponent<BoxCollider>().enabled = true; 
			}
		}
		panelMerge.SetActive(true);
	}
	
	public void OpenPanel()
	{
		// Only shows the panel and plays a sound. The selection state is left as it was.
		SoundManager.PlaySE( "button_on" );
		panelMerge.SetActive(true);
	}
	
	public void BackSelectBaseMonster()
	{
		// In jewel-change mode the panel cannot go back to base selection.
		if( 	_monsterManager.IsChangeJewel )
		{
			return;
		}
		panelMerge.SetActive(false);
		_monsterManager.SetMergeBaseMode();
	}
	
	public void OpenFeedsSelectPanelMulti()
	{
		// Multi mode keeps the list open. Each later pick goes through DecideFeedMonsterByUID in
		// toggle mode, and the merge panel stays hidden until it is opened again.
		feedsAddMode = 1;
		_monsterManager.UpdateMonsterList(false);
		_monsterManager.SetMergeFeedsMultiMode();
		if( targetBaseMonster > -1 )
		{
			_monsterManager.SetBaseMonster( targetBaseMonster );
		}
		for( int i = 0; i < 5; i++ )
		{
			if(targetFeedsMonsters[i] > -1 )
			{
				// Marks each filled slot with its index and true, so already-chosen fangs stay
				// selectable and can be toggled off.
				_monsterManager.SetSelectedMonsterMark( i, targetFeedsMonsters[i], true );
			}
		}
		panelMerge.SetActive(false);
	}
	
	public void SetAddMode( int no )
	{
		feedsAddMode = no;
	}
	
	public void OpenFeedsSelectPanel()
	{
		string name = UIButton.current.name;
		// The slot comes from the last two characters of the clicked button's name, minus one. A
		// name ending in "03" gives slot 2.
		targetFeedsNo = int.Parse(name.Substring( name.Length-2, 2 )) -1;
		// Slot 0 in jewel-change mode opens the jewel list. Slot 0 in any other mode, or any slot
		// outside limit-break, opens the normal feed list, and limit-break slots 1 and up open the
		// custom soul list.
		if( targetFeedsNo == 0 && _monsterManager.IsChangeJewel  )
		{
			_monsterManager.SetMergeFeedChangeJewelMode();
		}
		else if( targetFeedsNo == 0 || !_monsterManager.IsLimitBreakMerge )
		{
			_monsterManager.SetMergeFeedsMode();
		}
		else
		{
			_monsterManager.SetMergeFeedCustomSoulMode();
		}
		// ベース設定
		if( targetBaseMonster > -1 )
		{
			_monsterManager.SetBaseMonster( targetBaseMonster );
		}
		feedsAddMode = 0;
		// A filled slot is emptied before the list opens and its fang is unmarked there, so the
		// next pick replaces it rather than sitting beside it.
		if( targetFeedsMonsters[targetFeedsNo] > -1 )
		{
			_monsterManager.UnsetSelectedMonsterMark( targetFeedsMonsters[targetFeedsNo] );
		}
		spriteFeedsMonsters[targetFeedsNo].spriteName = string.Empty;
		targetFeedsMonsters[targetFeedsNo] = -1;
		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
		spriteFeedsMonsters[targetFeedsNo].gameObject.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
		spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
		spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
		// セットされてるものについてはマークをつけておく
		for( int i = 0; i < 5; i++ )
		{
			if(targetFeedsMonsters[i] > -1 )
			{
				_monsterManager.SetSelectedMonsterMark( i, targetFeedsMonsters[i], false );
			}
		}
		panelMerge.SetActive(false);
	}
	
	public void SetFeedsNo( int no )
	{
		// Lets other code set the slot that the next single-mode pick fills, in place of the
		// button-name parsing in OpenFeedsSelectPanel.
		targetFeedsNo = no;
	}
	
	public void DecideFeedMonsterByUID( long uid )
	{
		// In mode 0, targetFeedsNo must already be a valid slot from OpenFeedsSelectPanel or
		// SetFeedsNo. The fang lookup is dereferenced without a check.
		MonsterFang fang = user.FindFangById( uid );
		if( feedsAddMode == 0 )
		{
			targetFeedsMonsters[targetFeedsNo] = fang.Id;
			
			string iconName = "fang_icon_" + fang.CardId;
			UIAtlas atlas = FangIconManager.Instance.GetAtlas( iconName );
			if( atlas != null )
			{
				spriteFeedsMonsters[targetFeedsNo].atlas = atlas;
				spriteFeedsMonsters[targetFeedsNo].spriteName = iconName;
			}
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[targetFeedsNo].spriteName;
			spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName( fang.Property, fang.Rarity );
			spriteFeedsMonsters[targetFeedsNo].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster( fang );
			GameObject label = spriteFeedsMonsters[targetFeedsNo].transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;
			// The badge shows the sum of the three plus values. For example, 2 + 1 + 0 shows "+3",
			// and a sum of 0 hides the badge.
			if( (fang.PlusHp + fang.PlusAttack + fang.PlusDefense) > 0)
			{
				label.GetComponent<UILabel>().text = "+" + (fang.PlusHp + fang.PlusAttack + fang.PlusDefense);
				label.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				label.transform.parent.gameObject.SetActive(false);
			}
			
		}
		else
		{
			// Toggle mode first looks for the fang in a slot and removes it. Only if it is absent
			// does the fang go into the first empty slot, and when all five slots are full nothing
			// is added.
			bool notfound = true;
			for( int i = 0; i < 5; i++ )
			{
				if( targetFeedsMonsters[i] == fang.Id )
				{
					_monsterManager.UnsetSelectedMonsterMark( uid );
					targetFeedsMonsters[i] = -1;
					spriteFeedsMonsters[i].spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
					spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
					spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
					notfound = false;
					break;
				}
			}
			if( notfound )
			{
				for( int i = 0; i < 5; i++ )
				{
					if( targetFeedsMonsters[i] == -1 )
					{
						_monsterManager.SetSelectedMonsterMark( i, uid, true );
						targetFeedsMonsters[i] = uid;
						
						string iconName = "fang_icon_" + fang.CardId;
						UIAtlas atlas = FangIconManager.Instance.GetAtlas( iconName );
						if( atlas != null )
						{
							spriteFeedsMonsters[i].atlas = atlas;
							spriteFeedsMonsters[i].spriteName = iconName;
						}
						spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
						spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName( fang.Property, fang.Rarity );
						
						GameObject label = spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;
						if( (fang.PlusHp + fang.PlusAttack + fang.PlusDefense) > 0)
						{
							label.GetComponent<UILabel>().text = "+" + (fang.PlusHp + fang.PlusAttack + fang.PlusDefense);
							label.transform.parent.gameObject.SetActive(true);
						}
						else
						{
							label.transform.parent.gameObject.SetActive(false);
						}
						
						spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster( fang );
						break;
					}
				}
			}
		}
		// Only single mode returns to the merge panel; multi mode stays in the list.
		if( feedsAddMode == 0 )
		{
			panelMerge.SetActive( true );
		}
		updateGoldExp();
		
		// The tutorial overrides the computed figures with a fixed cost of 50, exp of 120 and one
		// selection, and enables the start button whatever the gold.
		if( TutorialController.isTutorial )
		{
			int cost = 50;
			int add_exp = 120;
			
			selectNum = 1;
			labelGold.text = "" + cost;
			labelMultiGold.text = "" + cost + "G";
			labelMultiSelectNum.text = "" + selectNum + "/5";
			labelExp.text = "" + add_exp;
			labelMultiExp.text = "" + add_exp;
			
			mergeStart.isEnabled = true ;
			mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 1.0f;
		}
		
		// After each pick in jewel-change mode, slots 1 to 4 are locked again, so only slot 0 can
		// hold a feed. In the other modes the jewel cover is hidden.
		if( 	_monsterManager.IsChangeJewel )
		{
			limitBreakFeedCover.SetActive(true);
			buttonMultiAddFeeds.SetActive(false);
			for( int i = 1; i < 5; i++ )
			{
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().isEnabled = false;
				spriteFeedsMonsters[i].spriteName = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = "enemy";
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().disabledSprite = "enemy";
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = "enemy";
				limitBreakFeedCover.transform.FindChild("Button(Monster0" + (1+i)).gameObject.SetActive( true );
			}
			limitChangeJewelCover.spriteName = "mc_stack_item1012";
			limitChangeJewelCover.atlas = MapChipsIconManager.Instance.GetAtlas( limitChangeJewelCover.spriteName );
			limitChangeJewelCover.MakePixelPerfect();
			limitChangeJewelCover.gameObject.SetActive(true);
		}
		else
		{
			limitChangeJewelCover.gameObject.SetActive( false );
			
		}
	}
	
	void updateGoldExp()
	{
		// Outside the tutorial, nothing is computed until a base is chosen. In the tutorial the
		// method stops when no base fang can be found.
		if( !TutorialController.isTutorial && targetBaseMonster == -1 )
		{
			return;
		}
		MonsterFang fang = user.FindFangById( targetBaseMonster );
		if( fang == null )
		{
			return;
		}
		// Each filled slot costs the base's level times 50, whatever the feed's level. A level-10
		// base with three feeds costs 1500.
		int cost = 0;
		int feedsUsedCount = 0;
		for( int i = 0; i < 5; i++ )
		{
			if( targetFeedsMonsters[i] > -1 )
			{
				feedsUsedCount++;
				cost = cost + fang.Level*50;
			}
		}
		int cardIdForLimitBreak = -1;
		int add_exp = 0;
		int plusHpSum = 0;
		int plusAttackSum = 0;
		int plusDefenseSum = 0;
		int skillExpSum = 0;
		for( int i = 0; i < 5; i++ )
		{
			if( targetFeedsMonsters[i] > -1 )
			{
				var mf = user.FindFangById( targetFeedsMonsters[i] );
				if( mf != null )
				{
					
					// Slot 0's card id is kept for the limit-break check further down.
					if( i == 0 )
					{
						cardIdForLimitBreak = mf.CardId;
					}
					// A feed adds its level times PlusExp, times 1.5 when its property matches the
					// base's, and each feed's amount is truncated on its own. For example, a
					// level-5 feed with PlusExp 20 and the same property gives 150.
					var rate = mf.Property == fang.Property ? 1.5f : 1f;//相生相克で属性が同じとき*1.5

					add_exp = add_exp + (int)(mf.Level*mf.PlusExp*rate);
					plusHpSum = plusHpSum + mf.PlusHp;
					plusAttackSum = plusAttackSum + mf.PlusAttack;
					plusDefenseSum = plusDefenseSum + mf.PlusDefense;
					skillExpSum += MonsterFang.GetMergeSkillExp( fang, mf );
					
				}
			}
		}
		// 本体＋素材の剣玉合計値
		// プラス値が付与されている時に計算
		if( plusHpSum > 0 || plusAttackSum > 0 || plusDefenseSum > 0 )
		{
			// Only when feeds bring any plus value, the base's own values are added and each total
			// is capped at 33. The cost then grows by the capped sum times MergePlusCost. For
			// example, base PlusHp 30 plus feeds 5 counts as 33.
			plusHpSum = System.Math.Min( fang.PlusHp + plusHpSum, 33 );
			plusAttackSum = System.Math.Min( fang.PlusAttack + plusAttackSum, 33 );
			plusDefenseSum = System.Math.Min( fang.PlusDefense + plusDefenseSum, 33 );

			cost += (plusHpSum+plusAttackSum+plusDefenseSum)*Singleton<UserData>.Instance.Settings.MergePlusCost;
		}
		// Jewel change grants no exp and replaces the whole cost with the configured value, which
		// defaults to 0.
		if( 	_monsterManager.IsChangeJewel )
		{
			add_exp = 0;
			cost = Configure.GetInt( "ReplaceJewelCost", 0 );
		}
		
		selectNum = feedsUsedCount;
		labelGold.text = "" + cost;
		labelMultiGold.text = "" + cost + "G";
		labelMultiSelectNum.text = "" + selectNum + "/5";
		labelExp.text = "" + add_exp;
		labelMultiExp.text = "" + add_exp;
		
		// All warning labels are cleared here and then switched back on only by the checks that
		// follow.
		labelNoToppabo.SetActive( false );
		labelNoSameCardId.SetActive( false );
		labelNoGold.SetActive( false );
		labelNeedPair.SetActive( false );
		labelNeedJuelbow.SetActive( false );

		// Start is enabled only for a positive, affordable cost. With no feeds the cost is 0, so
		// the button is disabled without the no-gold label.
		if( cost > 0 && Singleton<UserData>.Instance.Gold >= cost )
		{
			mergeStart.isEnabled = true ;
			mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 1.0f;
		}
		else
		{
			mergeStart.isEnabled = false ;
			mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			if( cost > 0 )
			{
				labelNoGold.SetActive( true );
			}
		}
		
		// Limit-break checks can only disable the button further; they never enable it.
		if( _monsterManager.IsLimitBreakMerge )
		{
			MonsterFang.LimitBreakInfo info = MonsterFang.ValidateLimitBreak( fang, user.Fangs );
			if( (info.State & MonsterFang.LimitBreakState.NecessaryFangsNotEnough) > 0 )
			{
				mergeStart.isEnabled = false ;
				labelNoToppabo.SetActive( true );
				mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			}
			// When the same-card-id flag is set, the button is disabled and its warning shown. In
			// every other case labelNeedPair is shown.
			if( (info.State & MonsterFang.LimitBreakState.SameNecessaryCardId) > 0 )
			{
				mergeStart.isEnabled = false ;
				labelNoSameCardId.SetActive( true );
				mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			}
			else
			{
				labelNeedPair.SetActive( true );
			}
			
			// From the third limit break on, labelNeedJuelbow is shown only when the required
			// fangs are sufficient.
			if( info.LimitBreakCount >= 3 )
			{
				if( (info.State & MonsterFang.LimitBreakState.NecessaryFangsNotEnough) > 0 )
				{
					labelNeedJuelbow.SetActive( false );
				}
				else
				{
					labelNeedJuelbow.SetActive( true );
				}
			}

			// The merge also needs slot 0's card id to equal the base's and slot 1 to be filled.
			// cardIdForLimitBreak stays -1 when slot 0 is empty, which fails the first test.
			if( fang.CardId != cardIdForLimitBreak || targetFeedsMonsters[1] == -1 )
			{
				mergeStart.isEnabled = false ;
				mergeStart.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0.4f;
			}
			
			
			
		}

		this.barSkillExp.gameObject.SetActive (false);
		if( fang.Skill != null )
		{
			if( fang.SkillLevel >= fang.Skill.LevelMax )
			{
				labelFangSkillLevel.text = "[FFE600]最大[FFFFFF]";
			}else
			{
				labelFangSkillLevel.text = "" + fang.SkillLevel;
				barSkillExp.value = 1f*fang.SkillExp / fang.Skill.GetExpMax(fang.SkillLevel);
				// value shows the current skill exp and value2 shows it after the feeds. For
				// example, 30 now plus 45 from feeds, against a cap of 120, gives 0.25 and 0.625.
				barSkillExp.value2 = 1f*(fang.SkillExp+skillExpSum) / fang.Skill.GetExpMax(fang.SkillLevel);
				barSkillExp.gameObject.SetActive (true);
			}
			labelFangSkillDscrpt.text = fang.Skill.Desc;
		}
		else
		{
			labelFangSkillName.text = "";
			labelFangSkillLevel.text = "";
			labelFangSkillTurn.text = "";
			labelFangSkillDscrpt.text = "";
		}
	}
	
	public void SetNowFeedMark( bool selectable = true )
	{
		// Re-applies the list marks for the base and every filled slot. The flag decides whether
		// chosen feeds can be picked again.
		if( targetBaseMonster > -1 )
		{
			_monsterManager.SetBaseMonster( targetBaseMonster );
		}
		for( int i=0; i<5; i++)
		{
			if( targetFeedsMonsters[i] > -1 )
			{
				_monsterManager.SetSelectedMonsterMark( i, targetFeedsMonsters[i], selectable );
			}
		}
	}
	
	public void StartMonsterMerge()
	{
		// Read once, so the request and its callback both use the tutorial state from the moment
		// the button was pressed.
		bool is_tutorial = TutorialController.isTutorial;
		
		SoundManager.PlaySE( "button_on" );
		
		int cnt = 0;

		JObject param = new JObject();
		if( is_tutorial )
		{
			// The tutorial sends the base's card id, while a normal merge sends its unique id.
			param["base_id"] = user.FindFangById(targetBaseMonster).CardId;
		}else
		{
			param["base_id"] = targetBaseMonster;
		}
		JArray merge_ids = new JArray();
		foreach( var mid in targetFeedsMonsters )
		{
			// Empty slots (-1) are skipped. Outside the tutorial, any feed that is currently
			// equipped aborts with an error dialog before anything is sent.
			int id = (int)(mid);
			if( id == -1 ) continue;
			if( is_tutorial )
			{
				merge_ids.Add( id );
			}
			else
			{
				Debug.Log( "add feed:" + id );
				merge_ids.Add( id );
				if(  Singleton<UserData>.Instance.IsFangEquiped( id ) )
				{
					HomeManager.instance.OpenResultDialog("合成エラー", "素材ファングに装備中ファングが見つかりました。", false);
					return;
				}
			}
			cnt++;
		}
		param["merge_ids"] = merge_ids;

		// cnt counts the feeds actually added, so a selection with no feeds opens a dialog and
		// sends nothing.
		if( cnt == 0 )
		{
			HomeManager.instance.OpenResultDialog("ファング未選択", "合成に必要な素材となるファングが選択されていません。", false);
			return;
		}
		
		string url = "fangs/merge";
		if( is_tutorial )
		{
			url = "/query/dummy_merge";
		}
		// Jewel change overrides both earlier URLs and adds the index of the jewel to replace.
		if( 	_monsterManager.IsChangeJewel )
		{
			url = "/fangs/replace_jewel";
			param["pskill_idx"] = _monsterManager.ChangeJewelNo;
		}
		
		
		// The success callback applies the server's result locally. The error callback is passed
		// as null.
		WebApiManager.Instance.Request(
			url,
			param,
			(JToken result) => 
			{
				MonsterFang changedFang = JsonUtil.Deserialize<MonsterFang>( result["fang"] );
				bool skill_success = result.GetOrDefault<bool>("is_skill_success", false);
				
				if( !is_tutorial )
				{
					// Outside the tutorial, gold is set to the server's value, and the change is
					// reported as an analytics event.
					int prev_gold = user.Gold ;
					user.Gold = (int)result["gold_after"];
					FiveRocksHelper.Gold(user.Gold);
					FiveRocksUnity.FiveRocks.TrackEvent("gold","merge", "", "", user.Gold - prev_gold);
				}
				// A success_rate missing from the response counts as 1.
				float successRate = result.GetOrDefault<float>("success_rate", 1f);
				List<MonsterFang> deleteMonsters = new List<MonsterFang>();
				// Fetched before the base is removed, so the merge animation receives the
				// pre-merge fang.
				MonsterFang baseMonster = user.FindFangById( targetBaseMonster );

				//1匹目を消す
				user.Fangs.RemoveAll(f => f.Id == targetBaseMonster );
				int idx = 0;
				foreach( JToken tmp_id in result["merge_ids"] )
				{
					int id = (int)tmp_id;
					deleteMonsters.Add( user.FindFangById( id ) );
					user.Fangs.RemoveAll( f => f.Id == id );
					idx++;
				}
				if( is_tutorial )
				{
					// The tutorial's result takes the base's card id.
					changedFang.CardId = baseMonster.CardId;
				}
				user.Fangs.Add( changedFang );

				if( result["new_fang"] != null )
				{
					var newFang = JsonUtil.Deserialize<MonsterFang>( result["new_fang"]);
					user.Fangs.Add( newFang );
				}
				
				// Checks up to Home.MaxFangSet sets (default 3) of three slots each. Any slot
				// holding the merged fang's id gets the new object, and so does the matching
				// EquipFangs slot when that set is the current one.
				for( int set = 0; set< Configure.GetInt("Home.MaxFangSet",3);set++) 
				{
					for(int i = 0; i < 3; i++)
					{
						if(user.EquipFangSets[set][i] != null && user.EquipFangSets[set][i].Id == changedFang.Id)
						{
							user.EquipFangSets[set][i] = changedFang;
							if(set == user.CurrentEquipFangSet)
							{
								user.EquipFangs[i] =changedFang;
							}
						}
					}
				}
				
				labelGold.text = "0";
				labelMultiGold.text = "0G";
				labelMultiSelectNum.text = "0/5";
				labelExp.text = "0";
				labelMultiExp.text = "0";
				
				// The animation receives the pre-merge base, the result, the consumed fangs, the
				// success rate, the limit-break flag and the skill flag.
				HomeManager.instance.makeMergePlay( baseMonster, changedFang, deleteMonsters, successRate, _monsterManager.IsLimitBreakMerge , skill_success );
				
				for( int i = 0; i < 5; i++ )
				{
					spriteFeedsMonsters[i].spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
					spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
					spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
					targetFeedsMonsters[i] = -1;
					spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
				}
				_monsterManager.UpdateMonsterList(false);
				// Reloading with the result's id calls Reset, so the panel reopens with the merged
				// fang as base and empty slots.
				DecideBaseMonsterByUID( changedFang.Id );


				// Outside the tutorial, one event is reported for the base, one per consumed fang,
				// and then the new fang count.
				if(!is_tutorial){
					FiveRocksUnity.FiveRocks.TrackEvent("fang","merge_base",changedFang.CardId.ToString(),deleteMonsters.Count.ToString(),1);
					for(int i=0;i<deleteMonsters.Count;i++){
						FiveRocksUnity.FiveRocks.TrackEvent("fang","merge_lost",deleteMonsters[i].CardId.ToString(),"",-1);
					}
					FiveRocksHelper.Fang(user.Fangs.Count);
				}
				if( is_tutorial )
				{
					// In the tutorial, a flag is saved and flushed once the dummy merge succeeds.
					PellevoLib.CS.PlayerPrefs.SetInt("TutorialWebApiValue",1);
					
					PellevoLib.CS.PlayerPrefs.Flush();
				}
			},
			null);
	}	
	
	// 削除ボタン
	public void Remove( long uid )
	{
		// Clears only the first slot holding uid. When none holds it the method returns without
		// recomputing; otherwise the summary is refreshed.
		bool deletedFlag = false;
		for( int i=0; i<5; i++)
		{
			if( targetFeedsMonsters[i] == uid )
			{
				spriteFeedsMonsters[i].spriteName = string.Empty;
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<UIButton>().normalSprite = spriteFeedsMonsters[i].spriteName;
				spriteFeedsMonsters[i].transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
				spriteFeedsMonsters[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)").parent.gameObject.SetActive(false);
				targetFeedsMonsters[i] = -1;
				spriteFeedsMonsters[i].transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
				deletedFlag = true;
				break;
			}
		}
		if( !deletedFlag )
		{
			return;
		}
		updateGoldExp();
	}
	
	public int GetBaseMonsterCardId()
	{
		// Returns -1 while no base is set; otherwise returns the base's card id, with the lookup
		// dereferenced without a check.
		if( targetBaseMonster < 0 )
		{
			return -1;
		}
		MonsterFang fang = user.FindFangById( targetBaseMonster );
		return fang.CardId;
	}
	
	
	public void DecideChangeEquipedJewel( int target_no )
	{
		// Requires base_fang from DecideBaseMonsterByUID. It takes the target_no-th id in
		// CustomSoulIds, looks up its fang data and passive skill, and fills the jewel plate's
		// name, description and icon. When target_no is past the end, the plate is shown
		// unchanged.
		plateSkill.SetActive(false);
		int i = 0;
		foreach( int passive_soul_id in base_fang.CustomSoulIds )
		{
			if( target_no == i )
			{
				var fang = MasterDataManager.Instance.GetFangDataBySoul( passive_soul_id );
				plateJewel.transform.FindChild("Label(01_Name)").gameObject.GetComponent<UILabel>().text = fang.Name;
				PassiveSkill pskill;
				PassiveSkill.Dict.TryGetValue( fang.PskillId, out pskill );
				plateJewel.transform.FindChild("Label(02_Dscrpt)").gameObject.GetComponent<UILabel>().text = pskill.Desc;
				UISprite sp = plateJewel.transform.FindChild("Sprite(Icon)").gameObject.GetComponent<UISprite>();
				string iconName = "fang_icon_" + fang.Id;
				UIAtlas atlas = FangIconManager.Instance.GetAtlas( iconName );
				if( atlas != null )
				{
					sp.atlas = atlas;
					sp.spriteName = iconName;
				}
				sp.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property,fang.Rarity);
				break;
			}
			i++;
		}

		plateJewel.SetActive(true);

	}
	
}
