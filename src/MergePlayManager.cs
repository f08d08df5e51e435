/*
 * Drives the merge result screen for a fang. The caller records the fang's stats before and after
 * the merge with SetBeforeParam and SetAfterParam, preloads monster models with LoadMonster,
 * places the base and feed monsters with SetMonster, then calls SetLevel and StartGauge. Update
 * then animates the experience bar level by level. Once that bar stops, Update animates the skill
 * experience bar, spawning level-up effects along the way. Close moves the screen on one step per
 * tap: it skips a running gauge, then a skill animation, then shows the jewel-change dialog if
 * flagged, and finally tears the screen down.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using RogueLib;
using PellevoLib.CS;
using FiveRocksUnity;
using UniRx;
using Newtonsoft.Json.Linq;

public class MergePlayManager : MonoBehaviour {
	public GameObject effectRoot = null;

	public GameObject magicCirclePrefab;
	public GameObject levelupPrefab;
	public GameObject skillLevelupPrefab;
	public GameObject parameterDialog;
	public GameObject feedPrefab;
	public GameObject feedResultPrefab;
	public UISprite baseMonster;
	public GameObject baseMonsterLimitBreak;
	public UISprite spriteSuccess = null;
	private int now_level;						//現在の表示レベル
	private int now_skill_level;				//現在の表示スキルレベル
	/// <summary>
	/// Skill progress shown on the bar, as a fraction of the current skill level's requirement;
	/// Update raises it by one per second and carries anything past 1.0 into the next level.
	/// </summary>
	private float now_skill_exp;

	private int achieveLevel;					//到達レベル
	private float achieveExprate = 0.3f;				//到達EXP

	public UILabel labelParamLevel;
	public UILabel labelParamHP;
	public UILabel labelParamAttack;
	public UILabel labelParamDefense;
	public UILabel labelParamExp;
	public UILabel labelParamSkillLevel;
	
	public UILabel labelPlusLevel;
	public UILabel labelPlusHP;
	public UILabel labelPlusAttack;
	public UILabel labelPlusDefense;
	public UILabel labelPlusSkillLevel;
	public UILabel labelFangSkillName;
	public UILabel labelFangSkillDesc;
	public UILabel labelMonsterSkillName;

	public UILabel labelStatusPlusHP;
	public UILabel labelStatusPlusAttack;
	public UILabel labelStatusPlusDefense;

	public float feed_init_rad = 340.0f;			//フィードを格納する半径
	public float feed_init_y_rate = 0.44f;			//フィードを格納するY方向のつぶれ
	public float feed_init_y_adjust = 14.0f;		//フィードを出現位置を下方向調整

	public UIProgressBar expBar;
	public UITripleProgressBar skillExpBar;

	public GameObject spriteSkillSuccess;


	private bool is_base_anime = false;
	private float baseAnimeDurationTime = 0.5f;			//xxx.x秒毎にアニメーション
	private float baseAnimeStartTime;			//前回の時間
	private string baseAnimeName = string.Empty;			//アニメPrefixで番号を付ける
	private int baseAnimeNo = 0;			//アニメ

	private bool is_gauge_anime = false;
	private bool is_skill_anime = false;
	private float gaugeAnimeDurationTime = 0.8f;			//xxx秒でゲージ全体が変化
	private float gaugeAnimeStartTime;			//前回の時間
	/// <summary>
	/// Target bar value for the current fill segment: 1.0 while levels are still being passed, then
	/// the final fraction set by UpdateLevelToLast or SetLevel.
	/// </summary>
	private float gaugeResultValue;
	private bool skillSuccess = false;

	// 宝石変更のダイアログを表示する
	public bool is_jewel_change = false;

	private int feedCount = 0;
	/// <summary>
	/// One slot per feed monster placed by makeFeedMonster, so at most five feeds fit; a sixth
	/// index throws IndexOutOfRangeException.
	/// </summary>
	private GameObject[] resultFeedObject = new GameObject[5];

	public GameObject resultMonster;
	public UISprite resultBaseObject;

	private GameObject enemyObject;
	private GameObject enemyObject2;
	/// <summary>
	/// Template objects per enemy number, filled by LoadMonster and cloned by SetMonster and
	/// makeFeedMonster; valid enemy numbers are 0 to 1023.
	/// </summary>
	private GameObject[] enemyPrefab = new GameObject[1024];
	
	/* ==========レベルアップ前==========*/
	private int before_level;
	private int before_maxlevel;
	private int before_hp;
	private int before_attack;
	private int before_defense;
	private int before_exp;
	private int before_skilllevel;
	private float before_skill_exp;
	private int before_plus_hp;
	private int before_plus_attack;
	private int before_plus_defense;

	private int before_skill_level_max;

	/* ==========レベルアップ後==========*/
	private int after_level;
	private int after_maxlevel;
	private int after_hp;
	private int after_attack;
	private int after_defense;
	private int after_exp;
	private int after_skilllevel;
	private float after_skill_exp;
	private int after_plus_hp;
	private int after_plus_attack;
	private int after_plus_defense;
	private string fskill_name = string.Empty;
	private string fskill_desc = string.Empty;

