/*
 * Runs the duel setup frame in normal or replay mode, chosen by OnFrameStart from the URL
 * parameter, and redraws the party on both start and activation. The start buttons go through
 * BeginPvp. A replay jumps straight to the PVP scene with the stored history, while a normal duel
 * runs the StartPvp coroutine, which waits for the party save and then the battle reply. GotoPvp
 * fills the shared PVPManagerParam before the scene load.
 */
using System.Collections;
using System.Linq;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using UniRx;
using UnityEngine;

/// <summary>
/// デュエルの準備画面。パーティを選んで対戦を始める。
/// "PvpReady?mode=replay" では Option.History の記録をリプレイする。
/// 対戦には DP を1使い、DP が無ければ回復を勧める。
/// </summary>
public class PvpReadyManager : MonoBehaviour, WindowManager.IFrameWindow {

	/// <summary>リプレイで開くときの引数（FrameOption.Param）</summary>
	public class Option {
		public PvpHistory History;
	}

	public FangButtonManager[] fangButtons = new FangButtonManager[0];
	public UILabel partyNoLabel;
	public UILabel costLabel;
	public UILabel braveLabel;
	public UILabel attackLabel;
	public UILabel hpLabel;
	public UILabel defenseLabel;
	public UILabel startButtonLabel;
	public UIButton leftButton;
	public UIButton rightButton;
	public UIButton RecordButton;
	public UIButton RecordNoMicButton;
	public UILabel LabelCantRec;
	public UIButton autoEquipButton;
	public UILabel confirmLabel;

	Option option;
	bool isReplay;

	UserPvp Pvp {
		get { return Singleton<UserData>.Instance.Pvp; }
	}

	public void OnFrameStart(FrameOption opt) {
		string mode;
		// A missing mode or any other value means a normal duel.
		isReplay = opt.urlParam.TryGetValue("mode", out mode) && mode == "replay";
		// option comes from an as cast and is read only on replay paths, by Redraw and
		// StartPvpReplay.
		option = opt.Param as Option;

		leftButton.gameObject.SetActive(!isReplay);
		rightButton.gameObject.SetActive(!isReplay);
		autoEquipButton.gameObject.SetActive(!isReplay);
		startButtonLabel.text = isReplay ? "リプレイ" : "デュエル開始";

		// Recording needs a recorder instance that reports support; otherwise the cannot-record
		// label replaces both record buttons.
		var canRecord = LobiRecManager.Instance != null && LobiRecManager.Instance.IsSupported();
		RecordButton.gameObject.SetActive(canRecord);
		RecordNoMicButton.gameObject.SetActive(canRecord);
		LabelCantRec.gameObject.SetActive(!canRecord);
		Redraw();
	}

	public void OnFrameActivate() {
		var home = MonoSingleton<HomeManager>.instance;
		home.updateHeader(isReplay ? "リプレイ" : "デュエル準備");
		home.informationManager.gameObject.SetActive(false);
		home.labelGuide.text = isReplay ? "リプレイを開始してください" : "デュエルに出すパーティを選んでください";
		home.PlayBgm("bgm_pvp_home01");
		Redraw();
	}

	public void OnFrameDeactivate() {}
	public void OnFrameFinish() {}

	public void OnLeftClick() {
		ChangeParty(-1);
	}

	public void OnRightClick() {
		ChangeParty(1);
	}

	public void OnBattleClick() {
		BeginPvp(PVPManagerParamRecordMode.None);
	}

	public void OnRecordClick() {
		BeginPvp(PVPManagerParamRecordMode.Record);
	}

	public void OnRecordNoMicClick() {
		BeginPvp(PVPManagerParamRecordMode.RecordNoMic);
	}

	/// <summary>
	/// 今のパーティを、能力（HP・攻撃・防御の合計）の高いファングから順に埋めて保存する
	/// </summary>
	public void OnAutoEquipClick() {
		SoundManager.PlaySE("button_on");
		var pvp = Pvp;
		// Keeps at most PartyMax ids, so owning fewer fangs gives a shorter party. The ordering is
		// stable, so tied fangs keep their order in Fangs.
		pvp.Parties[pvp.CurrentParty] = Singleton<UserData>.Instance.Fangs
			.OrderByDescending(f => f.Hp + f.Attack + f.Defense)
			.Take(UserPvp.PartyMax)
			.Select(f => f.Id)
			.ToArray();
		pvp.SaveParty().Subscribe(_ => Redraw());
	}

