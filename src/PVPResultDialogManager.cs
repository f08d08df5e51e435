/*
 * Plays the end-of-battle PvP sequence. SetResult reads the old and new grade and points from the
 * PVPManager, splits the change into one stage per grade crossed, activates the dialog and starts
 * DispResultMainGauge. That coroutine animates each stage on the rank bar and shows a rank up or
 * down panel. It then shows any ranking event dialogs and the first reward given through SetEvents
 * and SetRewards, and builds the fang plates with their experience animations. It ends by showing
 * the battle reward and the next buttons, while Reset hides the dialog and destroys the plates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PellevoLib.CS;
using UniRx;

public class PVPResultDialogManager : MonoBehaviour {

	public UILabel			labelWinLose;
	public UILabel			labelMessage;

	public UILabel			labelRankText;
	public UILabel			labelRankPoint;
	public UIProgressBar	barPointPlus;
	public UIProgressBar	barPointMinus;

	public GameObject		fangPlateBase;

	public GameObject		dialogReward;
	public UILabel			labelRewardText;
	public GameObject		objWin;
	public GameObject		objLose;
	public GameObject		objConfetti;

	private List<GameObject> fangPlates = new List<GameObject>();

	private string			battle_name;
	private int				old_grade;
	private int				old_point;
	private int				new_grade;
	private int				new_point;
	private int				plus_point;
	/// <summary>
	/// These three arrays hold one entry per grade stage. The animation uses Mathf.Abs(old_grade -
	/// new_grade) + 1 entries, so a change of up to 63 grades fits.
	/// </summary>
	private int[] 			fromPoint = new int[64];
	private int[] 			toPoint = new int[64];
	private int[] 			nowGrade = new int[64];

	private bool			is_disp_reward;

	public GameObject		buttonsNext;

	private int				plus_gauge;
	private int				now_point;
	private int				now_grade;
	private int				disp_counter;

	private GameObject		objMVPLabel;

	private UserData.Present[] pvp_rewards;
	private PvpLeagueRanking[] pvp_events;

	// Use this for initialization
	void Start () {
		is_disp_reward = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	private GameObject ShowRankUp(){
		GameObject prefabRankResult = Resources.Load("Result/Panel(PVPRankUp)") as GameObject;
		GameObject rankResultUp = Instantiate( prefabRankResult ) as GameObject;
		// The panel is attached two levels up rather than under this dialog, and is centred at
		// unit scale.
		rankResultUp.transform.parent = transform.parent.parent;
		rankResultUp.transform.localPosition = Vector3.zero;
		rankResultUp.transform.localScale = Vector3.one;
		rankResultUp.SetActive(true);

		rankResultUp.transform.FindChild("Container/Container(Text)/Label(Text)").gameObject.GetComponent<UILabel>().text
			= "[ffaa00]"+PvpGrade.List[new_grade].Name+"[FFFFFF]に\nランクアップ！";

		var newHistory = Singleton<PVPManagerParam>.Instance.History;
		// The reward row keeps its label only on a first promotion; otherwise the whole row is
		// hidden.
		if (newHistory.Data.IsFirstPromote)
			rankResultUp.transform.FindChild ("Container/Container(Reward)/Label(RewardText)").gameObject.GetComponent<UILabel> ().text = PvpGrade.List [new_grade].RewardDesc;
		else
			rankResultUp.transform.FindChild ("Container/Container(Reward)").gameObject.SetActive (false);

		SoundManager.PlaySE ("playerLevelup");
		SoundManager.PlaySEdeley ("yousei_32_rankup", 2.0f);

		return rankResultUp;
	}

	private GameObject ShowRankDown(){
		GameObject prefabRankResult = Resources.Load("Result/Panel(PVPRankDown)") as GameObject;
		GameObject rankResultDown = Instantiate( prefabRankResult ) as GameObject;
		rankResultDown.transform.parent = transform.parent.parent;
		rankResultDown.transform.localPosition = Vector3.zero;
		rankResultDown.transform.localScale = Vector3.one;
		rankResultDown.SetActive(true);

		rankResultDown.transform.FindChild("Container/Container(Text)/Label(Text)").gameObject.GetComponent<UILabel>().text
			= "[ffaa00]"+PvpGrade.List[new_grade].Name+"[FFFFFF]に\nランクダウン…";

		SoundManager.PlaySEdeley ("yousei_37_rankdown", 1.0f);

		return rankResultDown;
	}

	private void ShowReward(){
		// Only Start clears is_disp_reward, so the reward text, dialog and sound appear at most
		// once per component. An empty or null description shows nothing.
		if( is_disp_reward == true ){
			return ;
		}
		is_disp_reward = true;

		PVPManager pvp = (PVPManager)GameManager.Instance;
		UserData.PresentCommand reward = pvp.BattleReward;

		if( reward != null ){
			string rewardText = reward.ToDescriptionString(true);
			if( string.IsNullOrEmpty(rewardText) == false ){
				labelRewardText.text = rewardText + "\nをゲット！";
				dialogReward.SetActive(true);
				SoundManager.PlaySE("getCoin");
			}
		}
	}

	public void SetResult(bool is_win){
		PVPManager pvp = (PVPManager)GameManager.Instance;

		dialogReward.SetActive(false);

		objWin.SetActive(is_win);
		objLose.SetActive(!is_win);
		objConfetti.SetActive(is_win);

		battle_name = pvp.GetBattleName();
		old_grade = pvp.GetOldGrade();
		old_point = pvp.GetOldPoint();
		new_grade = pvp.GetNewGrade();
		new_point = pvp.GetNewPoint();

		// This is the total number of points moved across grades. Example rank up: the old grade
		// is at 80 with PromotePoint 100, and the new grade is at 20, one grade higher, giving
		// (100 - 80) + 20 = 40. Each further grade crossed adds its full PromotePoint, and a rank
		// down sums DepromotePoint values the same way.
		if( old_grade == new_grade ){
			plus_point = new_point - old_point;
		}else{
			if( new_grade > old_grade ){
				//ランクアップ
				for( int i=old_grade ; i<new_grade ; i++ ){
					if( i == old_grade ){
						plus_point += PvpGrade.List[i].PromotePoint - old_point;
					}else{
						plus_point += PvpGrade.List[i].PromotePoint;
					}
				}
				plus_point += new_point;
			}else{
				//ランクダウン
				for( int i=old_grade ; i>new_grade ; i-- ){
					if( i == old_grade ){
						plus_point += PvpGrade.List[i].DepromotePoint - old_point;
					}else{
						plus_point += PvpGrade.List[i].DepromotePoint;
					}
				}
				plus_point += new_point;
			}
		}
		if( is_win == true ){
			labelMessage.text = battle_name + "に勝利しました！";
		}else{
			labelMessage.text = battle_name + "に敗北しました…。";
		}
		labelRankText.text = PvpGrade.List[old_grade].Name;

		// Builds the stages that DispResultMainGauge animates. Example rank up from grade 2 at 80
		// to grade 4 at 30: stage 0 runs from 80 to grade 2's PromotePoint, stage 1 runs from 0 to
		// grade 3's PromotePoint, and stage 2 runs from 0 to 30 in grade 4.
		if( old_grade == new_grade ){
			fromPoint[0] = old_point;
			toPoint[0] = new_point;
			nowGrade[0] = old_grade;
		}else{
			if( old_grade < new_grade ){
				//ランクアップ表示
				for( int i = 0 ; i <= (new_grade - old_grade) ; i++ )
				{
					if( i == 0 ){
						fromPoint[i] = old_point;
						toPoint[i] = PvpGrade.List[old_grade].PromotePoint;
						nowGrade[i] = old_grade;
					}else if( (old_grade+i) == new_grade ){
						fromPoint[i] = 0;
						toPoint[i] = new_point;
						nowGrade[i] = new_grade;
					}else{
						fromPoint[i] = 0;
						toPoint[i] = PvpGrade.List[old_grade+i].PromotePoint;
						nowGrade[i] = old_grade+i;
					}
				}
			}else{
				//ランクダウン
				for( int i = 0 ; i <= (old_grade - new_grade) ; i++ )
				{
					if( i == 0 ){
						fromPoint[i] = old_point;
						toPoint[i] = PvpGrade.List[old_grade].DepromotePoint;
						nowGrade[i] = old_grade;
					}else if( (old_grade-i) == new_grade ){
						// The final rank-down stage starts at the lower grade's PromotePoint and
						// counts down to new_point.
						fromPoint[i] = PvpGrade.List[new_grade].PromotePoint;
						toPoint[i] = new_point;
						nowGrade[i] = new_grade;
					}else{
						fromPoint[i] = 0;
						toPoint[i] = PvpGrade.List[old_grade-i].DepromotePoint;
						nowGrade[i] = old_grade-i;
					}
				}
			}
		}
		// A PromotePoint of 10000 or more is treated as uncapped: only the point count is shown
		// and the bar is emptied. Otherwise the bar shows 1 minus the points' position between
		// DepromotePoint and PromotePoint. With bounds of 50 and 150 and 100 points, that is 1 -
		// 50/100 = 0.5.
		if( PvpGrade.List[nowGrade[0]].PromotePoint < 10000 ){
			labelRankPoint.text = string.Empty + fromPoint[0] + "/" + PvpGrade.List[nowGrade[0]].PromotePoint;
			float plusGaugeMax = PvpGrade.List[nowGrade[0]].PromotePoint - PvpGrade.List[nowGrade[0]].DepromotePoint;
			float plusGauge = fromPoint[0] - PvpGrade.List[nowGrade[0]].DepromotePoint;
			// With a DepromotePoint of 0, the range is taken as -PromotePoint to PromotePoint,
			// which is twice PromotePoint wide.
			if( PvpGrade.List[nowGrade[0]].DepromotePoint == 0 ){
				plusGaugeMax = PvpGrade.List[nowGrade[0]].PromotePoint * 2;
				plusGauge = now_point + PvpGrade.List[nowGrade[0]].PromotePoint;
			}
			barPointPlus.value = 1 - (((float)plusGauge / plusGaugeMax));
		}else{
			labelRankPoint.text = string.Empty + fromPoint[0];
			barPointPlus.value = 0;
		}

		// The object must be active before StartCoroutine, because Unity cannot start a coroutine
		// on an inactive GameObject.
		gameObject.SetActive(true);

		StartCoroutine(DispResultMainGauge(0.5f));
	}

	private void dispFangIconList(){
		// Only party 1 is listed; each member's fang data comes from GetOldFang and GetNewFang by
		// fang id.
		List<RoguePVP.Character> characters = RogueLib.PVPEngine.characters.FindInParty(1);

		long mvp_fang_id = ((PVPManager)GameManager.GetInstance()).mvp_fang_id;

		// cnt advances for every character, including ones skipped for missing fang data, so each
		// plate keeps its party slot's position and delay.
		int cnt=0;

		foreach( RoguePVP.Character chara in characters ){
			MonsterFang oldFang = ((PVPManager)GameManager.Instance).GetOldFang(chara.fang.Id);
			MonsterFang newFang = ((PVPManager)GameManager.Instance).GetNewFang(chara.fang.Id);

			if( oldFang != null && newFang != null ){
				GameObject platesBase = Instantiate( fangPlateBase ) as GameObject;
				platesBase.transform.parent = fangPlateBase.transform.parent;
				platesBase.transform.localScale = Vector3.one;
				// Each plate is cloned from the template and stacked 90 units lower per slot, and
				// its fade-in starts 0.1 s later per slot.
				platesBase.transform.localPosition = new Vector3(0,-90*cnt,0);

				TweenAlpha tweenAlpha = platesBase.GetComponent<TweenAlpha>();
				tweenAlpha.delay= 0.1f * (float)cnt;

				platesBase.SetActive(true);
				fangPlates.Add(platesBase);

				UISprite sprite = platesBase.transform.FindChild("Sprite(Base)/FangMedal").gameObject.GetComponent<UISprite>();

				string spriteName =  "fang_icon_"+oldFang.CardId;
				UIAtlas atlas = FangIconManager.Instance.GetAtlas(spriteName);

				if (atlas != null) {
					sprite.atlas = atlas;
					sprite.spriteName = spriteName;
				}

				Transform sprBack = sprite.gameObject.transform.FindChild("Sprite(Back)");
				if (sprBack != null) {
					sprBack.gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(oldFang.Property, oldFang.Rarity);
				}

				UILabel name = platesBase.transform.FindChild("Label(Name)").gameObject.GetComponent<UILabel>();
				if( name != null ){
					name.text = oldFang.Name;
				}

				UILabel level = platesBase.transform.FindChild("Sprite(Level)/Label(Level)").gameObject.GetComponent<UILabel>();
				if( level != null ){
					level.text = string.Empty + oldFang.Level;
				}

				{
					var newHistory = Singleton<PVPManagerParam>.Instance.History;
					// The MVP marker needs both a History.Winner of 0 and a matching fang id.
					// DispMVP reveals it half a second later with a sound.
					if( newHistory.Winner == 0 && mvp_fang_id == chara.fang.Id ){
						GameObject label = platesBase.transform.FindChild("Sprite(Base)/FangMedal/Label(MVP)").gameObject;
						if (label != null){
							objMVPLabel = label;
						}
						Invoke("DispMVP",0.5f);
					}
				}

				UILabel exp = platesBase.transform.FindChild("ExpGauge/Label(exp)").gameObject.GetComponent<UILabel>();
				UIProgressBar	progressBar = platesBase.transform.FindChild("ExpGauge").gameObject.GetComponent<UIProgressBar>();
				UIProgressBarAnimation	progressBarAnim = platesBase.transform.FindChild("ExpGauge").gameObject.GetComponent<UIProgressBarAnimation>();
				if( exp != null && progressBar != null ){
					// At maximum level the bar is full and no animation is queued.
					if( oldFang.Level >= oldFang.MaxLevel ){
						exp.text = "Lv最大";
						progressBar.value = 1.0f;
					}else{
						// Experience is shown relative to the current level, as (Exp -
						// ExpCurLevel) over (ExpNextLevel - ExpCurLevel). Example: 120 exp in a
						// level spanning 100 to 200 gives 20/100 and a bar of 0.2.
						progressBar.value = (float)(oldFang.Exp - oldFang.ExpCurLevel)/(float)(oldFang.ExpNextLevel - oldFang.ExpCurLevel);
						progressBarAnim.SetLabelLevel(level);
						progressBarAnim.SetLabelValue(exp);
						exp.text = string.Empty + (oldFang.Exp - oldFang.ExpCurLevel) + "/" + (oldFang.ExpNextLevel - oldFang.ExpCurLevel);
						if( newFang.Level == oldFang.Level ){
							var anim = new UIProgressBarAnimation.barAnimation();
							anim.from = oldFang.Exp - oldFang.ExpCurLevel;
							anim.to = newFang.Exp - newFang.ExpCurLevel;
							anim.threshold = newFang.ExpNextLevel - newFang.ExpCurLevel;
							anim.level = newFang.Level;
							progressBarAnim.AddAnimation(anim);
						}else{
							var anim = new UIProgressBarAnimation.barAnimation();
							anim.from = oldFang.Exp - oldFang.ExpCurLevel;
							anim.to = oldFang.ExpNextLevel - oldFang.ExpCurLevel;
							anim.threshold = oldFang.ExpNextLevel - oldFang.ExpCurLevel;
							anim.level = oldFang.Level;
							progressBarAnim.AddAnimation(anim);
							var animLvUp = new UIProgressBarAnimation.barAnimation();
							GameObject label = platesBase.transform.FindChild("ExpGauge/Label(Levelup)").gameObject;
							GameObject obj_new_anim = GameObject.Instantiate(label) as GameObject;
							
							obj_new_anim.transform.parent = label.transform.parent;
							obj_new_anim.transform.localScale = new Vector3(1,0,1);
							obj_new_anim.transform.localPosition = Vector3.zero;
							animLvUp.obj_anim = obj_new_anim;
							progressBarAnim.AddAnimation(animLvUp);
							var anim2 = new UIProgressBarAnimation.barAnimation();
							anim2.from = 0;
							anim2.to = newFang.Exp - newFang.ExpCurLevel;
							anim2.threshold = newFang.ExpNextLevel - newFang.ExpCurLevel;
							anim2.level = newFang.Level;
							progressBarAnim.AddAnimation(anim2);
						}
						// Bars start at 0.5 s, plus 0.1 s per slot, matching the plate fade.
						progressBarAnim.StartAnimation(0.1f * cnt + 0.5f);
					}
				}
			}
			cnt++;
		}

	}
	/// <summary>
	/// Deactivating the object also stops DispResultMainGauge if it is still running. The plates
	/// are destroyed so the next SetResult builds fresh ones.
	/// </summary>
	public void	Reset(){
		this.gameObject.SetActive(false);

		foreach (GameObject obj in fangPlates) {
			Destroy(obj);
		}
		fangPlates.Clear ();
	}

	private IEnumerator DispResultMainGauge(float wait){
		// The next buttons stay hidden until the whole sequence finishes.
		buttonsNext.SetActive(false);
		yield return new WaitForSeconds(wait);

		float startTime = Time.time;
		float moveTime = 0.5f;
		GameObject obj_modal = null;
		int cnt=0;
		for (; cnt < (Mathf.Abs (old_grade - new_grade) + 1); cnt++) {
			now_point = fromPoint [cnt];
			int nowGoal = PvpGrade.List [nowGrade [cnt]].PromotePoint;

			while (toPoint [cnt] != now_point) {
				// ratio is the time since startTime over 0.5 s, clamped to 1, so now_point reaches
				// toPoint exactly and the loop ends. Example: going from 80 to 100, after 0.25 s
				// ratio is 0.5, giving 90.
				float ratio = ((float)(Time.time - startTime) / (float)moveTime);
				if (ratio > 1)
					ratio = 1;

				now_point = fromPoint [cnt] + (int)((toPoint [cnt] - fromPoint [cnt]) * ratio);
				if( PvpGrade.List[nowGrade[0]].PromotePoint < 10000 ){
					labelRankPoint.text = string.Empty + now_point + "/" + nowGoal;
					float plusGaugeMax = nowGoal - PvpGrade.List[nowGrade[cnt]].DepromotePoint;
					float plusGauge = now_point - PvpGrade.List[nowGrade[cnt]].DepromotePoint;
					if( PvpGrade.List[nowGrade[cnt]].DepromotePoint == 0 ){
						plusGaugeMax = nowGoal * 2;
						plusGauge = now_point + nowGoal;
					}
					barPointPlus.value = 1 - ((float)plusGauge / plusGaugeMax);
				}else{
					labelRankPoint.text = string.Empty + now_point;
					barPointPlus.value = 0;
				}
				yield return 0;
			}
		}
		
		if( new_grade > old_grade ){
			obj_modal = ShowRankUp();
		}else if( new_grade < old_grade ){
			obj_modal = ShowRankDown();
		}
		labelRankText.text = PvpGrade.List[new_grade].Name;

		yield return 0;

		//ランクアップが出ている間
		while(true){
			if (obj_modal == null || !obj_modal.activeInHierarchy)
				break;
			yield return 0;
		}

		//達成したポイントを表示
		if (this.pvp_events != null && this.pvp_events.Length > 0) {
			foreach( var e in this.pvp_events) {
				// The event is copied so the subscription callback, which runs once ShowModal has
				// loaded the dialog, keeps this iteration's event.
				var event_test = e;
				startTime = Time.time;
				moveTime = 0.2f;
				while(startTime + moveTime > Time.time){
					yield return 0;
				}

				GameObject objDialog = null;
				// loaded stays true until the callback runs, so the wait below cannot end before
				// the dialog exists. It then ends when the dialog is destroyed or hidden.
				bool loaded = true;
				WindowManager.ShowModal("Panel(PVPResult)").Subscribe(obj =>
				                        {
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.zero;
					obj.GetComponent<DialogPvpEventsManager>().SetEvent(event_test);

					objDialog = obj;
					loaded = false;
				});
				yield return 0;

				while(true){
					if (!loaded && (objDialog == null || !objDialog.activeInHierarchy))
						break;
					yield return 0;
				}
			}
		}

		// Only the first reward in the array is shown.
		if (this.pvp_rewards != null && this.pvp_rewards.Length > 0) {
			startTime = Time.time;
			moveTime = 0.2f;
			while(startTime + moveTime > Time.time){
				yield return 0;
			}

			GameObject objDialog = null;
			bool loaded = true;
			WindowManager.ShowModal("PvpResultReward").Subscribe(obj =>
			                        {
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.zero;
				obj.GetComponent<DialogRewardManager>().SetReward(pvp_rewards[0]);

				objDialog = obj;
				loaded = false;
			});
			yield return 0;

			while(true){
				if (!loaded && (objDialog == null || !objDialog.activeInHierarchy))
					break;
				yield return 0;
			}
		}

		//ランキング達成のものが表示されてから少し待つ
		startTime = Time.time;
		moveTime = 0.5f;
		while(startTime + moveTime > Time.time){
			yield return 0;
		}

		dispFangIconList();
		startTime = Time.time;
		moveTime = 1.2f;
		while(startTime + moveTime > Time.time){
			yield return 0;
		}

		// The cast assumes the current GameManager is a PVPManager, as in SetResult.
		PVPManager instance = ((PVPManager)GameManager.Instance);
		instance.StopLobiCapture();
		yield return 0;

		startTime = Time.time;
		moveTime = 1.0f;
		while(startTime + moveTime > Time.time){
			yield return 0;
		}

		ShowReward();
		buttonsNext.SetActive(true);
	}

	/// <summary>
	/// dispFangIconList invokes this by name. The sound plays even if no label was found.
	/// </summary>
	private void DispMVP(){
		SoundManager.PlaySE("criticalHit");
		if( objMVPLabel != null ){
			objMVPLabel.SetActive(true);
		}
	}

	/// <summary>
	/// The rewards must be set before the coroutine reaches the reward step in order to be shown.
	/// SetEvents has the same timing for the event dialogs.
	/// </summary>
	public void SetRewards(UserData.Present[] rewards) {
		pvp_rewards = rewards;
	}

	public void SetEvents(PvpLeagueRanking[] events) {
		pvp_events = events;
	}
}