//========================================================================
	void Start()
	{

	}

//========================================================================
	void Update () 
	{
		//--------------------
		// ベースアニメ
		if (is_base_anime && ((baseAnimeStartTime+baseAnimeDurationTime) < Time.time)) 
		{
			// Alternates between frames 1 and 2 of the sprite prefix every baseAnimeDurationTime
			// seconds.
			baseAnimeNo = (baseAnimeNo==0)?(1):(0);
			baseAnimeStartTime = Time.time;
			resultBaseObject.spriteName = baseAnimeName + (baseAnimeNo+1);
		}
		//--------------------
		// EXPゲージアニメ
		if (is_gauge_anime)
		{
			// Each segment lasts gaugeAnimeDurationTime. When it ends, the shown level moves up
			// one, or the animation stops once achieveLevel is shown. Between ends the bar grows
			// linearly: with target 1.0 and 0.4 s of 0.8 s elapsed it shows 0.5.
			if ((gaugeAnimeStartTime+gaugeAnimeDurationTime) < Time.time)
			{
				// 最後
				if (now_level < achieveLevel)
				{
					now_level++;
					labelParamLevel.text = string.Empty + now_level;
					expBar.value = gaugeResultValue;
					MakeLevelupPrefab();

					gaugeAnimeStartTime = Time.time;
					// On the last level UpdateLevelToLast sets the final fraction as the target (0
					// at the level cap); intermediate levels fill to the top again.
					if (now_level == achieveLevel) {
						UpdateLevelToLast ();
					}else {

						gaugeResultValue = 1.0f;
					}
				}
				else
				{
					is_gauge_anime = false;
				}
			}
			else
			{
				//最終ゲージ計算
				expBar.value = gaugeResultValue * (Time.time-gaugeAnimeStartTime)/gaugeAnimeDurationTime;
			}

			// A fang at its level cap always shows a full bar, overriding the interpolation above.
			if (now_level >= after_maxlevel) {
				expBar.value = 1.0f;
			}
		}
		//--------------------
		// スキルEXPゲージアニメ
		else if(is_skill_anime)
		{
			// Runs only after the experience gauge has finished, because of the else-if. The
			// success sprite and its sound fire once, since the active check fails on later
			// frames.
			if (skillSuccess && ! spriteSkillSuccess.activeSelf) {
				SoundManager.PlaySE("criticalHit");

				spriteSkillSuccess.SetActive (true);
			}

			// One full skill level per second of animation.
			now_skill_exp += 1.0f * Time.deltaTime;
			// The end test runs before the carry-over below, and a skill already at its maximum
			// level stops at once. For example, going from level 2 at 0.5 to level 3 at 0.2, the
			// bar rolls over after about 0.5 s and stops about 0.2 s later.
			if ((now_skill_level >= after_skilllevel && now_skill_exp >= after_skill_exp) || now_skill_level >= before_skill_level_max) {
				// 全アニメ終了
				now_skill_level = after_skilllevel;
				now_skill_exp = after_skill_exp;
				is_skill_anime = false;
			}

			// Past 1.0 the excess carries into the next level and a skill level-up effect is
			// spawned, but never beyond the skill's maximum level.
			if (now_skill_exp > 1.0f && now_skill_level < before_skill_level_max) {
				now_skill_exp -= 1.0f;
				now_skill_level += 1;
				MakeSkillLevelupPrefab();
			}

			UpdateSkillGauge ();
		}
	}

	// スキルゲージ更新処理
	void UpdateSkillGauge ()
	{
		// A maximum of 0 means SetBeforeParam never saw a skill, so the level label and bar are
		// hidden.
		if (before_skill_level_max == 0) {
			labelParamSkillLevel.text = string.Empty;
			skillExpBar.alpha = 0.0f;
		} 
		else if (now_skill_level >= before_skill_level_max) {
			// At the cap the label reads the word for maximum in yellow, using an NGUI color tag,
			// and the bar is hidden.
			labelParamSkillLevel.text = "[FFFF00]" + "最大";
			skillExpBar.alpha = 0.0f;
		}
		else {
			labelParamSkillLevel.text = string.Empty + now_skill_level;
			skillExpBar.alpha = 1.0f;
		}

		skillExpBar.value = now_skill_exp;
	}

