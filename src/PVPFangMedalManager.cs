/*
 * Drives the row of up to five fang icons for one PVP party. On enable, setFang waits for user
 * data, icon atlases and, for parties above 0, the game manager. It then fills each slot from the
 * party's characters and sets is_ready. After that, Update runs each frame unless IsFang is set:
 * it dims dead fangs, refreshes the skill gauge or used-skill state for the configured charge
 * mode, and enlarges the acting fang. Callers use UpdateSkillText for turn counts, and
 * SetEnchantBurst stacks burst cut-ins until ClearEnchantBurst destroys them and resets the
 * stacking offset.
 */
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;
using RoguePVP;
using RogueLib;

public class PVPFangMedalManager: UnityEngine.MonoBehaviour {
	/// <summary>
	/// Icon slots in party order, where slot i matches the i-th character; code indexes 0 to 4, so
	/// five entries are expected.
	/// </summary>
	public FangMedalSprite[] spriteFangs;
	/// <summary>
	/// Enemy number per slot, copied in setFang; -1 marks slots past the party. It is compared with
	/// the acting enemy and used to find the fang's model for cut-ins.
	/// </summary>
	private int[] enemyNo = new int[5];
	/// <summary>
	/// Last skill turn count shown per slot; -1 means nothing shown yet, so the next value is
	/// stored without playing the scale tween.
	/// </summary>
	private int[] skillTurn = new int[5];
	public int pvpPartyNo;
	/// <summary>
	/// When true, Update returns at once and setFang also fills the base, plus-badge and attribute
	/// sprites.
	/// </summary>
	public bool IsFang = false;

	/// <summary>
	/// Property of each slot's fang, read by makeCutinBurst to choose the burst background sprite.
	/// </summary>
	string[] enemyProp = new string[5];
	bool is_ready = false;
	/// <summary>
	/// Cut-ins created by makeCutinBurst, kept so ClearEnchantBurst can destroy them.
	/// </summary>
	List<UnityEngine.GameObject> cutins = new List<UnityEngine.GameObject>();
	/// <summary>
	/// Template found under this object in setFang and cloned for every cut-in, so setFang must
	/// have reached it before SetEnchantBurst is called.
	/// </summary>
	private UnityEngine.GameObject cutinSoulOn;
	public UILabel labelSouls;
	/// <summary>
	/// Count of cut-ins since the last clear; each one moves the next message's tween target 40
	/// units up.
	/// </summary>
	private int offset_no;

	/// <summary>
	/// Only yields one frame; the real setup happens in setFang.
	/// </summary>
	IEnumerator Start()
	{
		yield return 0;
	}

	/// <summary>
	/// Walks the party in slot order. A positive turn count is shown as a number, a zero count
	/// shows the ready sprite, and a negative count or a dead fang hides both.
	/// </summary>
	public void UpdateSkillText()
	{
		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		int i = 0;
		Character fangCharacter;
		foreach (Character character in characters)
		{
			fangCharacter = character;
			if(!fangCharacter.enemyClass.IsDead)
			{
				if(fangCharacter.enemyClass.pvpData.skillTurn > 0)
				{
					this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
					this.spriteFangs[i].labelRestSkillTurn.gameObject.SetActive(true);
					this.spriteFangs[i].labelRestSkillTurn.text = string.Empty + fangCharacter.enemyClass.pvpData.skillTurn;
					if(this.skillTurn[i] != fangCharacter.enemyClass.pvpData.skillTurn)
					{
						// A stored -1 means no earlier value, so the first count appears silently;
						// for example, stored 3 and new 2 plays the tween and stores 2.
						if(this.skillTurn[i] >= 0)
						{
							this.spriteFangs[i].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().ResetToBeginning();
							this.spriteFangs[i].labelRestSkillTurn.gameObject.GetComponent<TweenScale>().PlayForward();
						}
						this.skillTurn[i] = fangCharacter.enemyClass.pvpData.skillTurn;
					}
				}
				else if(fangCharacter.enemyClass.pvpData.skillTurn == 0)
				{
					this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(true);
					this.spriteFangs[i].labelRestSkillTurn.gameObject.SetActive(false);
				}
				else
				{
					this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
					this.spriteFangs[i].labelRestSkillTurn.gameObject.SetActive(false);
				}

			}
			else
			{
				this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
				this.spriteFangs[i].labelRestSkillTurn.gameObject.SetActive(false);
			}

			++i;
		}
	}

