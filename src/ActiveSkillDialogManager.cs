/*
 * Shows the active-skill dialog for one equipped fang and works out that skill's target area.
 * OnEnable scales the dialog in, hides the action-button popup and registers OnClose for the
 * Android back key. OnClose removes that entry, clears the scope grid, restores the popup, and
 * deactivates the dialog once the reverse scale tween has run. OnHidden and OnShow slide the
 * dialog out of the way or back, hiding or restoring the message window with it. SetMonsterSkill
 * fills the labels and containers from the fang stored in UserData and the player's equipped fang,
 * then returns the skill's scope path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RogueLib;
using PLAYER = RogueLib.PLAYER;

public class ActiveSkillDialogManager : MonoBehaviour {

	public UILabel labelSkillName;
	public UILabel labelSkillDescrpt;
	public UILabel labelSkillTurn;
	public UILabel labelSkillLevel;

	public GameObject containerUse;
	public GameObject containerInfo;
	public GameObject objPopupActionButton;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs each time the dialog object is activated, so one back-key entry is pushed for each
	/// showing, and OnClose pops it.
	/// </summary>
	void OnEnable()
	{
		this.transform.FindChild("Dialog").GetComponent<TweenScale>().PlayForward();
		objPopupActionButton.SetActive( false );
		AndroidBackKeyManager.Push( gameObject , "OnClose" );
	}
	/// <summary>
	/// Undoes the side effects of showing the dialog: the skill-scope guide grid and the hidden
	/// action-button popup.
	/// </summary>
	public void OnDeactive()
	{
		MonoSingleton<GuideGridManager>.Instance.ClearSkillScopeGrid();
		objPopupActionButton.SetActive( true );
	}
	public void OnClose()
	{
		AndroidBackKeyManager.Pop();
		OnDeactive();
		StartCoroutine( closeDialog() );
	}

	public void OnHidden()
	{
		gameObject.GetComponent<TweenPosition>().PlayForward();
		// Scaling to zero hides the message window without deactivating it; OnShow restores it by
		// setting the scale back to one.
		MonoSingleton<GameManager>.instance.messageWindow.transform.localScale = Vector3.zero;


	}

	public void OnShow()
	{
		gameObject.GetComponent<TweenPosition>().PlayReverse();
		MonoSingleton<GameManager>.instance.messageWindow.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Waits for the tween's own duration so the dialog finishes shrinking before its object is
	/// deactivated, which would otherwise cut the animation short.
	/// </summary>
	IEnumerator closeDialog()
	{
		SoundManager.PlaySE("cancel");
		this.transform.FindChild("Dialog").GetComponent<TweenScale>().PlayReverse();

		yield return new WaitForSeconds(this.transform.FindChild("Dialog").GetComponent<TweenScale>().duration);

		gameObject.SetActive(false);
	}


	/// <summary>
	/// fang_no is 1-based, so slot 1 reads index 0 of both EquipFangs and equippedFangs. Returns
	/// null when the slot has no fang or the fang has no skill.
	/// </summary>
	public List<POINT> SetMonsterSkill(int fang_no)
	{
		MonsterFang fang = Singleton<UserData>.Instance.EquipFangs[fang_no-1];
		PLAYER.FANG[] equip_fang = PlayerManager.Instance.playerClass.equippedFangs;
		bool activeSkilllSilence = PlayerManager.Instance.playerClass.silenceRateCount > 0;

		
		if( fang != null )
		{
			this.labelSkillName.text = fang.Skill == null ? string.Empty : fang.Skill.Name;
			if( fang.Skill == null )
			{
				labelSkillDescrpt.text = string.Empty;
				labelSkillTurn.text = string.Empty;
			}
			else
			{
				// A bursted equipped fang shows the burst description, and the same flag selects
				// BurstParam below.
				if(equip_fang[fang_no-1].bursted)
				{
					labelSkillDescrpt.text = fang.Skill.BurstDesc;
				}
				else
				{
					labelSkillDescrpt.text = fang.Skill.Desc;
				}
				labelSkillTurn.text = string.Empty + fang.Skill.GetTurn( fang.SkillLevel );
			}
			labelSkillLevel.text = string.Empty + fang.SkillLevel;
		}
		else
		{
			this.labelSkillName.text = string.Empty;
			this.labelSkillDescrpt.text = string.Empty;
			this.labelSkillTurn.text = string.Empty;
			this.labelSkillLevel.text = string.Empty;
		}

		// The use and info containers change only when the equipped fang has a skill; otherwise
		// they keep whatever state the last showing left.
		if( equip_fang[fang_no-1] != null && equip_fang[fang_no-1].fang.Skill != null )
		{
			if( equip_fang[fang_no-1].skillReady  )
			{
				// A ready skill still cannot be used while silenceRateCount is above zero; the
				// info label then shows a sealed-state message instead of the use button.
				if( activeSkilllSilence == true )
				{
					containerUse.SetActive(false);
					this.containerInfo.transform.FindChild("Label(RestTurn)").gameObject.GetComponent<UILabel>().text = "封印状態のため使用できません";
					containerInfo.SetActive(true);
				}else
				{
					containerUse.SetActive(true);
					containerInfo.SetActive(false);
				}
				
			}
			else
			{
				containerUse.SetActive(false);
				// The label appends the remaining skillCooldown, so a cooldown of 3 is shown as
				// the number of turns left until the skill is charged.
				this.containerInfo.transform.FindChild("Label(RestTurn)").gameObject.GetComponent<UILabel>().text = "チャージまで、あと " + equip_fang[fang_no-1].skillCooldown;
				containerInfo.SetActive(true);
			}
		}

		if( fang != null && fang.Skill != null )
		{
			string skillParam = fang.Skill.Param;
			if(equip_fang[fang_no-1].bursted)
			{
				skillParam = fang.Skill.BurstParam;
			}
			
			// The skill's JSON parameters build a Special aimed at enemies, and FindTargets,
			// called from the player's position and direction, fills Scope.Path.
			JObject skillProperty = JsonConvert.DeserializeObject<JObject>(skillParam);
			
			Special skill_special = SpecialUtil.CreateSpecialFromSkillJson(skillProperty,
			                                                               MapManager.Instance, 
			                                                               SpecialScope.TargetType.ENEMY,
			                                                               null);


			PlayerClass pClass = PlayerManager.Instance.playerClass;

			skill_special.Scope.FindTargets(pClass.position, pClass.direction, 255);

			// The element is reset to "NONE" on every call, so an element from an earlier skill
			// does not carry over when this skill's JSON has no "element" key.
			MonoSingleton<GameManager>.instance.useSkillElement = "NONE";
			if(skillProperty["element"] != null)
			{
				MonoSingleton<GameManager>.instance.useSkillElement = (string)skillProperty["element"];
			}

			return skill_special.Scope.Path;
		}
	
		return null;
	}
}