//========================================================================
	public void UpdateLevelToLast()
	{
		// 最大レベル
		if (after_level >= after_maxlevel) {
			// At the level cap the final fill target is 0 and no remaining experience is shown;
			// otherwise the bar ends at achieveExprate and the label shows the experience still
			// needed.
			gaugeResultValue = 0.0f;
			labelParamExp.text = string.Empty;
		} 
		else {
			gaugeResultValue = achieveExprate;
			labelParamExp.text = string.Empty + after_exp;
		}
		// Writes the final stats and shows the parameter dialog; called by Update on reaching the
		// last level and by Close when the gauge is skipped.
		labelParamLevel.text = string.Empty + after_level + "/" + after_maxlevel;
		labelParamHP.text = string.Empty + after_hp;
		labelParamAttack.text = string.Empty + after_attack;
		labelParamDefense.text = string.Empty + after_defense;

		// Bonus values appear as "(+n)" and are blank when zero or negative.
		labelStatusPlusHP.text = (after_plus_hp <= 0)?(""):("(+" + (after_plus_hp) + ")");
		labelStatusPlusAttack.text = (after_plus_attack <= 0)?(""):("(+" + (after_plus_attack) + ")");
		labelStatusPlusDefense.text = (after_plus_defense <= 0)?(""):("(+" + (after_plus_defense) + ")");

		parameterDialog.SetActive(true);
	}

//========================================================================
	public void Close()
	{
		// アニメ再生中は処理中断
		if (transform.FindChild ("MergeAnimeBase").gameObject.GetComponent<Animation> ().isPlaying == true) {
			// Taps are ignored while the Animation on the MergeAnimeBase child is still playing.
			return;
		}

		//フィードゲージ途中
		if (is_gauge_anime)
		{
			// Skipping jumps straight to the final level and stats. is_gauge_anime stays set, so
			// Update keeps interpolating toward the final target until the current segment
			// expires, then stops.
			now_level = achieveLevel;
			expBar.value = gaugeResultValue;
			UpdateLevelToLast();
		}
		else if(is_skill_anime)
		{
			// Snaps the skill bar to its final state; is_skill_anime stays set, so Update's end
			// test stops it on the next frame.
			now_skill_level = after_skilllevel;
			now_skill_exp = after_skill_exp;
			UpdateSkillGauge ();
		}
		// 宝石変更
		else if (is_jewel_change) {
			// The flag is cleared so the next tap takes the final branch.
			MakeDialogJewelChange ();
			is_jewel_change = false;

		}
		//終了
		else
		{
			// Final tap: reports the end of the merge to HomeManager and destroys the base monster
			// copy and this screen.
			HomeManager.instance.PushMonsterMergeEnd ();

			Destroy(enemyObject);
			Destroy(gameObject);
		}
		// Reached by every tap that passes the animation check.
		HomeManager.instance.SetActiveAnchorUI(true);
	}

	public void StartGauge()
	{
		// Setting both flags queues the skill animation behind the experience gauge, since Update
		// handles them as if/else-if.
		is_gauge_anime = true;
		is_skill_anime = true;
		gaugeAnimeStartTime = Time.time;
		// Shifts the start back so the interpolation resumes from the current bar. With a bar of
		// 0.25 and target 1.0, the start moves back 0.2 s and the bar continues at 0.25, reaching
		// 1.0 after another 0.6 s.
		gaugeAnimeStartTime -= gaugeAnimeDurationTime * expBar.value;
	}

	public void SetSuccess (float success_rate)
	{
		// A rate of 2.0 or more gives success_3, 1.5 up to 2.0 gives success_2, and anything lower
		// gives success_1; for example, 1.7 gives success_2.
		if (success_rate >= 2.0f) {
			spriteSuccess.spriteName = "success_3";
		} 
		else if (success_rate >= 1.5f) {
			spriteSuccess.spriteName = "success_2";
		} 
		else {
			spriteSuccess.spriteName = "success_1";
		}

		spriteSuccess.MakePixelPerfect();
	}


