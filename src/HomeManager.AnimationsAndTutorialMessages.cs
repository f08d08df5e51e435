/*
 * Runs several home-screen flows: the stamina-recovery prompt, gacha and merge result animations,
 * and the fairy-dialog tutorial scripts. Each gacha flow loads a prefab under _panelRoot, picks an
 * animation clip from mode and rarity, keeps the instance in PanelGachaPlay, and uses timers to
 * hide and then reveal the result dialogs; ClosePanelGachaPlay tears this down and, during the
 * tutorial, moves on to the next message. The merge flow builds a hidden MergePlayManager panel in
 * _mergeObj, and a coroutine loads each monster in turn before it chooses a clip from the success
 * rate and the limit-break flag. The tutorial coroutines clear fairyDialog, queue localized lines
 * and a raw "OPEN:" entry, then call Play; some also change tutorial state such as
 * home_tutorial_next, isTutorial or the equipped fangs.
 */
using UnityEngine;
using System.Collections;
using PellevoLib.CS;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public partial class HomeManager : MonoSingleton<HomeManager>
{
	#region WebViewからの要求

	/// <summary>
	/// スタミナ回復ダイアログを開ける
	/// </summary>
	public void OpenStaminaRecoveryDialog()
	{
        SoundManager.PlaySE("button_on");
        // The >= test also treats a stamina value above the maximum as full, so no recovery prompt
        // is shown in that case.
        if (user.StaminaNow >= user.StaminaMax)
		{
			OpenResultDialog("スタミナ満タン", "スタミナが満タンの為、\n回復する必要がありません。", false);
		}
		else
		{
			// スタミナ回復
			CommonDialog.Instance.Open2(
				StringManager.GetString("System:RESTORE_STAMINA_TITLE"),
				StringManager.GetString("System:RESTORE_STAMINA"),
				(n) =>
				{
					// The button index is 0 for the first label passed to Open2 (はい); any other
					// index is treated as a refusal.
					if (n == 0) {
                        RecoverStaminaDialog();
					}
					else {
                        // A refusal only shows a FiveRocks placement; casting the null callback to
                        // Action<bool> fixes which parameter type the null is passed as.
                        FiveRocksUnity.PlacementManager.Show("RestoreStaminaCanceled", (System.Action<bool>)null);
					}
				},
				"はい", "いいえ", null);

		}
	}


	/// <summary>
	/// スタミナ満タンのため回復できないダイアログを開ける
	/// </summary>
	public void OpenNoStaminaMaxDialog()
	{
		_noStaminaMaxDialog.SetActive(true);
	}

    /// <summary>
    /// The mode decides the clip family: mode above 0 uses the premium clips and mode 0 or below
    /// uses the normal ones. Example: mode 1 with rarity 5 and force_gold false draws
    /// Random.Range(0, 100), an integer from 0 to 99; 51–99 (49 values) plays Premium3 and 0–50 (51
    /// values) plays Premium2. Mode 0 with rarity 3 plays Normal2.
    /// </summary>
    public void makeGachaPlay(int mode, MonsterFang fang, bool force_gold = false)
    {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");

        Vector3 v_pos = new Vector3(0, 0, 0);
        GameObject asset = (GameObject)Resources.Load("Home/Panel(07_GachaAnime)");
        GameObject bullet = (GameObject)Instantiate(asset, v_pos, Quaternion.identity);
        // Setting transform.parent keeps the world position, so the local position and scale are
        // reset afterwards to place the panel at the parent's origin at unit scale.
        bullet.transform.parent = _panelRoot.transform;
        bullet.transform.localPosition = v_pos;
        bullet.transform.localScale = new Vector3(1, 1, 1);
        bullet.GetComponent<GachaAnimeManager>().SetMode(mode);
        bullet.GetComponent<GachaAnimeManager>().SetFang(fang);

        string anime_name = string.Empty;
        if (mode > 0)
        {
            if (fang.Rarity >= 5)
            {
                if (force_gold == true) {
                    anime_name = "AnimationGachaPremium2";
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 100) > 50)
                    {
                        anime_name = "AnimationGachaPremium3";
                    }
                    else
                    {
                        anime_name = "AnimationGachaPremium2";
                    }
                }
            }
            else
            {
                anime_name = "AnimationGachaPremium1";
            }
        }
        else 
        {
            if (fang.Rarity >= 3)
            {
                anime_name = "AnimationGachaNormal2";
            }
            else
            {
                anime_name = "AnimationGachaNormal1";
            }
        }
        // The clip name must exist on the child "01_AnimationGacha"; the same name is used again
        // below to read the clip length.
        bullet.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().Play(anime_name);
        PanelGachaPlay = bullet;

        DialogMonsterDetail.transform.FindChild("MonsterDetail").gameObject.GetComponent<MonsterDetailManager>().Open(fang, 1);
        DialogMonsterDetail.SetActive(true);
        // The detail dialog is filled and activated now but held at zero scale so it stays
        // invisible until playSEGachaResult restores its scale.
        DialogMonsterDetail.transform.localScale = Vector3.zero;
        // The rarity is kept in a field because playSEGachaResult runs later through Invoke and
        // takes no arguments.
        gacha_fang_rarity = fang.Rarity;

        float anime_time = bullet.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().GetClip(anime_name).length;
        // The clip length drives two timers: the panel is destroyed when the clip ends, and the
        // result is revealed one second earlier.
        Destroy(bullet, anime_time);
        // Invoke finds the method by its string name, so renaming playSEGachaResult would silently
        // stop the reveal.
        Invoke("playSEGachaResult", anime_time - 1);
    }

    private void playSEGachaResult()
    {
        DialogMonsterDetail.transform.localScale = Vector3.one;
        DialogMonsterDetail.SetActive(true);
        // Integer division groups the rarities in pairs: rarity 1–2 gives "gachaRarity1", 3–4
        // gives "gachaRarity2", and 5–6 gives "gachaRarity3".
        SoundManager.PlaySE("gachaRarity" + ((gacha_fang_rarity + 1) / 2));
        DialogMonsterDetail.transform.FindChild("MonsterDetail").gameObject.GetComponent<Animation>().Play();
        particleAppear.gameObject.SetActive(true);
        particleAppear.Play();
    }

    /// <summary>
    /// Ticket draws always pass mode 0 and choose from three clips: rarity 5 and above plays
    /// Ticket3, rarity 3–4 plays Ticket2, and anything lower plays Ticket1. The reveal timing
    /// matches makeGachaPlay.
    /// </summary>
    public void makeGachaTicketPlay(MonsterFang fang)
    {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");

        Vector3 v_pos = Vector3.zero;
        GameObject asset = (GameObject)Resources.Load("Home/Panel(07_GachaAnimeTicket)");
        GameObject bullet = (GameObject)Instantiate(asset, v_pos, Quaternion.identity);
        bullet.transform.parent = _panelRoot.transform;
        bullet.transform.localPosition = v_pos;
        bullet.transform.localScale = Vector3.one;
        bullet.GetComponent<GachaAnimeManager>().SetMode(0);
        bullet.GetComponent<GachaAnimeManager>().SetFang(fang);

        string anime_name = string.Empty;
        if (fang.Rarity >= 5)
        {
            anime_name = "AnimationGachaTicket3";
        }
        else if (fang.Rarity >= 3)
        {
            anime_name = "AnimationGachaTicket2";
        }
        else
        {
            anime_name = "AnimationGachaTicket1";
        }
        bullet.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().Play(anime_name);
        PanelGachaPlay = bullet;

        DialogMonsterDetail.transform.FindChild("MonsterDetail").gameObject.GetComponent<MonsterDetailManager>().Open(fang, 1);
        DialogMonsterDetail.SetActive(true);
        DialogMonsterDetail.transform.localScale = Vector3.zero;
        gacha_fang_rarity = fang.Rarity;

        float anime_time = bullet.transform.FindChild("01_AnimationGacha").gameObject.GetComponent<Animation>().GetClip(anime_name).length;
        Destroy(bullet, anime_time);
        Invoke("playSEGachaResult", anime_time - 1);
    }

    /// <summary>
    /// A multi-draw fixes its timing instead of reading a clip length: result sprites are made
    /// after 2 seconds, the dialog begins opening after 3, and the animation panel is destroyed
    /// after 5.
    /// </summary>
    public void makeGachaPlay10(int mode, JToken fangs)
    {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");

        GameObject asset = (GameObject)Resources.Load("Home/Panel(07_GachaAnimex10)");
        GameObject bullet = (GameObject)Instantiate(asset);
        bullet.transform.parent = _panelRoot.transform;
        bullet.transform.localPosition = Vector3.zero;
        bullet.transform.localScale = Vector3.one;

        Destroy(bullet, 5);

        bullet.GetComponent<GachaAnimeManager>().SetMode(mode);

        // Each result advances this light-ball position by 0.1 from 0.66, so the first three balls
        // get 0.66, 0.76 and 0.86.
        float ball_color_pos = 0.66f;
        int count = 0;
        // fangs must be a JArray; any other JToken kind makes this cast throw before anything is
        // set up.
        bool one_gacha = ((JArray)fangs).Count == 1;
        foreach (JToken fang_token in fangs)
        {
            MonsterFang fang = JsonUtil.Deserialize<MonsterFang>(fang_token);

            // All sprite coroutines start in this frame with the same 2-second wait, so the slots
            // fill together; count is the slot index, and index 10 (an eleventh result) is flagged
            // in makeResultFangSprite.
            StartCoroutine(makeResultFangSprite(count, one_gacha, fang, 2f));
            bullet.GetComponent<GachaAnimeManager>().SetLightBall(ball_color_pos, fang);

            count++;
            ball_color_pos += 0.1f;
        }

        PanelGachaPlay = bullet;

        DialogGacha10Result.SetActive(true);
        // The extra eleventh slot is enabled only for mode 1.
        DialogGacha10Result.GetComponent<FangGetResultManager>().SetActiveFang11thObject(mode == 1);
        Invoke("startOpenFang", 3);
    }
    /// <summary>
    /// For each present, the first stack item takes priority, then the first fang, and otherwise
    /// gold, emerald or scale in that order. A present with none of these still gets a light ball
    /// and advances the slot index, which leaves its slot without a sprite.
    /// </summary>
    public void makeGachaPlayByPresent10(int mode, UserData.PresentCommandResult[] presents)
    {
        SoundManager.StopBGM();
        SoundManager.PlaySE("gachaplay");

        GameObject asset = (GameObject)Resources.Load("Home/Panel(07_GachaAnimex10)");
        GameObject bullet = (GameObject)Instantiate(asset);
        bullet.transform.parent = _panelRoot.transform;
        bullet.transform.localPosition = Vector3.zero;
        bullet.transform.localScale = Vector3.one;

        Destroy(bullet, 5);

        bullet.GetComponent<GachaAnimeManager>().SetMode(mode);

        float ball_color_pos = 0.66f;
        int count = 0;
        bool one_gacha = presents.Length == 1;

        foreach (UserData.PresentCommandResult present in presents)
        {
            if (present.Action.StackItems.Count > 0)
            {
                UserData.PresentStackItem stackItem = present.Action.StackItems[0];

                StartCoroutine(makeResultStackItemSprite(count, one_gacha, stackItem, 2f));
                // Items and currencies pass a null fang to SetLightBall; only fang results pass
                // the drawn fang.
                bullet.GetComponent<GachaAnimeManager>().SetLightBall(ball_color_pos, null);
            }
            else if (present.Fangs.Count > 0)
            {
                MonsterFang fang = present.Fangs[0];

                StartCoroutine(makeResultFangSprite(count, one_gacha, fang, 2f));
                bullet.GetComponent<GachaAnimeManager>().SetLightBall(ball_color_pos, fang);
            }
            else
            {
                if (present.Action.Gold > 0)
                {
                    StartCoroutine(makeResultGoldSprite(count, one_gacha, present.Action.Gold, 2f));
                }
                else if (present.Action.Emerald > 0)
                {
                    StartCoroutine(makeResultEmeraldSprite(count, one_gacha, present.Action.Emerald, 2f));
                }
                else if (present.Action.Scale > 0)
                {
                    StartCoroutine(makeResultScaleSprite(count, one_gacha, present.Action.Scale, 2f));
                }

                bullet.GetComponent<GachaAnimeManager>().SetLightBall(ball_color_pos, null);
            }

            count++;
            ball_color_pos += 0.1f;
        }

        PanelGachaPlay = bullet;

        DialogGacha10Result.SetActive(true);
        DialogGacha10Result.GetComponent<FangGetResultManager>().SetActiveFang11thObject(mode == 1);
        Invoke("startOpenFang", 3);
    }
    /// <summary>
    /// The last argument is true only when one result is being shown, and make_no == 10 marks the
    /// eleventh slot.
    /// </summary>
    private IEnumerator makeResultFangSprite(int make_no, bool disp_one, MonsterFang fang, float wait)
    {
        yield return new WaitForSeconds(wait);

        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultFangSprite(make_no, fang, make_no == 10, disp_one);
    }
    private IEnumerator makeResultStackItemSprite(int make_no, bool disp_one, UserData.PresentStackItem stackitem, float wait)
    {
        yield return new WaitForSeconds(wait);

        // A stack item is passed with amount 0 and an empty sprite name, while the currency
        // variants below pass a null item together with an amount and a fixed sprite name.
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItemSprite(make_no, disp_one, stackitem, 0, string.Empty);
    }
    private IEnumerator makeResultGoldSprite(int make_no, bool disp_one, int getgold, float wait)
    {
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItemSprite(make_no, disp_one, null, getgold, "mc_item_gold");
    }
    private IEnumerator makeResultEmeraldSprite(int make_no, bool disp_one, int getemerald, float wait)
    {
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItemSprite(make_no, disp_one, null, getemerald, "mc_item_emerald");
    }
    private IEnumerator makeResultScaleSprite(int make_no, bool disp_one, int getscale, float wait)
    {
        yield return new WaitForSeconds(wait);
        DialogGacha10Result.GetComponent<FangGetResultManager>().MakeResultStackItemSprite(make_no, disp_one, null, getscale, "mc_item_scale01");
    }
    /// <summary>
    /// Runs by name through Invoke, 3 seconds after a multi-draw starts, which is after the
    /// 2-second sprite coroutines have run.
    /// </summary>
    private void startOpenFang()
    {
        DialogGacha10Result.GetComponent<FangGetResultManager>().StartOpenFang();
    }

    public void ClosePanelGachaPlay()
    {
        // PanelGachaPlay may already have been destroyed by its timer; in either case the
        // reference is cleared so the closed panel is not reused.
        Destroy(PanelGachaPlay);
        PanelGachaPlay = null;

        // During the tutorial the gacha panel stays hidden and the flow continues to message 4;
        // otherwise the gacha panel is shown again.
        if (isTutorial == true) {
			panelGacha.SetActive(false);
			windowBack.StartFadeOut();
			clearTutorialFilter();
			StartCoroutine(dispTutorialMessage4());
		}
		else {
            panelGacha.SetActive(true);
		}

        now_gacha_play = false;

        // Restores the home music that was stopped when the gacha animation began.
        SoundManager.PlayBGM("bgm_home");
    }

    /// <summary>
    /// The panel is created inactive and given the before and after values at once; it stays hidden
    /// until startMerge has loaded every monster model.
    /// </summary>
    public void makeMergePlay(MonsterFang oldFang, MonsterFang newFang, List<MonsterFang> mergedFangs, float success_rate, bool is_limit_break, bool is_skill_success)
    {
        SetActiveAnchorUI(false);
        SoundManager.StopBGM();
        Time.timeScale = 0.0f;

        Vector3 v_pos = new Vector3(0, 0, 0);
        GameObject asset = (GameObject)Resources.Load("Home/Panel(31_MergeAnimeBase)");
        GameObject bullet = (GameObject)Instantiate(asset, v_pos, Quaternion.identity);
        bullet.transform.parent = _panelRoot.transform;
        bullet.transform.localPosition = v_pos;
        bullet.transform.localScale = new Vector3(1, 1, 1);
        bullet.SetActive(false);
        bullet.GetComponent<MergePlayManager>().SetSuccess(success_rate);
        bullet.GetComponent<MergePlayManager>().SetBeforeParam(oldFang);
        bullet.GetComponent<MergePlayManager>().SetAfterParam(newFang);
        bullet.GetComponent<MergePlayManager>().SetLevel(oldFang.Level , oldFang.ExpRate, newFang.Level , newFang.ExpRate , is_skill_success);
        if (_monsterManager.IsChangeJewel == true)
        {
            bullet.GetComponent<MergePlayManager>().is_jewel_change = true;
        }
        _mergeObj = bullet;

        Time.timeScale = 1.0f;

        // Loading and clip choice run in a coroutine because each LoadMonster call has to finish
        // before the next one starts.
        StartCoroutine(startMerge(oldFang, mergedFangs, success_rate, is_limit_break));
    }

    private IEnumerator startMerge(MonsterFang oldFang, List<MonsterFang> mergedFangs, float success_rate, bool is_limit_break)
    {
        _mergeObj.GetComponent<MergePlayManager>().LoadMonster(oldFang.EnemyNo);
        // Waits one frame at a time until the loader reports it is idle; only one monster is
        // loaded at a time.
        while (_mergeObj.GetComponent<MergePlayManager>().IsLoading == true)
        {
            yield return 0;
        }
        foreach (MonsterFang fang in mergedFangs)
        {
            // Null entries are skipped for loading, but the full list, nulls included, is still
            // passed to SetMonster.
            if (fang != null)
            {
                _mergeObj.GetComponent<MergePlayManager>().LoadMonster(fang.EnemyNo);
                while (_mergeObj.GetComponent<MergePlayManager>().IsLoading == true)
                {
                    yield return 0;
                }
            }
        }
        
        _mergeObj.GetComponent<MergePlayManager>().SetMonster(oldFang.EnemyNo, mergedFangs);
        // A short delay after SetMonster before the panel becomes visible.
        yield return new WaitForSeconds(0.2f);
        _mergeObj.SetActive(true);

        // Limit breaks use clips 4–6 and play the limitbreak sound; other merges use clips 1–3.
        // Rates of 2.0 or more take the highest clip, 1.5 up to 2.0 the middle one, and lower
        // rates the lowest. Example: a normal merge at 1.7 plays Short2.
        if (is_limit_break)
        {
            Invoke("playSE_limitbreak", 0);
            if (success_rate >= 2.0f)
            {
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort6");
            }
            else if (success_rate >= 1.5f)
            {
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort5");
            }
            else
            {
                _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort4");
            }
        }
        else if (success_rate >= 2.0f)
        {
            _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort3");
        }
        else if (success_rate >= 1.5f)
        {
            _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort2");
        }
        else
        {
            _mergeObj.transform.FindChild("MergeAnimeBase").gameObject.GetComponent<Animation>().Play("AnimationMergeBaseShort1");
        }
    }

    private void playSE_limitbreak()
    {
        SoundManager.PlaySE("limitbreak");
    }

    public void PlayFangParticle()
    {
        _particleFangAppear.Play();
    }

    public void PlayGachaParticle()
    {
        _particleGachaAppear.Play();
    }

    /// <summary>
    /// target is not range-checked, so an index outside filterTutorial throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetTutorialFilter(int target)
    {
        filterTutorial[target].SetActive(true);
    }

    /// <summary>
    /// Hides every filter, whichever ones SetTutorialFilter turned on.
    /// </summary>
    private void clearTutorialFilter()
    {
        for (int count = 0; count < filterTutorial.Length; count++)
        {
            filterTutorial[count].SetActive(false);
        }
    }

    /// <summary>
    /// StartCoroutine runs the body up to the first yield at once, so the whole message queue is
    /// built and played in the calling frame. The trailing yield only ends the coroutine.
    /// </summary>
    private IEnumerator dispTutorialMessageDS1()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = true;
        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F201"));
        fairyDialog.AddMessage(StringManager.GetString("F202"));
        fairyDialog.AddMessage(StringManager.GetString("F203"));
        fairyDialog.AddMessage(StringManager.GetString("F204"));
        fairyDialog.AddMessage(StringManager.GetString("F205"));
        fairyDialog.AddMessage(StringManager.GetString("F206"));
        fairyDialog.AddMessage(StringManager.GetString("F207"));
        
        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    private IEnumerator dispTutorialMessageDS2()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = true;
        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F211"));
        fairyDialog.AddMessage(StringManager.GetString("F21101"));
        fairyDialog.AddMessage(StringManager.GetString("F212"));

        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    private IEnumerator dispTutorialMessageDS3()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = true;
        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F221"));
        fairyDialog.AddMessage(StringManager.GetString("F22101"));
		fairyDialog.AddMessage(StringManager.GetString("F222"));

		fairyDialog.Play(false, false, true);

		yield return 0;
    }

    private IEnumerator dispTutorialMessageDS4()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = true;
        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F231"));
        fairyDialog.AddMessage(StringManager.GetString("F23101"));
        fairyDialog.AddMessage(StringManager.GetString("F232"));

        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    /// <summary>
    /// Unlike DS1–DS4, this opens with IsOpenTutorial false and waits 0.1 seconds before touching
    /// the dialog. The loop is inclusive, so 258–260 adds three looked-up lines.
    /// </summary>
    private IEnumerator dispTutorialMessageDS5()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		for( int no = 258; no <= 260; no++ ) {
			fairyDialog.AddMessage(StringManager.GetString("Tutorial:F"+no));
		}

		// "OPEN:" entries are queued as raw text, not looked up through StringManager.
		fairyDialog.AddMessage("OPEN:Tutorial:T261");
		
		fairyDialog.Play(false, false, true);

		home_tutorial_next = 0;

		// Clears the first three equip slots, so EquipFangs must have at least three entries.
		Singleton<UserData>.Instance.EquipFangs[0] = null;
		Singleton<UserData>.Instance.EquipFangs[1] = null;
		Singleton<UserData>.Instance.EquipFangs[2] = null;

		yield return 0;
	}
	private IEnumerator dispTutorialMessageDS5_2()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		// The inclusive range 262–265 queues four lines, and home_tutorial_next is then reset to 0
		// as in DS5.
		for( int no = 262; no <= 265; no++ ) {
			fairyDialog.AddMessage(StringManager.GetString("Tutorial:F"+no));
		}

		fairyDialog.AddMessage("OPEN:Tutorial:T266");
		
		fairyDialog.Play(false, false, true);

		home_tutorial_next = 0;
    }

	private IEnumerator dispTutorialMessageDS5_3()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		// The range 267–279 queues thirteen lines, and this is the only message step here that
		// sets home_tutorial_next to 54.
		for( int no = 267; no <= 279; no++ ) {
			fairyDialog.AddMessage(StringManager.GetString("Tutorial:F"+no));
		}

		fairyDialog.AddMessage("OPEN:Tutorial:T280");
		
		fairyDialog.Play(false, false, true);

		home_tutorial_next = 54;
    }

	private IEnumerator dispTutorialMessageDS5_4()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		for( int no = 281; no <= 281; no++ ) {
			fairyDialog.AddMessage(StringManager.GetString("Tutorial:F"+no));
		}

		fairyDialog.AddMessage("OPEN:Tutorial:T282");
		
		fairyDialog.Play(false, false, true);
    }

	/// <summary>
	/// Here IsOpenTutorial is set back to true; the range 283–288 queues six lines before the open
	/// command.
	/// </summary>
	private IEnumerator dispTutorialMessageDS5_5()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = true;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		for( int no = 283; no <= 288; no++ ) {
			fairyDialog.AddMessage(StringManager.GetString("Tutorial:F"+no));
		}

		fairyDialog.AddMessage("OPEN:Tutorial:T288");
		
		fairyDialog.Play(false, false, true);
    }

    /// <summary>
    /// The first yield delays the whole step by one frame before the tutorial flag is set.
    /// </summary>
    private IEnumerator dispTutorialMessage1()
    {
		yield return 0;

		fairyDialog.IsTutorial = true;

		// The grant goes onto the user object, and the tracking calls that follow send the new
		// totals and the same 5 and 500 as event values, so any change to an amount must also
		// change the matching TrackEvent value.
		user.Emerald += 5;
        user.Gold += 500;

        FiveRocksHelper.Emerald(user.Emerald);
        FiveRocks.TrackEvent("emerald", "tutorial", string.Empty, string.Empty, 5);
        FiveRocksHelper.Gold(user.Gold);
        FiveRocks.TrackEvent("gold", "tutorial", string.Empty, string.Empty, 500);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F14"));
        fairyDialog.AddMessage(StringManager.GetString("F15"));
		fairyDialog.AddMessage(StringManager.GetString("F16"));
        fairyDialog.AddMessage(StringManager.GetString("F17"));
        fairyDialog.AddMessage(StringManager.GetString("F18"));
        fairyDialog.AddMessage("OPEN:T07");

        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    /// <summary>
    /// This step leaves IsTutorial and IsOpenTutorial as the previous step set them.
    /// </summary>
    private IEnumerator dispTutorialMessage2()
    {
        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F19"));
        fairyDialog.AddMessage(StringManager.GetString("F20"));
        fairyDialog.AddMessage("OPEN:T08");

        fairyDialog.Play(false, false, true);
    }

    /// <summary>
    /// Queues only the open command, with no text, and plays it at once without the 0.1-second
    /// wait.
    /// </summary>
    private IEnumerator dispTutorialMessage3()
    {
		fairyDialog.ClearMessage();
        fairyDialog.AddMessage("OPEN:T09");

        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    private IEnumerator dispTutorialMessage4()
    {
        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F23"));
        fairyDialog.AddMessage(StringManager.GetString("F24"));
        fairyDialog.AddMessage(StringManager.GetString("F25"));
        fairyDialog.AddMessage(StringManager.GetString("F26"));
        fairyDialog.AddMessage(StringManager.GetString("F27"));
        fairyDialog.AddMessage(StringManager.GetString("F28"));
        fairyDialog.AddMessage(StringManager.GetString("F29"));
        fairyDialog.AddMessage(StringManager.GetString("F30"));
        fairyDialog.AddMessage("OPEN:T10");

        fairyDialog.Play(false, false, true);
    }

    private IEnumerator dispTutorialMessage5()
    {
        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F31"));
        fairyDialog.AddMessage(StringManager.GetString("F32"));
        fairyDialog.AddMessage(StringManager.GetString("F33"));
        fairyDialog.AddMessage(StringManager.GetString("F34"));
        fairyDialog.AddMessage("OPEN:T11");

        fairyDialog.Play(false, false, true);
    }

    private IEnumerator dispTutorialMessage6()
    {
        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F35"));
        fairyDialog.AddMessage(StringManager.GetString("F36"));
        fairyDialog.AddMessage(StringManager.GetString("F37"));
        fairyDialog.AddMessage("OPEN:T12");

        fairyDialog.Play(false, false, true);
    }

    private IEnumerator dispTutorialMessage7()
    {
        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F38"));
        fairyDialog.AddMessage(StringManager.GetString("F39"));
        fairyDialog.AddMessage("OPEN:T13");

        fairyDialog.Play(false, false, true);
    }

    private IEnumerator dispTutorialMessage8()
    {
		fairyDialog.ClearMessage();
        fairyDialog.AddMessage("OPEN:T14");

        fairyDialog.Play(false, false, true);

		yield return 0;
    }

    private IEnumerator dispTutorialMessage9()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F40"));
        fairyDialog.AddMessage(StringManager.GetString("F41"));
        fairyDialog.AddMessage(StringManager.GetString("F42"));
        fairyDialog.AddMessage(StringManager.GetString("F43"));
        fairyDialog.AddMessage(StringManager.GetString("F4301"));
        fairyDialog.AddMessage(StringManager.GetString("F4302"));
        fairyDialog.AddMessage("OPEN:T15");

        fairyDialog.Play(false, false, true);
    }

    /// <summary>
    /// Ends the tutorial: the window backdrop fades out and isTutorial is cleared before the final
    /// line plays, so later calls to ClosePanelGachaPlay take the normal branch.
    /// </summary>
    private IEnumerator dispTutorialMessage10()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

        yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();
        fairyDialog.AddMessage(StringManager.GetString("F44"));
        fairyDialog.AddMessage(StringManager.GetString("F45"));
        fairyDialog.AddMessage(StringManager.GetString("F46"));
        fairyDialog.AddMessage(StringManager.GetString("F47"));
        fairyDialog.AddMessage(StringManager.GetString("Tutorial:F500"));

		windowBack.StartFadeOut();

		isTutorial = false;

		fairyDialog.Play(false, false, true);
    }

	/// <summary>
	/// Shows only the closing tutorial line and changes no tutorial state besides the dialog flags.
	/// </summary>
	private IEnumerator dispTutorialMessage11()
    {
        fairyDialog.IsTutorial = true;
        fairyDialog.IsOpenTutorial = false;

		yield return new WaitForSeconds(0.1f);

        fairyDialog.ClearMessage();

		fairyDialog.AddMessage(StringManager.GetString("Tutorial:F500"));

		fairyDialog.Play(false, false, true);
	}

	#endregion
}