	/// <summary>
	/// 今のパーティを保存して対戦を申し込み、届いた対戦でPVPシーンへ移る
	/// </summary>
	public IEnumerator StartPvp(PVPManagerParamRecordMode recordMode) {
		var pvp = Pvp;
		// With no DP left, nothing is saved or requested.
		if (pvp.DpNow <= 0) {
			ConfirmRestoreDp();
			yield break;
		}
		var saved = false;
		// Polls a flag set by the save reply, so the battle request follows the saved party.
		pvp.SaveParty().Subscribe(_ => saved = true);
		while (!saved) {
			yield return null;
		}

		JToken battle = null;
		var request = new JObject();
		request["current_party"] = pvp.CurrentParty;
		// The reply callback fills battle, and the loop below waits one frame at a time until it
		// does.
		WebApiManager.Instance.Request("pvp/battle", request, (JToken res) => battle = res);
		while (battle == null) {
			yield return null;
		}
		GotoPvp(PVPManagerParamMode.Battle, JsonUtil.Deserialize<PvpHistory>(battle["history"]), recordMode);
	}

	public void StartPvpReplay(PVPManagerParamRecordMode recordMode) {
		GotoPvp(PVPManagerParamMode.Replay, option.History, recordMode);
	}

	/// <summary>
	/// エメラルドで DP を満タンにするか尋ねる
	/// </summary>
	public void ConfirmRestoreDp() {
		CommonDialog.Instance.Open2("DP不足", "DPがありません。\nエメラルドを使ってDPを回復しますか？", n => {
			// Only choice 0 sends the restore request.
			if (n != 0) {
				return;
			}
			WebApiManager.Instance.Request("shop/restore_dp", new JObject(), (JToken res) => {
				// The reply updates the user data before Redraw, so the new DP count shows.
				Singleton<UserData>.Instance.Update(res);
				Redraw();
			});
		}, "はい", "いいえ");
	}

	void BeginPvp(PVPManagerParamRecordMode recordMode) {
		SoundManager.PlaySE("button_on");
		if (isReplay) {
			StartPvpReplay(recordMode);
		} else {
			StartCoroutine(StartPvp(recordMode));
		}
	}

	void ChangeParty(int step) {
		SoundManager.PlaySE("button_on");
		var pvp = Pvp;
		// Adding PartyMax keeps the sum non-negative before the modulo. With PartyMax 3, party 0
		// stepping -1 gives (0 - 1 + 3) % 3 = 2, and party 2 stepping +1 gives 0.
		pvp.CurrentParty = (pvp.CurrentParty + step + UserPvp.PartyMax) % UserPvp.PartyMax;
		Redraw();
	}

	void GotoPvp(PVPManagerParamMode mode, PvpHistory history, PVPManagerParamRecordMode recordMode) {
		var param = PVPManagerParam.Instance;
		param.Mode = mode;
		param.History = history;
		param.RecordMode = recordMode;
		param.BoutsCount = 1;
		var changeScene = MonoSingleton<HomeManager>.instance.changeScene;
		// BGM stops and the transition object shows before the PVP scene starts loading.
		SoundManager.StopBGM(0);
		changeScene.gameObject.SetActive(true);
		changeScene.StartLoadScene("05_Pvp", true);
	}

	/// <summary>
	/// パーティのファングと合計の能力を出す
	/// </summary>
	void Redraw() {
		MonsterFang[] party;
		if (isReplay) {
			// Replay leaves the party number blank and does not touch the DP label.
			party = option.History.Data.Users[0].Fangs.ToArray();
			partyNoLabel.text = string.Empty;
		} else {
			party = Pvp.GetParty(Pvp.CurrentParty);
			partyNoLabel.text = "パーティ" + (Pvp.CurrentParty + 1);
			confirmLabel.text = "DP " + Pvp.DpNow + "/" + UserPvp.DpMax;
		}
		for (int i = 0; i < fangButtons.Length; i++) {
			fangButtons[i].fang = (i < party.Length) ? party[i] : null;
		}
		// Null slots are skipped, so an empty party shows 0 in every total.
		var fangs = party.Where(f => f != null).ToList();
		costLabel.text = fangs.Sum(f => f.Cost).ToString();
		braveLabel.text = fangs.Sum(f => f.BraveGuage).ToString();
		attackLabel.text = fangs.Sum(f => f.Attack).ToString();
		hpLabel.text = fangs.Sum(f => f.Hp).ToString();
		defenseLabel.text = fangs.Sum(f => f.Defense).ToString();
	}
}
