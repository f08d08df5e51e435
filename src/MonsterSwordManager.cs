/*
 * Shows maxFangSetNum fang sets side by side in a horizontal scroll view, one equip manager page
 * every 640 pixels. When not dragging, Update eases the view toward the nearest page. When the
 * page changes it stores the index in UserData.CurrentEquipFangSet and copies that set's three
 * fangs into EquipFangs. The arrow buttons do the same through changeCurrentSet. UpdateFangSet
 * shifts the fangs in each set to the left and sends all sets to the server. Fang actions go to
 * the equip manager of the current set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;
using Newtonsoft.Json.Linq;

public class MonsterSwordManager : MonoBehaviour
{
		/// <summary>
		/// Start replaces this with the "Home.MaxFangSet" config value, default 3; drag amounts
		/// divide by this minus one.
		/// </summary>
		private int maxFangSetNum = 3;
		private UserData user = Singleton<UserData>.Instance;
	
		/// <summary>
		/// Factor on Time.deltaTime for the per-frame Lerp toward the page target.
		/// </summary>
		const float paging_fix_accel = 10.0f;
		/// <summary>
		/// Page width; must match the 640f spacing used in makeMonsterEquipManager.
		/// </summary>
		const int sword_width = 640;
		public UIScrollView scrollView;
		public MonsterManager _monsterManager;
		public GameObject dialogSubMenu;
	
		public List<MonsterEquipManager> _equipManagers = new List<MonsterEquipManager> ();
		/// <summary>
		/// Start applies this mode to the managers it creates; SetDialogMode and SetEquipMode apply
		/// it to managers that already exist.
		/// </summary>
		bool is_dialog_mode = false;
	
		public GameObject buttonStart;
		public GameObject panelBelt;
		public GameObject buttonStartRec;
		public GameObject buttonStartRecNoMic;
		public GameObject labelNoRec;
		public GameObject arrowLeft;
		public GameObject arrowRight;
	
		//裏に編成モンスターをセットして表示用
		public GameObject baseEquipManager;
	
		void Start ()
		{
				// The public field is replaced by the parent object here, so any value set in the
				// inspector is ignored.
				panelBelt = this.transform.parent.gameObject;
				maxFangSetNum = Configure.GetInt ("Home.MaxFangSet", 3);
				for (int i=0; i < maxFangSetNum; i++) {
						MonsterEquipManager manager = makeMonsterEquipManager (i);
						if (is_dialog_mode) {
								manager.SetDialogMode ();
						} else {
								manager.SetEquipMode ();
						}
						_equipManagers.Add (manager);
				}
				// Normalized position is page index over last index, e.g. set 1 of 3 gives 1/2 =
				// 0.5.
				float dragAmount = ((float)(Singleton<UserData>.Instance.CurrentEquipFangSet)) / ((float)(maxFangSetNum - 1));
				scrollView.SetDragAmount (dragAmount, 0, false);
				setCurrentArrow ();
		}
	
		void Update ()
		{
				if (TutorialController.isTutorial) {
						return;
				}
				//ドラッグ中処理特になし
				if (scrollView.isDragging == false) {
				
						//現在位置
						float x = scrollView.transform.localPosition.x;
						// md is the scroll offset in pixels, positive to the right, e.g. x = -700
						// gives md = 700.
						int md = -Mathf.FloorToInt (x);
						int COUNT = 0;
						float amount = 0.0f;
						float target = 0.0f;
						for (int i=0; i < maxFangSetNum; i++) {
								int width = sword_width * i;
								// Page i covers md within ±320 of i*640; md = 700 falls on page 1,
								// amount = 700/1280 ≈ 0.547 and target = 0.5, and the Lerp moves
								// part of the way each frame.
								if (md > width - (sword_width / 2) && md < width + (sword_width / 2)) {
										amount = (-x / (sword_width * (maxFangSetNum - 1)));
										target = (((float)i) / ((float)(maxFangSetNum - 1)));
										scrollView.SetDragAmount (Mathf.Lerp (amount, target, Time.deltaTime * paging_fix_accel), 0, false);
										COUNT = i;
										break;
								}
						}
						
						if (COUNT < 0) {
								COUNT = 0;
						} else if (COUNT > maxFangSetNum - 1) {
								COUNT = maxFangSetNum - 1;
						}
				
						// Within 10 pixels of a page edge (md % 640 below 10 or above 630) the
						// view jumps straight to page COUNT instead of easing, e.g. md = 645 gives
						// 5 and a snap.
						if ((md % sword_width < 10) || (md % sword_width > sword_width - 10)) {
								float dragAmount = ((float)(Singleton<UserData>.Instance.CurrentEquipFangSet)) / ((float)(maxFangSetNum - 1));
								scrollView.SetDragAmount (dragAmount, 0, false);
								scrollView.transform.localPosition = new Vector3 (sword_width * -COUNT, 0, 0);
						} else {
								scrollView.SetDragAmount (Mathf.Lerp (amount, target, Time.deltaTime * paging_fix_accel), 0, false);
						}
						
						// A change of page commits the choice: the index is saved and the set's
						// three slots are copied into EquipFangs.
						if (Singleton<UserData>.Instance.CurrentEquipFangSet != COUNT) {
								Singleton<UserData>.Instance.CurrentEquipFangSet = COUNT;
								setCurrentArrow ();
								for (int i = 0; i < 3; i++) {
										user.EquipFangs [i] = user.EquipFangSets [COUNT] [i];
								}
						}
				}	

		}
	
		public void SetCurrentSetNow ()
		{
				float dragAmount = ((float)(Singleton<UserData>.Instance.CurrentEquipFangSet)) / ((float)(maxFangSetNum - 1));
				scrollView.SetDragAmount (dragAmount, 0, false);
		}
	
		/// <summary>
		/// Shifts every set to the left first, then copies the current set into EquipFangs, then
		/// saves, so the server gets the shifted sets.
		/// </summary>
		public void UpdateFangSet ()
		{
				bool remove = false;
				for (int i = 0; i < maxFangSetNum; i++) {
						remove |= checkFangBlank (i);
				}
				int use_set = user.CurrentEquipFangSet;
				for (int i = 0; i < 3; i++) {
						user.EquipFangs [i] = user.EquipFangSets [use_set] [i];
				}
				if (remove) {
						MonoSingleton<HomeManager>.instance.OpenResultDialog ("ファング整頓", "装着されていない分を、左に整頓しました。", false);
				}
				// Nothing is sent during the tutorial or while an equip backup is marked in
				// FangBackupData.
				if (!TutorialController.isTutorial && !Singleton<FangBackupData>.Instance.EquipBackuped) {
						JObject param = new JObject ();
						// "ids" is an array of sets, each an array of fang ids with 0 for an empty
						// slot, e.g. [[12,34,0],[5,0,0],[0,0,0]].
						param ["ids"] = new JArray (user.EquipFangSets.Select (@set => new JArray (@set.Select (fang => fang == null ? 0 : fang.Id))));
						param ["current_equip_fang_set"] = user.CurrentEquipFangSet;
						MonoAutoSingleton<WebApiManager>.Instance.Request ("/user/set_equip_fangs", param,
								delegate(JToken r) {},
								null);
				}
		}
	
		/// <summary>
		/// In dialog mode the belt dialog closes through HomeManager; otherwise the monster manager
		/// leaves list mode unless goto_home. UpdateFangSet runs in every case, so closing always
		/// saves.
		/// </summary>
		public void ClosePanel (bool goto_home = false)
		{
				panelBelt.GetComponent<PanelBeltDialog> ().Hide ();
				if (is_dialog_mode) {
						MonoSingleton<HomeManager>.instance.CloseBeltDialog ();
				} else {
						if (!goto_home) {
								_monsterManager.SetListMode (false);
						}
				}
				UpdateFangSet ();
		}
	
		public void SetDialogMode ()
		{
				is_dialog_mode = true;
				buttonStart.SetActive (true);
				// Inside the Configure.Condition callback for "Lobi.Rec", supported recording
				// shows both record buttons and hides the no-record label, and unsupported
				// recording does the opposite.
				Configure.Condition ("Lobi.Rec", () => {
						if (LobiRecManager.Instance.IsSupported ()) {
								buttonStartRec.SetActive (true);
								buttonStartRecNoMic.SetActive (true);
								labelNoRec.SetActive (false);
						} else {
								buttonStartRec.SetActive (false);
								buttonStartRecNoMic.SetActive (false);
								labelNoRec.SetActive (true);
						}
				});
				foreach (MonsterEquipManager _equipManager in _equipManagers) {
						_equipManager.SetDialogMode ();
				}
		}
	
		public void SetEquipMode ()
		{
				is_dialog_mode = false;
				buttonStart.SetActive (false);
				buttonStartRec.SetActive (false);
				buttonStartRecNoMic.SetActive (false);
				labelNoRec.SetActive (false);
				foreach (MonsterEquipManager _equipManager in _equipManagers) {
						_equipManager.SetEquipMode ();
				}
		}

		public void CloseSubMenu ()
		{
				if (is_dialog_mode) {
						return;
				}
				SoundManager.PlaySE ("button_on");
				dialogSubMenu.SetActive (false);
		}
	
		/// <summary>
		/// These forwarders index _equipManagers by the current set, which is valid only while
		/// CurrentEquipFangSet is below the number of managers Start made.
		/// </summary>
		public void AutoChangeFang ()
		{
				_equipManagers [user.CurrentEquipFangSet].AutoChangeFang ();
		}
	
		public void ChangeFang ()
		{
				_equipManagers [user.CurrentEquipFangSet].ChangeFang ();
		}
	
		public void UnequipFang ()
		{
				_equipManagers [user.CurrentEquipFangSet].UnequipFang ();
		}
	
		public void OpenDetail ()
		{
				_equipManagers [user.CurrentEquipFangSet].OpenDetail ();
		}
	
	
		/// <summary>
		/// Moves the non-null fangs of one set to the front in the same order and returns true only
		/// if one moved. Example: [null,A,B] becomes [A,B,null] and returns true; [A,B,null] is
		/// left as it is and returns false.
		/// </summary>
		bool checkFangBlank (int target)
		{
				MonsterFang[] tmp = new MonsterFang[3];
				int have = 0;
				bool remove = false;
				for (int i=0; i < 3; i++) {
						if (user.EquipFangSets [target] [i] != null) {
								tmp [have] = user.EquipFangSets [target] [i];
								if (have != i) {
										remove = true;
								}
								have++;
						}
			
				}
				if (have < 3) {
						if (remove) {
								for (int i=have; i < 3; i++) {
										tmp [i] = null;
								}
								for (int i=0; i < 3; i++) {
										user.EquipFangSets [target] [i] = tmp [i];
								}
						}
				}
				return remove;
		}
	
		public void OnBackEquip ()
		{
				_equipManagers [user.CurrentEquipFangSet].BackEquipMonster ();
		}
	
		public void OnButtonRightArrow ()
		{
				changeCurrentSet (1);
		}
	
		public void OnButtonLeftArrow ()
		{
				changeCurrentSet (-1);
		}

		/// <summary>
		/// Keeps the result between 0 and the last set, so Left on set 0 changes nothing.
		/// </summary>
		void changeCurrentSet (int dir)
		{
				int newSet = Singleton<UserData>.Instance.CurrentEquipFangSet;
				newSet += dir;
				if (newSet < 0) {
						newSet = 0;
				} else if (newSet > maxFangSetNum - 1) {
						newSet = maxFangSetNum - 1;
				}
				if (Singleton<UserData>.Instance.CurrentEquipFangSet != newSet) {
						Singleton<UserData>.Instance.CurrentEquipFangSet = newSet;
						setCurrentArrow ();
						for (int i = 0; i < 3; i++) {
								user.EquipFangs [i] = user.EquipFangSets [newSet] [i];
						}
						// Unlike Update, this jumps at once by setting both the drag amount and
						// the position.
						scrollView.SetDragAmount ((Singleton<UserData>.Instance.CurrentEquipFangSet * 1f) / ((maxFangSetNum - 1) * 1f), 0, false);
						scrollView.transform.localPosition = new Vector3 (sword_width * -newSet, 0, 0);
				}
		}

		/// <summary>
		/// Hides the arrow at each end; with three sets, set 0 shows only right, set 2 only left
		/// and set 1 both.
		/// </summary>
		private void setCurrentArrow ()
		{
				int ces = Singleton<UserData>.Instance.CurrentEquipFangSet;
				if (ces == 0) {
						arrowLeft.SetActive (false);
						arrowRight.SetActive (true);
				} else if (ces >= maxFangSetNum - 1) {
						arrowLeft.SetActive (true);
						arrowRight.SetActive (false);
				} else {
						arrowLeft.SetActive (true);
						arrowRight.SetActive (true);
				}
		}
	
		private MonsterEquipManager makeMonsterEquipManager (int no)
		{
				// The clone is placed under "Container" at no*640, named with a number counting
				// from 1, and given its set index.
				GameObject obj = Instantiate (baseEquipManager) as GameObject;
				obj.name = "MonsterEquipManager" + (no + 1);
				obj.transform.parent = scrollView.gameObject.transform.FindChild ("Container") as Transform;
				obj.transform.localPosition = new Vector3 (no * 640f, 0, 0);
				obj.transform.localScale = Vector3.one;
				obj.GetComponent<MonsterEquipManager> ().SetEquipNo (no);
				obj.SetActive (true);
				return obj.GetComponent<MonsterEquipManager> ();
		}
}
