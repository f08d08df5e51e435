using UnityEngine;
using RogueLib;

// 画面の更新とアプリの出入り。PVPManager が上書きする
public partial class GameManager : MonoSingleton<GameManager>
{
	public virtual void AddMessage(string message)
	{
		this.logBuffer.add(message, false);
		this.messageWindow.GetComponent<MessageWindow>().MessageText = this.logBuffer.getViewLog(3, false);
	}

	public virtual void EndMapMove()
	{
		MapChipManager.Instance.EndMapMove();
		this.isMove = false;
	}

	public virtual void UpdateStatus(int rest_turn = 0)
	{
		PlayerClass player = PlayerManager.Instance.playerClass;
		this.now_level = player.level;
		this.now_hitpoint = player.hitPoint;
		this.now_maxhitpoint = player.maxHitPoint;
		this.now_gold = player.gold;
		this.now_fang = player.fang;
		this.labelStatus.text = "Lv" + this.now_level;
		this.labelMaxHP.text = this.now_hitpoint + "/" + this.now_maxhitpoint;
		this._hpGaugeController.SetMaxHP(this.now_maxhitpoint);
		this._hpGaugeController.SetNowHP(this.now_hitpoint);
		this.labelAttack.text = player.attack.ToString();
		this.labelDefense.text = player.defense.ToString();
		this.labelGold.text = this.now_gold.ToString();
		this.labelFang.text = this.now_fang.ToString();
		if (rest_turn != this.last_rest_turn)
		{
			this.labelRestTurn.text = rest_turn.ToString();
			this.last_rest_turn = rest_turn;
		}
	}

	public virtual void ExitApplication()
	{
		Application.Quit();
	}

	// 中断されたら続きから遊べるよう保存する
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus && RogueEngine.Instance != null)
		{
			RogueEngine.Instance.StateSave();
		}
	}
}