	void Update()
	{
		// Gates in order: IsFang mode, then setFang finished, then the game manager's demo
		// readiness.
		if(this.IsFang)
		{
			return;
		}
		if(!this.is_ready)
		{
			return;
		}
		if(!MonoSingleton<GameManager>.Instance.IsPVPDemoReady)
		{
			return;
		}


		List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
		int i = 0;
		Character fangCharacter;
		foreach (Character character in characters)
		{
			fangCharacter = character;
			if(fangCharacter.enemyClass.IsDead)
			{
				// A dead fang is greyed to 0.4 with its gauge zeroed only once its enemy object is
				// inactive, so the icon stays lit while that object is still shown.
				if(!MonoSingleton<GameManager>.Instance.enemyObjectArray[fangCharacter.enemyNo].activeInHierarchy)
				{
					this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
					this.spriteFangs[i].labelRestSkillTurn.gameObject.SetActive(false);
					this.spriteFangs[i].gauge.value = 0f;
					this.spriteFangs[i].gameObject.GetComponent<UISprite>().color = new UnityEngine.Color(0.4f, 0.4f, 0.4f);
				}
			}
			else
			{

				this.spriteFangs[i].gameObject.GetComponent<UISprite>().color = new UnityEngine.Color(1f, 1f, 1f);

				// The mode is read per character each frame; GAUGE and TURN are separate checks,
				// and any other value changes only colour and scale.
				if(Configure.Get("PVP.Rule.ChargeSkillMode") == "GAUGE") {
					if(fangCharacter.fang.PvpSkill != null) {
						if(fangCharacter.enemyClass.pvpData.IsUsePvpSkill) {
							this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
							this.spriteFangs[i].gauge.gameObject.SetActive(false);
							this.spriteFangs[i].labelRestSkillTurn.text = string.Empty;
						} else {
							this.spriteFangs[i].gauge.gameObject.SetActive(true);
							// Fill is charged over required in float, e.g. 30 of 60 gives 0.5; the
							// ready sprite shows once charged reaches required.
							this.spriteFangs[i].gauge.value = (float)fangCharacter.enemyClass.pvpData.chargedSkillPower / (float)fangCharacter.fang.PvpSkill.Charge;
							if(fangCharacter.enemyClass.pvpData.chargedSkillPower >= fangCharacter.fang.PvpSkill.Charge) {
								this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(true);
							} else {
								this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
							}
						}
					}
				}
					
				// In TURN mode only the used-skill state is handled here, and the remaining turn
				// counts come from UpdateSkillText.
				if(Configure.Get("PVP.Rule.ChargeSkillMode") == "TURN") {
					if(fangCharacter.fang.PvpSkill != null) {
						if(fangCharacter.enemyClass.pvpData.IsUsePvpSkill) {
							this.spriteFangs[i].spriteSkillReady.gameObject.SetActive(false);
							this.spriteFangs[i].gauge.gameObject.SetActive(false);
							this.spriteFangs[i].labelRestSkillTurn.text = string.Empty;
						}
					}
				}
			}

			// The slot whose enemy number matches the acting enemy is scaled up by 10 percent, and
			// all others are reset to normal size.
			if(PVPEnemyManager.Instance.nowTurnEnemyNo == this.enemyNo[i])
			{
				this.spriteFangs[i].gameObject.transform.localScale = new UnityEngine.Vector3(1.1f, 1.1f, 1.1f);
			}
			else
			{
				this.spriteFangs[i].gameObject.transform.localScale = UnityEngine.Vector3.one;
			}

			++i;
		}
	}

	void OnEnable()
	{
		// Setup reruns on every enable, clearing the cut-in list first.
		StartCoroutine(setFang());
	}