//========================================================================
	public void SetLevel(int base_level,float base_exprate,int achieve_level,float achieve_exprate,bool skill_success)
	{
		// Reads the before_* and after_* values, so SetBeforeParam and SetAfterParam must be
		// called first. Only an equal or higher achieve level sets now_level and the bar.
		achieveLevel = achieve_level;
		achieveExprate = achieve_exprate;

		// No level gained: the bar starts at base_exprate and fills toward achieve_exprate; a fang
		// already at its cap starts empty.
		if (base_level == achieve_level)
		{
			now_level = base_level;
			if (before_level >= before_maxlevel) {
				labelParamExp.text = string.Empty;
				expBar.value = 0.0f;
				gaugeResultValue = achieve_exprate;
			} 
			else {
				labelParamExp.text = string.Empty + after_exp;
				expBar.value = base_exprate;
				gaugeResultValue = achieve_exprate;
			}
		}
		//アニメ処理
		if (achieve_level > base_level)
		{
			if (before_level >= before_maxlevel) {
				labelParamExp.text = string.Empty;
				expBar.value = 0.0f;
				gaugeResultValue = 0.0f;
			}
			else {
				labelParamExp.text = string.Empty + before_exp;
				expBar.value = base_exprate;
				gaugeResultValue = 1.0f;
			}
			now_level = base_level;
		}

		// The skill bar always restarts from the pre-merge skill state.
		now_skill_level = before_skilllevel;
		now_skill_exp = before_skill_exp;
		skillSuccess = skill_success;
		UpdateSkillGauge ();

		// A base level at or above the new cap shows a full bar.
		if (base_level >= after_maxlevel) {
			expBar.value = 1.0f;
		}
	}


//========================================================================
	public void SetMonster (int base_no, List<MonsterFang> mergedFangs)
	{
		// Base numbers of 0 or less hide the base monster slot; otherwise the cached template for
		// base_no, loaded earlier by LoadMonster, is cloned twice.
		if (base_no > 0) {
			Vector3 v = new Vector3 (0, -40, 0);
			var ev = enemyPrefab [base_no];

			enemyObject = Instantiate (ev, v, Quaternion.identity) as GameObject;
			enemyObject.transform.parent = baseMonster.transform;
			enemyObject.transform.localPosition = v;
			enemyObject.transform.localScale = Vector3.one;
			enemyObject.GetComponent<EnemyManager> ().SetHomeMode ();
			enemyObject.GetComponent<EnemyManager> ().SetPauseImage (55);
			enemyObject.SetActive (true);

			// The second copy sits in the limit-break container, raised by the template's adjust
			// height instead of the fixed -40 offset.
			enemyObject2 = Instantiate (ev, v, Quaternion.identity) as GameObject;
			enemyObject2.transform.parent = baseMonsterLimitBreak.transform;
			enemyObject2.transform.localPosition = new Vector3(0.0f, ev.GetComponent<EnemyManager>().GetAdjustHeight(),0.0f);
			enemyObject2.transform.localScale = Vector3.one;
			enemyObject2.GetComponent<EnemyManager> ().SetHomeMode ();
			enemyObject2.GetComponent<EnemyManager> ().SetPauseImage (55);
			enemyObject2.SetActive (true);
		} else {
			baseMonster.gameObject.SetActive (false);
		}

		// Feeds are numbered from 0 in list order, and each gets a wait 0.2 s later than the one
		// before, starting at 1.5 s.
		feedCount = 0;
		foreach (MonsterFang f in mergedFangs) {
			makeFeedMonster (feedCount, f.EnemyNo, mergedFangs.Count, ((float)feedCount * 0.2f) + 1.5f);
			feedCount++;
		}
		SetBaseUpStart ();
	}


