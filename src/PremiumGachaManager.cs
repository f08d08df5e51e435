/*
 * Toggles the premium gacha button between ticket and emerald display. Once user data is ready, it
 * writes the premium ticket count to the Num label. It shows the ticket sprite and label when at
 * least one ticket is held, and the emerald ones otherwise. During the tutorial the emerald
 * display is forced.
 */
using UnityEngine;
using System.Collections;

public class PremiumGachaManager : MonoBehaviour {

	private const int premium_ticket_id = 1001; 

	/**
	* エメラルドスプライト
	*/
	public GameObject spriteEmerald;
	/**
	* チケットスプライト
	*/
	public GameObject spriteTicket;

	/**
	* エメラルドラベル
	*/
	public GameObject labelEmerald;
	/**
	* チケットラベル
	*/
	public GameObject labelTicket;

	/**
	 * プレミアムガチャチケット使用可能かどうかの確認
	 */
	IEnumerator Start () {
		// ユーザーデータ取得完了まで待つ
		while(PellevoLib.CS.Singleton<UserData>.Instance == null || PellevoLib.CS.Singleton<UserData>.Instance.IsReady == false){
			// Yielding 0 waits one frame between checks.
			yield return 0;
		}
		
		CheckPremiumTicket();

		// This runs after CheckPremiumTicket, so the tutorial overrides a held ticket.
		if (TutorialController.isTutorial) {
			DisablePremiumTicket ();
		}

	}

	void Update(){
	}

	/**
	 * プレミアムガチャとスタックアイテムの総数を確認
	 */
	public void CheckPremiumTicket(){
		UserData.StackItem item = PellevoLib.CS.Singleton<UserData>.Instance.FindStackItemById(premium_ticket_id);
        transform.FindChild("Sprite(Frame)/Label(Num)").gameObject.GetComponent<UILabel>().text = string.Empty + item.Num;

		bool enable = item.Num > 0;
		spriteEmerald.SetActive(!enable);
		spriteTicket.SetActive(enable);
		labelEmerald.SetActive(!enable);
		labelTicket.SetActive(enable);
	}
	public void DisablePremiumTicket(){
		bool enable = false;
		spriteEmerald.SetActive(!enable);
		spriteTicket.SetActive(enable);
		labelEmerald.SetActive(!enable);
		labelTicket.SetActive(enable);
	}
}