	IEnumerator setFang()
	{
		this.cutins.Clear();
		// Polls once per frame until user data exists and is ready, then until the icon manager
		// has loaded. Parties above 0 also wait for PVP readiness; a party of 0 or below fills no
		// slots but still becomes ready.
		while((PellevoLib.CS.Singleton<UserData>.Instance == null)||(!PellevoLib.CS.Singleton<UserData>.Instance.IsReady))
		{
			yield return 0;
		}

		while(FangIconManager.Instance == null || !FangIconManager.Instance.isLoad)
		{
			yield return 0;
		}

		if(this.pvpPartyNo > 0)
		{
			while (MonoSingleton<GameManager>.Instance == null || !MonoSingleton<GameManager>.Instance.IsPVPReady)
				yield return 0;
		}

		//----------------- カットインを取得 ------------------
		this.cutinSoulOn = Util.FindName(gameObject, "CutinSoulOn");
		this.offset_no = 0;
		//----------------------------------------------------

		if(this.pvpPartyNo > 0)
		{
			List<RoguePVP.Character> characters = PVPEngine.characters.FindInParty(pvpPartyNo);
			int i=0;
			Character fangCharacter;
			foreach (Character character in characters)
			{
				fangCharacter = character;
				MonsterFang monsterFang = fangCharacter.fang;
				UISprite spriteFang = this.spriteFangs[i].GetComponent<UISprite>();
				if(monsterFang != null)
				{
					enemyProp[i] = monsterFang.Property;

					string fangIconName = "fang_icon_" + monsterFang.CardId;
					// Atlas is looked up by card id; if none is found the sprite keeps its
					// previous atlas and name, and the button copies whichever name remains.
					UIAtlas tmpAtlas = FangIconManager.Instance.GetAtlas(fangIconName);
					if(tmpAtlas != null)
					{
						spriteFang.atlas = tmpAtlas;
						spriteFang.spriteName = fangIconName;
					}

					spriteFang.GetComponent<UIButton>().normalSprite = spriteFang.spriteName;

					UnityEngine.Transform transformSpriteFangback = this.spriteFangs[i].transform.FindChild("Sprite(Back)");
					if(transformSpriteFangback != null)
					{
						transformSpriteFangback.gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(monsterFang.Property, monsterFang.Rarity);
					}

					if(IsFang)
					{
						UnityEngine.Transform transformSpriteFangbase = this.spriteFangs[i].transform.FindChild("Sprite(Fangbase)");
						if(transformSpriteFangbase != null)
						{
							transformSpriteFangbase.gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBaseName(monsterFang.Property);
						}

						UnityEngine.Transform transformSpritePlus = this.spriteFangs[i].transform.FindChild("Sprite(PlusBase)/Label(Plus)");
						if(transformSpritePlus != null)
						{
							// The three plus values are summed, e.g. 2+1+0 shows "+3", and the
							// badge is hidden when the sum is zero or less.
							int plusNum = monsterFang.PlusHp+monsterFang.PlusAttack+monsterFang.PlusDefense;
							if(plusNum > 0)
							{
								transformSpritePlus.gameObject.GetComponent<UILabel>().text = "+" + plusNum;

								transformSpritePlus.parent.gameObject.SetActive(true);
							}
							else
							{
								transformSpritePlus.parent.gameObject.SetActive(false);
							}
						}

						UnityEngine.Transform transformSpriteAttribute = this.spriteFangs[i].transform.FindChild("Sprite(Attribute)");
						if(transformSpriteAttribute != null)
						{
							// Hidden first, then shown with the first attribute whose id contains
							// "type"; later matches are ignored.
							transformSpriteAttribute.gameObject.SetActive(false);

							if(monsterFang.PvpAttributes != null)
							{
								UISprite spriteAttribute = transformSpriteAttribute.GetComponent<UISprite>();
								foreach(var attribute in monsterFang.PvpAttributes)
								{
									if(attribute.Id.Contains("type"))
									{
										string effectAttributeName = "fang_icon2_" + attribute.Id;

										spriteAttribute.atlas = FangIconManager.Instance.GetAtlas(effectAttributeName);
										spriteAttribute.spriteName = effectAttributeName;
										spriteAttribute.MakePixelPerfect();

										transformSpriteAttribute.gameObject.SetActive(true);

										break;
									}
								}
							}
						}
					}


					UILabel labelFangLevel = this.spriteFangs[i].transform.FindChild("Label(Level)").GetComponent<UILabel>();
					if(labelFangLevel != null)
					{
						// At maximum level the text is wrapped in colour tags to set it apart.
						if(monsterFang.Level == monsterFang.MaxLevel)
						{
							labelFangLevel.text = "[FFE600]Lv." + monsterFang.Level + "[FFFFFF]";
						}
						else
						{
							labelFangLevel.text = "Lv." + monsterFang.Level;
						}
					}
				}
				else
				{
					// A slot without a fang is hidden but still records its enemy number and uses
					// up an index.
					this.spriteFangs[i].gameObject.SetActive(false);
				}
				enemyNo[i] = character.enemyNo;
				i++;
			}

			// Slots past the party size are hidden and given enemy number -1, so they never match
			// the acting enemy.
			for (int j = i; j < 5; ++j )
			{
				this.spriteFangs[j].gameObject.SetActive(false);

				enemyNo[j] = -1;

				this.skillTurn[i] = -1;
            }
        }

        // Set even when the party number is not positive, which releases Update.
        is_ready = true;
	}