//========================================================================
	private void makeFeedMonster (int no, int enemy_no, int enemy_count, float wait)
	{
		float rad = feed_init_rad;
		float r = feed_init_y_rate;
		float adjust = feed_init_y_adjust;
		// Feeds are spread evenly round an ellipse starting at 60 degrees; 0.017453292 converts
		// degrees to radians. With three feeds, feed 0 sits at 60 degrees with x 170 and y about
		// 143.5, and feed 1 sits at 180 degrees with x -340 and y 14.
		float cc = 360.0f / enemy_count * no + 60.0f;

		float x = rad * Mathf.Cos(0.017453292f * cc);
		float y = rad * Mathf.Sin(0.017453292f * cc) * r + adjust;

		Vector3 v = new Vector3 (x, y, 0);

		GameObject obj = Instantiate (feedPrefab, v, Quaternion.identity) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = v;
		obj.transform.localScale = Vector3.one;

		obj.SetActive (true);

		resultFeedObject [no] = obj;


		// In the three-feed example, feed 0 keeps depth 45 and feed 1, with y 14, gets 65.
		int depth = 45;
		if (y < 15.0f) {
			depth = 65;		// ファングが下回っている場合は前に来るように
		}

		//モンスターを生成する
		Vector3 v2 = new Vector3 (0, -40, 0);
		var ev = enemyPrefab [enemy_no];

		var eo = Instantiate (ev, v2, Quaternion.identity) as GameObject;
		eo.transform.parent = obj.transform.FindChild ("Container(Feeds)/Feeds");		// Monsterが出るように
		eo.transform.localPosition = v2;
		eo.transform.localScale = Vector3.one;
		eo.GetComponent<EnemyManager> ().SetHomeMode ();
		eo.GetComponent<EnemyManager>().SetPauseImage(depth);

		eo.SetActive (true);


		// Both light sprites take depths just above the value passed to the feed monster so they
		// draw over it.
		obj.transform.FindChild("Container(Feeds)/FeedsLight(Vertical)").gameObject.GetComponent<UISprite>().depth = (depth+2);
		obj.transform.FindChild("Container(Feeds)/FeedsLight(Sphere)").gameObject.GetComponent<UISprite>().depth = (depth+3);


	}

	
