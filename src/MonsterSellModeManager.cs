/*
 * Lets the player pick up to ten fangs to sell, shows the gold they would earn and sells them
 * through the web API. AddSellMonster and Remove change a fixed slot array and then total the gold
 * of all chosen fangs again from UserData. OpenConfirm opens the confirmation dialog.
 * StartMonsterSell checks that no chosen fang is equipped, sends "fangs/sell" and, in the reply
 * callback, removes the sold fangs, stores the new gold and clears the selection. A coroutine
 * polls the isSellRequest flag so the back button comes back only after the reply.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public class MonsterSellModeManager : MonoBehaviour
{
		public MonsterManager _monsterManager;
		
		public UILabel labelGold;
		public UILabel labelSelect;
		public UILabel labelTotal;
		public GameObject dialogConfirm;
		public UILabel labelDialogSelect;
		public UILabel labelDialogTotal;
	
		/// <summary>
		/// Copy of the user's gold, refreshed on each updateLabel; totalGold is the sum for the
		/// chosen fangs and selectNum counts the slots not holding -1.
		/// </summary>
		int nowGold = 0;
		int totalGold = 0;
		int selectNum = 0;

		/// <summary>
		/// When positive at Start, this fang id is chosen right away.
		/// </summary>
		public long auto_add_id = 0;

		/// <summary>
		/// Set just before the sell request and cleared only in its success callback;
		/// waitSellRequest waits on it.
		/// </summary>
		bool isSellRequest = false;

		const int MAX_SELECT_CNT = 10;
	
		/// <summary>
		/// Slot array of chosen fang ids, where -1 marks an empty slot; the slot index is also
		/// passed to SetSelectedMonsterMark.
		/// </summary>
		long[] targetSellMonsters = new long[MAX_SELECT_CNT];
	
		void Start ()
		{
				// All slots must start at -1, because AddSellMonster fills only slots holding -1;
				// left at the default 0, no slot would count as free.
				for (int i=0;i < MAX_SELECT_CNT;i++) {
						targetSellMonsters [i] = -1;
				}
				updateLabel ();

				if (auto_add_id > 0) {
						AddSellMonster (auto_add_id);
				}
		}
		
		void Update ()
		{
			
		}
		
		void OnEnable ()
		{
				updateLabel ();
		}
	
		/// <summary>
		/// Toggles: an id already in a slot is cleared along with its mark, otherwise it goes into
		/// the first free slot. With all ten slots full, a new id is dropped but the total is still
		/// summed again. Example: slots {5,-1,…}; Add(5) empties slot 0, then Add(7) puts 7 in slot
		/// 0.
		/// </summary>
		public void AddSellMonster (long uid)
		{
				var added = false;
				for (int i=0; i<MAX_SELECT_CNT; i++) {
						if (targetSellMonsters [i] == uid) {
								_monsterManager.UnsetSelectedMonsterMark (targetSellMonsters [i]);
								targetSellMonsters [i] = -1;
								selectNum--;
								SoundManager.PlaySE ("systemCursor");
								added = true;
								break;
						}
				}
				if (added == false) {
						for (int i=0; i<MAX_SELECT_CNT; i++) {
								if (targetSellMonsters [i] == -1) {
										targetSellMonsters [i] = uid;
										selectNum++;
										SoundManager.PlaySE ("systemCursor");
										_monsterManager.SetSelectedMonsterMark (i, targetSellMonsters [i], true);

										break;
								}
						}
				}
				// Sums from scratch over the slots in use rather than adjusting by one fang, e.g.
				// fangs worth 100G and 250G give 350.
				int gold = 0;
				for (int i=0; i<MAX_SELECT_CNT; i++) {
						if (targetSellMonsters [i] <= -1) {
								continue;
						}
						MonsterFang fang = PellevoLib.CS.Singleton<UserData>.Instance.FindFangById (targetSellMonsters [i]);
						gold += fang.Gold;
				}
				totalGold = gold;
		
				updateLabel ();
		}
	
		void updateLabel ()
		{
				// Reads gold from UserData each time, so the label shows the new amount after the
				// sell callback stores it.
				nowGold = PellevoLib.CS.Singleton<UserData>.Instance.Gold;
		
				labelGold.text = nowGold + "G";
		
				labelTotal.text = totalGold + "G";
				labelSelect.text = selectNum + "/" + MAX_SELECT_CNT;
		}
	
		public void StartMonsterSell ()
		{
				JObject param = new JObject ();
				JArray array = new JArray ();
				// Every chosen id is checked before anything is sent; the first equipped or
				// duel-equipped fang ends the sale with an error dialog, and no request starts.
				foreach (int fangId in targetSellMonsters) {
						if (fangId == -1) {
								continue;
						}
						array.Add (fangId);
						if (PellevoLib.CS.Singleton<UserData>.Instance.IsFangEquiped (fangId)) {
								MonoSingleton<HomeManager>.instance.OpenResultDialog ("売却エラー", "選択したファングに装備中ファングが見つかりました。", false);
								return;
						}
						if (PellevoLib.CS.Singleton<UserData>.Instance.IsPVPFangEquiped (fangId)) {
								MonoSingleton<HomeManager>.instance.OpenResultDialog ("売却エラー", "選択したファングにデュエル装備中ファングが見つかりました。", false);
								return;
						}
				}
				// Request body shape is {"ids":[id,…]}.
				param ["ids"] = array;
				isSellRequest = true;
				MonoAutoSingleton<WebApiManager>.Instance.Request ("fangs/sell", param, 
			delegate(Newtonsoft.Json.Linq.JToken result) {
			
						UserData user = PellevoLib.CS.Singleton<UserData>.Instance;
						// For each id the server reports as sold, the fang is looked up for the
						// tracking event and then removed from the user's list.
						foreach (int sellId in result["ids"]) {
								int tmpSellId = sellId;
								var tmpSellFang = user.Fangs.Find (delegate(MonsterFang fang) {
										return (fang.Id == tmpSellId);
								});
								FiveRocks.TrackEvent ("fang", "sell", tmpSellFang.CardId.ToString (), string.Empty, -1);
								user.Fangs.RemoveAll (delegate(MonsterFang fang) {
										return (fang.Id == tmpSellId);
								});
						}
						// The server sends the new gold total, and the gain is new minus old, e.g.
						// 1000 becoming 1350 reports 350G.
						int newGold = (int)result ["gold"];
						int oldGold = user.Gold;
						user.Gold = newGold;
						FiveRocksHelper.Fang (user.Fangs.Count);
						FiveRocksHelper.Gold (user.Gold);
						FiveRocks.TrackEvent ("gold", "sell_fang", string.Empty, string.Empty, user.Gold - oldGold);
				
						// Clears the selection and refreshes the lists, then drops the flag, which
						// lets waitSellRequest finish.
						ClearSellData ();
						_monsterManager.UpdateMonsterList (true);
						_monsterManager.UpdateEquipedMonster (false);
						isSellRequest = false;
						dialogConfirm.SetActive (false);
				
						MonoSingleton<HomeManager>.instance.OpenResultDialog ("売却完了", "選択したファングを売却して、\n" + (newGold - oldGold) + "Gをゲットした！", true);
						MonoSingleton<HomeManager>.instance.UpdateUserAllForce ();
						SoundManager.PlaySE ("getCoin");
						SoundManager.PlaySEdeley ("getCoin", 0.1f);
						SoundManager.PlaySEdeley ("getCoin", 0.2f);
	
				}, null);
	
				// Started right after the request is issued; it runs until the callback clears
				// isSellRequest.
				StartCoroutine (waitSellRequest ());
		}
	
		/// <summary>
		/// Yields one frame at a time until the sell reply arrives, then turns the back button back
		/// on (OpenConfirm turned it off) and refreshes the stamina info.
		/// </summary>
		IEnumerator waitSellRequest ()
		{
				while (isSellRequest) {		
						yield return 0;
				}
				MonoSingleton<HomeManager>.instance.SetBackButton (true);
				MonoSingleton<HomeManager>.instance.updateStaminaInfo (true);
		}
	
		public void ClearSellData ()
		{
				for (int i=0;i < MAX_SELECT_CNT;i++) {
						targetSellMonsters [i] = -1;
				}
				totalGold = 0;
				selectNum = 0;
				updateLabel ();
		}
	
		/// <summary>
		/// Marks again every slot in use, using the same slot index AddSellMonster gave it.
		/// </summary>
		public void SetNowSellMark ()
		{
				for (int i=0; i<MAX_SELECT_CNT; i++) {
						if (targetSellMonsters [i] <= -1) {
								continue;
						}
						_monsterManager.SetSelectedMonsterMark (i, targetSellMonsters [i], true);
				}
		}
	
		//売却確認ウィンドウOPEN
		public void OpenConfirm ()
		{
				// With nothing chosen the dialog does not open.
				if (selectNum == 0) {
						return;
				}
				SoundManager.PlaySE ("button_on");
				labelDialogSelect.text = "選択した" + selectNum + "体のモンスターを\n本当に売却しますか？";
				labelDialogTotal.text = "合計売却額 " + totalGold + "G";
		
				dialogConfirm.SetActive (true); 
		
				// Turns off the home back button and sends the Android back key to CloseConfirm;
				// CloseConfirm undoes both with SetBackButton(true) and Pop.
				MonoSingleton<HomeManager>.instance.SetBackButton (false);
				AndroidBackKeyManager.Push (this.gameObject, "CloseConfirm");
		}		

		public void CloseConfirm ()
		{
				SoundManager.PlaySE ("button_on");
				dialogConfirm.SetActive (false); 
				MonoSingleton<HomeManager>.instance.SetBackButton (true);
				AndroidBackKeyManager.Pop ();
				
		}
	
		/// <summary>
		/// Only removes, never adds, and does not clear the monster mark as AddSellMonster does; an
		/// id not in any slot returns with nothing changed.
		/// </summary>
		public void Remove (long uid)
		{
				bool have = false;
				
				for (int i=0; i<MAX_SELECT_CNT; i++) {
						if (targetSellMonsters [i] == uid) {
								targetSellMonsters [i] = -1;
								selectNum--;
								have = true;
								break;
						}
				}
				if (have == false) {
						return;
				} 
				
				int gold = 0;
				for (int i=0; i<MAX_SELECT_CNT; i++) {
						if (targetSellMonsters [i] <= -1) {
								continue;
						}
						MonsterFang fang = PellevoLib.CS.Singleton<UserData>.Instance.FindFangById (targetSellMonsters [i]);
						gold += fang.Gold;
				}
				totalGold = gold;
				updateLabel ();
		}
}
