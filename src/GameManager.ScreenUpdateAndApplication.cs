/*
 * Virtual screen and app hooks of GameManager: the message display, the end of map movement, the
 * status refresh, and quitting or pausing the app.
 */
using UnityEngine;
using RogueLib;

// 画面の更新とアプリの出入り。PVPManager が上書きする
public partial class GameManager : MonoSingleton<GameManager>
{
	public virtual void AddMessage(string message)
	{
		this.logBuffer.add(message, false);
		// The message joins the current batch, and the window shows at most the last three lines
		// of that batch.
		this.messageWindow.GetComponent<MessageWindow>().MessageText = this.logBuffer.getViewLog(3, false);
	}

	public virtual void EndMapMove()
	{
		MapChipManager.Instance.EndMapMove();
		this.isMove = false;
	}

	public virtual void UpdateStatus(int rest_turn = 0)
	{
		// The snapshot must come first, because updateStatus draws the values it stores.
		this.UpdateStatusParam(rest_turn);
		this.updateStatus(rest_turn);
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