	//------------------------------------------
	//
	// エンチャントバーストのカットイン生成
	//
	//------------------------------------------
	public void SetEnchantBurst(int no, string prop, string msg)
	{
		// Only the slot and message are passed on; the cut-in colour comes from the slot's stored
		// property.
		makeCutinBurst(no, msg);
	}

	//=================================================
	//
	// エンチャントバーストカットインを削除
	//
	//=================================================
	public void ClearEnchantBurst()
	{
		// Resets all five slots: it hides burst effects, and marking turns unknown makes the next
		// UpdateSkillText show counts without a tween.
		for(int i=0; i<5; ++i)
		{
			this.spriteFangs[i].burstEffect.gameObject.SetActive(false);
			this.skillTurn[i] = -1;
		}
		foreach(var cutin in cutins)
		{
			UnityEngine.Object.Destroy(cutin);
		}
		cutins.Clear();
		offset_no = 0;

	} // ClearEnchantBurst() - - - - - - - - - - - - - -


	//=========================================================================
	//
	// エンチャントバーストカットイン生成
	//
	//=========================================================================
	private void makeCutinBurst(int fang_no, string msg)
	{
		// x is -240 + fang_no*120, so slot 0 sits at -240, slot 2 at 0 and slot 4 at 240; party 1
		// is placed at y -60, and other parties at y 60 flipped vertically.
		UnityEngine.Vector3 pos;
 
		// -------  オブジェクトを生成 ---------------------
		UnityEngine.GameObject cutin = UnityEngine.Object.Instantiate(cutinSoulOn) as UnityEngine.GameObject;
		// Parenting the clone to the icon row's parent puts its local position in the same space
		// as the icons.
		cutin.transform.parent = spriteFangs[fang_no].transform.parent;

		// 位置関係を修正
		if(pvpPartyNo == 1)
		{
			// PVPの場合
			pos = new UnityEngine.Vector3(-240 + fang_no * 120, -60, 0);
			cutin.transform.localPosition = pos;
			cutin.transform.localScale = UnityEngine.Vector3.one;
		}
		else
		{
			pos = new UnityEngine.Vector3(-240 + fang_no * 120, 60, 0);
			cutin.transform.localPosition = pos;
			cutin.transform.localScale = new UnityEngine.Vector3(1f, -1f, 1f);
		}

		// カットインのアニメーションを再生
		cutin.animation.Play();
		// ---------------------------------

		// エンチャントの属性を取得
		string prop = enemyProp[fang_no];
		// A null or unlisted property leaves this empty, giving the background name "burst_".
		string col = string.Empty;
		if (prop != null) {
			switch(prop)
			{
			case "NONE":
				col = "none";
				break;
			case "FIRE":
				col = "red";
				break;
			case "WATER":
				col = "blue";
				break;			
			case "TREE":
				col = "green";
				break;
			case "LIGHT":
				col = "light";
				break;
			case "DARK":
				col = "dark";
				break;
			default:
				break;
			}
		}


		// --- 各部の名前を設定 ---
		// 敵の場合
		if(pvpPartyNo == 1)
		{
			UILabel labelBurst = cutin.transform.FindChild("Label(Burst)").gameObject.GetComponent<UILabel>();
			labelBurst.text = string.Empty;

			UILabel labelMsg = cutin.transform.FindChild("Sprite(MonsterBase)/Label(Burst)").gameObject.GetComponent<UILabel>();
			labelMsg.text = msg;
			labelMsg.transform.localPosition = new UnityEngine.Vector3(0f, 100f, 0f);
			TweenPosition twPosition = labelMsg.gameObject.GetComponent<TweenPosition>();
			twPosition.from = labelMsg.transform.localPosition;
			// Target x is minus the grandparent's x over 1.5, and y is -200 plus 40 per earlier
			// cut-in; with grandparent x 120 and offset 1 this gives (-80, -160).
			twPosition.to = new UnityEngine.Vector3(-labelMsg.transform.parent.parent.localPosition.x/1.5f, -200f + offset_no * 40f, 0f);
			twPosition.PlayForward();
			TweenScale twScale = labelMsg.gameObject.GetComponent<TweenScale>();
			twScale.PlayForward();

			offset_no++;
		}
		else
		{
			UILabel labelBurst = cutin.transform.FindChild("Label(Burst)/Label(Burst)").gameObject.GetComponent<UILabel>();
			labelBurst.text = string.Empty;

			UILabel labelMsg = cutin.transform.FindChild("Sprite(MonsterBase)/Label(Burst)/Label(Burst)").gameObject.GetComponent<UILabel>();
			labelMsg.text = msg;
			// In this branch the tween runs on the label's parent rather than on the label itself.
			UnityEngine.GameObject objMsg = labelMsg.transform.parent.gameObject;
			objMsg.transform.localPosition = new UnityEngine.Vector3(0f, 100f, 0f);
			TweenPosition twPosition = objMsg.GetComponent<TweenPosition>();
			twPosition.from = objMsg.transform.localPosition;
			twPosition.to = new UnityEngine.Vector3(-objMsg.transform.parent.parent.localPosition.x/1.5f, -200f + offset_no * 40f, 0f);
			twPosition.PlayForward();
			TweenScale twScale = objMsg.GetComponent<TweenScale>();
			twScale.PlayForward();

			offset_no++;
		}

		UISprite spriteBack = cutin.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>();
		spriteBack.spriteName = "burst_"+col;
		// -----------------------

		// キャラのモデルを表示
		EnemyManager fangModel = MonoSingleton<GameManager>.Instance.enemyObjectArray[enemyNo[fang_no]].GetComponent<EnemyManager>();
		UISprite spriteFang = cutin.transform.FindChild("Sprite(Monster)/Sprite(Fang)").gameObject.GetComponent<UISprite>();
		spriteFang.atlas = fangModel._spriteEnemy.atlas;
		spriteFang.spriteName = fangModel.GetAttackBottomLeftSpriteName(1);
		// Depth is raised by slot index so that later slots draw above earlier ones when cut-ins
		// overlap.
		spriteFang.depth = spriteFang.depth + fang_no;
		spriteFang.gameObject.transform.localPosition = UnityEngine.Vector3.zero;

		UISprite spriteFangBase = cutin.transform.FindChild("Sprite(MonsterBase)/Sprite(Fang)").gameObject.GetComponent<UISprite>();
		spriteFangBase.atlas = fangModel._spriteEnemy.atlas;
		spriteFangBase.spriteName = fangModel.GetAttackBottomLeftSpriteName(1);
		spriteFangBase.depth = spriteFangBase.depth + fang_no;
		spriteFangBase.gameObject.transform.localPosition = UnityEngine.Vector3.zero;

		cutin.gameObject.SetActive(true);
		cutins.Add(cutin);
	} // makeCutinBurst - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 

	public void SetDuelSoulText(string text) {
		labelSouls.text = text;
	}

	/// <summary>
	/// Defaults to showing the soul label; pass false to hide it.
	/// </summary>
	public void DispSoulText(bool is_disp = true) {
		labelSouls.gameObject.SetActive(is_disp);
	}

} // classPVPFangMedalManager
