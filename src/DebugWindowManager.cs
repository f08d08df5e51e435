/*
 * Backs a debug window. Its buttons change player state directly through PlayerManager, then
 * refresh the display through the GameManager that Awake finds by name. Opening is governed by the
 * "Dev" configuration condition. OnButtonOther builds nested DebugPanel menus whose callbacks
 * capture the menus and the chosen skill. Each choice closes its own panel before opening the next
 * one.
 */
using System.Linq;
using RogueLib;
using RogueLib.PLAYER;
using UnityEngine;

public class DebugWindowManager : MonoBehaviour
{
	private GameManager gm;
	
	void Awake ()
	{
		// GameObject.Find returns null when no object is named GameManager, and the GetComponent
		// call then throws; the refresh and floor handlers below need this to succeed.
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void Update ()
	{
	
	}
	
	public void OnOpen ()
	{
		// Both the sound and the activation sit in the callback, so whatever Configure.Condition
		// decides for "Dev" governs whether the window opens at all.
		Configure.Condition ("Dev", () => {
			SoundManager.PlaySE ("button_on");
			this.gameObject.SetActive (true);
		});
	}

	public void OnClose ()
	{
		SoundManager.PlaySE ("button_on");
		this.gameObject.SetActive (false);
	}

	public void OnButtonPlusHP ()
	{
		PlayerManager.Instance.playerClass.AddHitPoint (100);
		// UpdateStatusNow followed by UpdateStatus(0) is the refresh pair each stat handler runs
		// after changing a value.
		gm.UpdateStatusNow ();
		gm.UpdateStatus (0);
	}

	public void OnButtonPlusBP ()
	{
		PlayerManager.Instance.AddBurstPoint (200);
		gm.UpdateStatusNow ();
		gm.UpdateStatus (0);
	}

	public void OnButtonPlusTurn ()
	{
		// Adds 50 to satiety as a plain field write, with no player method involved.
		PlayerManager.Instance.playerClass.satiety += 50;
		gm.UpdateStatusNow ();
		gm.UpdateStatus (0);
	}

	public void OnButtonSkillON ()
	{
		// Empty (null) fang slots are skipped; every filled slot gets its cooldown reset to zero.
		foreach (var fang in PlayerManager.Instance.playerClass.equippedFangs) {
			if (fang != null)
				fang.skillCooldown = 0;
		}
	}

	public void OnButtonSkip ()
	{
		gm.StairDown ();
	}
	
	public void OnButtonReset ()
	{
		gm.StairReset();
	}

	public void OnButtonMuteki ()
	{
		var p = PlayerManager.Instance.playerClass;
		// Toggles invincibility. A player without it gets the Calculation.ContinuousState
		// duration, and one who has it gets it cleared; the status icons are refreshed in either
		// case.
		if (!p.IsInvincible)
			p.UpdateInvincible (Calculation.ContinuousState);
		else
			p.ClearInvincible ();
		gm._playerManager.UpdateStatusIcon (null);
	}
	
	public void OnButtonOther()
	{
		var menu1 = DebugPanel.Create ("ダンジョン", GameObject.Find ("Camera"));
		menu1.HistoryCount = 3;
		menu1.AddButton ("敵情報表示", () => {
			foreach (var e in RogueLib.EnemyManager.Instance.enemyClasses) {
				// Only enemies with positive hit points are logged.
				if (e.hitPoint > 0)
					Debug.Log (string.Format ("No: {0}, 名前:{1}, 敵ID:{2}, HP:{3}, 攻撃:{4}, 防御:{5} 金:{6} EXP:{7}",
						e.enemyNo, e.Name, e.excelId, e.hitPoint, e.attack, e.defense, e.gold, e.haveExperience));
			}
			menu1.Close();
		});
		menu1.AddButton ("千里眼（●ｖ●）", () => {
			// Three self-scoped skill definitions are passed inline with special types view_map,
			// view_enemy and view_item, then the map and item/trap displays are redrawn.
			PlayerManager.Instance.UseSkill ("{scope:\"self\", effect:{}, special:{type:\"view_map\"}}", false, -1);
			PlayerManager.Instance.UseSkill ("{scope:\"self\", effect:{}, special:{type:\"view_enemy\"}}", false, -1);
			PlayerManager.Instance.UseSkill ("{scope:\"self\", effect:{}, special:{type:\"view_item\"}}", false, -1);
			menu1.Close ();
			GameManager.instance.updateMap (true);
			GameManager.instance.updateItemTrap ();
		});
		menu1.AddButton ("スキル一覧", () => {
			menu1.Close ();
			DebugPanel menu2 = DebugPanel.Create ("スキル一覧", GameObject.Find ("Camera"));
			menu2.HistoryCount = 5;
			// All is used only to iterate: the lambda adds one button and returns true, so every
			// skill is visited, ordered by descending Id (Ids 3, 12, 7 become 12, 7, 3).
			Skill.Dict.Values.OrderBy (x => -x.Id).All (s => {
				menu2.AddButton (string.Empty + s.Id + ":" + s.Name, () => {
					menu2.Close ();
					var menu3 = DebugPanel.Create ("ファング選択", GameObject.Find ("Camera"));
					for (var i = 0; i < 3; i ++) {
						// Copies the loop index so each button's closure keeps its own slot number
						// 0, 1 or 2 instead of the final value of i.
						var no = i;
						menu3.AddButton (string.Empty + (i + 1) + "にセット", () => {
							menu3.Close ();
							var pm = PlayerManager.Instance;
							var fang = pm.playerClass.equippedFangs[no];
							// Replaces the skill on the chosen slot's fang and zeroes that slot's
							// cooldown, so the skill is ready at once.
							fang.fang.Skill = s;
							fang.skillCooldown = 0;
							GameManager.instance.AddMessage (s.Name + "をセットしました");
						});
					}
					menu3.AddButton ("すぐ使う", () => {
						menu3.Close ();
						var pm = PlayerManager.Instance;
						// Always uses slot 0, and sets useSkillFangNo to 0 before UseMonsterSkill,
						// so the new skill is fired from that slot.
						var fang = pm.playerClass.equippedFangs[0];
						fang.fang.Skill = s;
						GameManager.instance.useSkillFangNo = 0;
						GameManager.instance.UseMonsterSkill ();
					});
				});
				return true;
			});
		});
		menu1.AddButton ("ソウル一覧", () => {
			menu1.Close ();
			var menu2 = DebugPanel.Create ("ソウル一覧", GameObject.Find ("Camera"));
			menu2.HistoryCount = 5;
			PassiveSkill.Dict.Values.OrderBy (x => -x.Id).All (s => {
				menu2.AddButton (string.Empty + s.Id + ":" + s.Name, () => {
					menu2.Close ();
					var menu3 = DebugPanel.Create ("ファング選択", GameObject.Find ("Camera"));
					for (var i = 0; i < 3; i ++) {
						var no = i;
						menu3.AddButton (string.Empty + (i + 1) + "にセット", () => {
							menu3.Close ();
							var pm = PlayerManager.Instance;
							var fang = pm.playerClass.equippedFangs[no];
							// Only the passive skill is replaced; no cooldown is touched here.
							fang.fang.PSkill = s;
							GameManager.instance.AddMessage (s.Name + "をセットしました");
						});
					}
				});
				return true;
			});
		});
		menu1.AddButton ("ソウルの発動率100%", () => {
			menu1.Close();
			// The setting is applied as a key=value string through Configure.Parse.
			Configure.Parse("Game.DebugAlwaysInvokeSoul=true");
			GameManager.instance.AddMessage("ソウルの発動率を100%にしました");
		});
		menu1.AddButton ("状態変化", () => {
			menu1.Close ();
			// The player object is captured once when this menu opens, and every status button
			// below acts on that object.
			var player = PlayerManager.Instance.playerClass;
			var menu2 = DebugPanel.Create ("状態変化", GameObject.Find ("Camera"));
			menu2.HistoryCount = 3;
			// Each button applies one status with a fixed amount, mostly 10; invincibility uses
			// 128 and power-up also passes 0f.
			menu2.AddButton ("ブレイブゲージ", () => PlayerManager.Instance.AddBraveChain (5));
			menu2.AddButton ("無敵", () => player.UpdateInvincible (128));
			menu2.AddButton ("パワーアップ", () => player.UpdatePowerUp (10, 0f));
			menu2.AddButton ("プロテクト", () => player.UpdateProtect (10));
			menu2.AddButton ("透明", () => player.UpdateInvisible (10));
			menu2.AddButton ("倍速", () => player.UpdateHaste (10));
			menu2.AddButton ("眠り", () => player.UpdateSleep (10));
			menu2.AddButton ("盲目", () => player.UpdateBlind (10));
			menu2.AddButton ("衰弱", () => player.UpdateWeakened (10));
			menu2.AddButton ("毒", () => player.UpdatePoison (10));
			menu2.AddButton ("混乱", () => player.UpdateConfuse (10));
			menu2.AddButton ("幻惑", () => player.UpdateHallucinatory (10));
			menu2.AddButton ("束縛", () => player.UpdateBind (10));
			menu2.AddButton ("鈍足", () => player.UpdateSlow (10));
			menu2.AddButton ("封印", () => player.UpdateSilence (10));
			menu2.AddButton ("ブレイブ", () => player.UpdateKeepBrave (10));
		});
	}
}