//========================================================================
	//callbackSound
	public void PlayCollision()
	{
		SoundManager.PlaySE("mergecollision");
	}
	/// <summary>
	/// Also plays the collision sound, then places a magic circle at the origin of effectRoot.
	/// </summary>
	public void MakeMagicPrefab()
	{
		SoundManager.PlaySE("mergecollision");

		Vector3 v = new Vector3 (0, 0, 0);

		var mc = Instantiate (magicCirclePrefab, v, Quaternion.identity) as GameObject;
		mc.transform.parent = effectRoot.transform;
		mc.transform.localPosition = v;
		mc.transform.localScale = new Vector3 (1, 1, 1);
	}
	public void PlayGachaPlay()
	{
		SoundManager.PlaySE("gachaplay");
	}
	public void PlayResult()
	{
		SoundManager.PlaySE("mergeresult");
	}
	/// <summary>
	/// Spawns a level-up effect 500 units below centre that destroys itself after 2 s. A non-empty
	/// sp_name replaces its sprite, while the default keeps the prefab's own.
	/// </summary>
	public void MakeLevelupPrefab(string sp_name="")
	{
		SoundManager.PlaySE("playerLevelup");

		Vector3 v = new Vector3 (0, -500, 0);

		var go = Instantiate (levelupPrefab, v, Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = v;
		go.transform.localScale = Vector3.one;
		go.SetActive (true);
		Destroy (go, 2.0f);

		if (sp_name != string.Empty) {
			go.GetComponent<UISprite> ().spriteName = sp_name;
			go.GetComponent<UISprite> ().MakePixelPerfect ();
		}
	}

	/// <summary>
	/// Same effect as MakeLevelupPrefab, for skill levels, without the sprite override.
	/// </summary>
	public void MakeSkillLevelupPrefab()
	{
		SoundManager.PlaySE("skillLvUp");

		Vector3 v = new Vector3 (0, -500, 0);

		var go = Instantiate (skillLevelupPrefab, v, Quaternion.identity) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = v;
		go.transform.localScale = Vector3.one;
		go.SetActive (true);
		Destroy (go, 2.0f);
	}


//========================================================================
	public void SetBeforeParam(MonsterFang fang)
	{
		before_level = fang.Level;
		before_maxlevel = fang.MaxLevel;
		before_hp = fang.Hp;
		before_attack = fang.Attack;
		before_defense = fang.Defense;
		before_plus_hp = fang.PlusHp;
		before_plus_attack = fang.PlusAttack;
		before_plus_defense = fang.PlusDefense;


		// before_exp holds the experience still needed for the next level, never negative, and 0
		// at the level cap.
		if (before_level >= before_maxlevel) {
			before_exp = 0;
		} 
		else {
			before_exp = Math.Max(fang.ExpNextLevel - fang.Exp, 0);
		}

		// Without a skill these fields keep their previous values, so before_skill_level_max stays
		// 0 on a fresh component and the skill gauge is hidden.
		if (fang.Skill != null) {
			before_skilllevel = fang.SkillLevel;
			before_skill_level_max = fang.Skill.LevelMax;
			// Skill progress is stored as a fraction of the current level's requirement: SkillExp
			// 30 against a maximum of 120 gives 0.25.
			before_skill_exp = 1.0f * fang.SkillExp / fang.Skill.GetExpMax (fang.SkillLevel);

			fskill_name = fang.Skill.Name;
			fskill_desc = fang.Skill.Desc;
		}
	}

	public void SetAfterParam(MonsterFang fang)
	{
		after_level = fang.Level;
		after_maxlevel = fang.MaxLevel;
		after_hp = fang.Hp;
		after_attack = fang.Attack;
		after_defense = fang.Defense;
		after_plus_hp = fang.PlusHp;
		after_plus_attack = fang.PlusAttack;
		after_plus_defense = fang.PlusDefense;

		// No level-cap check here; the callers that display after_exp handle the cap case.
		after_exp = Math.Max(fang.ExpNextLevel - fang.Exp, 0);

		if (fang.Skill != null) {
			after_skilllevel = fang.SkillLevel;
			after_skill_exp = 1.0f * fang.SkillExp / fang.Skill.GetExpMax (fang.SkillLevel);
		}

		// A changed level cap empties the experience bar.
		if (after_maxlevel != before_maxlevel) {
			expBar.value = 0.0f;
		}
	}

	public void SetRotateFeed()
	{
		SoundManager.PlaySE("gachaplay");
	}

	public void SetBaseUpStart()
	{
		// No base-up sound during a limit-break merge.
		if (HomeManager.instance._monsterManager.IsLimitBreakMerge) {
			return;
		}

		SoundManager.PlaySE("mergeBaseUp");
	}

	public void SetBaseUpStop()
	{
		SoundManager.PlaySE("item_wall");
	}
	
	public void SetAnimateResultMonster()
	{
		// Starts the base monster moving and turns it to face south.
		enemyObject.GetComponent<EnemyManager>().SetStop(false);
		enemyObject.GetComponent<EnemyManager>().SetDirection(DIRECTION.SOUTH, false);

		// Shows the pre-merge stats, but with the post-merge level cap.
		labelParamLevel.text = string.Empty + before_level + "/" + after_maxlevel;
		labelParamHP.text = string.Empty + before_hp;
		labelParamAttack.text = string.Empty + before_attack;
		labelParamDefense.text = string.Empty + before_defense;

		// The skill bar shows pre-merge progress only when the fang has a skill name.
		skillExpBar.value = (fskill_name!=string.Empty)?before_skill_exp:0.0f;

		labelStatusPlusHP.text = (before_plus_hp <= 0)?(""):("(+" + (before_plus_hp) + ")");
		labelStatusPlusAttack.text = (before_plus_attack <= 0)?(""):("(+" + (before_plus_attack) + ")");
		labelStatusPlusDefense.text = (before_plus_defense <= 0)?(""):("(+" + (before_plus_defense) + ")");

		// With no levels to pass, the bonus values jump straight to their post-merge figures.
		if (now_level == achieveLevel) {
			labelStatusPlusHP.text = (after_plus_hp <= 0)?(""):("(+" + (after_plus_hp) + ")");
			labelStatusPlusAttack.text = (after_plus_attack <= 0)?(""):("(+" + (after_plus_attack) + ")");
			labelStatusPlusDefense.text = (after_plus_defense <= 0)?(""):("(+" + (after_plus_defense) + ")");
		}

		labelPlusHP.text = string.Empty;
		labelPlusAttack.text = string.Empty;
		labelPlusDefense.text = string.Empty;

		// Growth leaves out the change in bonus values. HP going from 100 to 130 with bonus going
		// from 10 to 15 gives 30 - 5 = 25, shown as +25; zero or less shows nothing.
		int diff_hp = (after_hp - before_hp) - (after_plus_hp - before_plus_hp);
		int diff_attack = (after_attack - before_attack) - (after_plus_attack - before_plus_attack);
		int diff_defense = (after_defense - before_defense) - (after_plus_defense - before_plus_defense);

		labelPlusHP.text = (diff_hp <= 0)?(""):("+" + diff_hp);
		labelPlusAttack.text = (diff_attack <= 0)?(""):("+" + diff_attack);
		labelPlusDefense.text = (diff_defense <= 0)?(""):("+" + diff_defense);

		labelFangSkillName.text = fskill_name;
		labelFangSkillDesc.text = fskill_desc;
	}

	/// <summary>
	/// True from a LoadMonster request until its callback runs, whether or not the load succeeded.
	/// </summary>
	public bool IsLoading = false;

	public void LoadMonster (int enemy_no)
	{
		// Each enemy number is loaded once; later calls return at once.
		if (enemyPrefab[enemy_no] != null) {
			return;
		}

		IsLoading = true;

		EnemyManager.LoadAsync (enemy_no, eo => {
			// A failed load leaves the slot empty, so a later call tries again.
			if (eo != null) {
				eo.GetComponent<EnemyManager> ().SetHomeMode ();

				eo.transform.parent = this.transform;
				// Kept under this object at zero scale as a hidden template for SetMonster and
				// makeFeedMonster to clone.
				eo.transform.localScale = Vector3.zero;
				eo.transform.localPosition = Vector3.zero;

				enemyPrefab [enemy_no] = eo;
			}

			IsLoading = false;
		});
	}


	public void MakeDialogJewelChange()
	{
        // Loads the dialog asynchronously from its resource path and opens it; results 0 and 1
        // take no further action.
        ResourceCache.CreateAsComponent<GenericDialog>("Home/DialogCompleteChangeJewel").Subscribe(dialog =>
		{
			dialog.Open().Subscribe(n =>
			{
				switch (n)
				{
					case 0:
					{
						break;
					}
					case 1:
					{    
						break;
					}
				}
			});
		});
    }
}
