/*
 * Runs the game-over dialog. SetNextButton starts a coroutine that queues avatar resource C1,
 * waits one second, picks the HelHeim or continue avatar container, shows the backdrop and starts
 * a phased Update sequence. Phase 0 waits until the fairy dialog resource no longer needs
 * downloading, then creates and shows the avatar. Phase 1 opens the failed or continue dialog and
 * raises the avatar's widget depths. CloseDialog stops the sequence and destroys the avatars, and
 * CloseLastConfirm acts at most once, either retiring or stopping an active recording.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class DialogGameOver : MonoBehaviour {	
	public GameObject nextButton = null, continueButton = null, continueDialog = null, failedDialog = null, windowBack = null, dialogNoEmerald = null;
	public UILabel emeraldNumber = null;
	private FairyDialogManager.FairyDialogResourceData fairyDialogResource = new FairyDialogManager.FairyDialogResourceData();
	public GameObject cutinGameObject = null, movieGameObject = null, avatorContainerObjectContinue = null, avatorContainerObjectHelHeim = null;
	/// <summary>
	/// Assigned in dispContinueDialog; the avatar methods all dereference it, so they need that
	/// coroutine to have reached its assignment.
	/// </summary>
	private GameObject avatorContainerObject = null;

	/// <summary>
	/// 0 waits for resources and shows the avatar, 1 opens the dialog, and from 2 on Update does
	/// nothing more.
	/// </summary>
	private int phase = 0;
	private bool isRunning = false;
	/// <summary>
	/// Latches CloseLastConfirm so repeated presses act once; nothing in this class resets it.
	/// </summary>
	private bool is_closed = false;

	void Update(){
		if (!isRunning) {
			return;
		}

		if (phase == 0) {
			fairyDialogResource.Update();
			// Returning keeps phase at 0, so the check repeats each frame until the download is no
			// longer required.
			if (fairyDialogResource.IsMustDownload) {
				return;
			}
			SetAvator("C1");
			ActiveAvator("C1","1");
			// Phase 1 is a separate if, so it runs in the same frame that phase 0 finishes.
			phase++;
		}

		if (phase == 1) { //初回ダイアログを開く
			if (MonoSingleton<GameManager>.instance.IsHelHeim) {
				failedDialog.SetActive(true);
			}
			else
				continueDialog.SetActive(true);
			// Adds 100 to each widget's depth, so running it again would add another 100.
			SetAvatorDepth("C1",100);
			phase++;
		}
	}

	void OnEnable() {
		if (cutinGameObject != null) {
			cutinGameObject.GetComponent<UIPlayTween> ().resetOnPlay = true;
			cutinGameObject.GetComponent<UIPlayTween> ().Play (true);
		}
	}

	/// <summary>
	/// アバターのコンテナにアバターを登録する
	/// </summary>
	/// <param name="keyName">アセット名またはディクショナリのキー</param>
	public void SetAvator(string keyName){
		string assetName = fairyDialogResource.AssetName (keyName);
		GameObject avatorObject = fairyDialogResource.Get (keyName);
		if (avatorObject == null) {
			Debug.Log ("not found:" + keyName);
			return;
		}

		GameObject clone = Instantiate (avatorObject, Vector3.zero, Quaternion.identity) as GameObject;
		if (clone == null) {
			Debug.Log ("error Instantiate:" + keyName);
			return;
		}
		// Naming the clone by asset name lets ActiveAvator and SetAvatorDepth find it with
		// FindChild.
		clone.name = assetName;

		clone.transform.parent = avatorContainerObject.transform;
		clone.transform.localPosition = new Vector3 (0, 0);
		clone.transform.localRotation = Quaternion.identity;
		clone.transform.localScale = Vector3.one;

		{
			// Only components on the clone's root object are reset, not those on its children.
			BustupParam[] bustupParams = clone.GetComponents<BustupParam>();
			foreach (BustupParam c in bustupParams) {
				c.ResetParam();
			}
			BustupParamTexture[] bustupParamTextures = clone.GetComponents<BustupParamTexture>();
			foreach (BustupParamTexture c in bustupParamTextures) {
				c.ResetParam();
			}
		}
	}
	/// <summary>
	/// 登録されているアバターを表示する
	/// </summary>
	/// <param name="keyName">アセット名またはディクショナリのキー</param>
	/// <param name="param">表情指定</param>
	public void ActiveAvator(string keyName, string param){
		if (avatorContainerObject.transform.childCount == 0) {
			return;
		}
		string assetName = fairyDialogResource.AssetName (keyName);
		Transform avatorTransform = avatorContainerObject.transform.FindChild (assetName);
		if (avatorTransform == null) {
			return;
		}

		int index;
		// A non-numeric expression falls back to 0, and the index is zero-padded to two digits
		// ("1" becomes "01") to match expression object names.
		if (!int.TryParse(param, out index)) {
			index = 0;
		}
		string targetAssetName = string.Format ("{0:D2}", index);

		// Mode 2 means some grandchild carries the asset name, so expressions sit one level deeper
		// (avatar/child/grandchild/expression) than in mode 1 (avatar/child/expression).
		int mode = 1;
		foreach (Transform child in avatorTransform) {
			foreach (Transform c3 in child) {
				if(c3.name == assetName){
					mode = 2;
					break;
				}
			}
		}

		if(mode == 2){
			// At each level only the object named after the asset, or at the deepest level the
			// chosen expression, stays active; siblings are turned off, and SetActive is called
			// only when the state changes.
			foreach (Transform c in avatorTransform) {
				foreach (Transform c2 in c) {
					foreach (Transform c3 in c2) {
						if (c3.name == targetAssetName) {
							if(!c3.gameObject.activeSelf){
								c3.gameObject.SetActive(true);
							}
						}
						else {
							if(c3.gameObject.activeSelf){
								c3.gameObject.SetActive(false);
							}
						}
					}
					if(c2.name == assetName){
						if(!c2.gameObject.activeSelf){
							c2.gameObject.SetActive(true);
						}
					}
					else{
						if(c2.gameObject.activeSelf){
							c2.gameObject.SetActive(false);
						}
					}
				}
				if(c.name == assetName){
					if(!c.gameObject.activeSelf){
						c.gameObject.SetActive(true);
					}
				}
				else{
					if(c.gameObject.activeSelf){
						c.gameObject.SetActive(false);
					}
				}
			}
		}else{
			foreach (Transform c2 in avatorTransform) {
				foreach (Transform c3 in c2) {
					if (c3.name == targetAssetName) {
						if(!c3.gameObject.activeSelf){
							c3.gameObject.SetActive(true);
						}
					}
					else {
						if(c3.gameObject.activeSelf){
							c3.gameObject.SetActive(false);
						}
					}
				}
				if(c2.name == assetName){
					if(!c2.gameObject.activeSelf){
						c2.gameObject.SetActive(true);
					}
				}
				else{
					if(c2.gameObject.activeSelf){
						c2.gameObject.SetActive(false);
					}
				}
			}
		}

		if(!avatorTransform.gameObject.activeSelf){
			avatorTransform.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 登録されているアバターの深度を設定する
	/// </summary>
	/// <param name="keyName">アセット名またはディクショナリのキー</param>
	/// <param name="depth">深度</param>
	public void SetAvatorDepth(string keyName, int depth){
		string assetName = fairyDialogResource.AssetName (keyName);
		Transform tr = avatorContainerObject.transform.FindChild (assetName);
		if (tr == null) {
			return;
		}
		
		int id;
		// GetComponentsInChildren also returns tr itself, so it is filtered out; with this
		// overload, inactive descendants are not returned and their depth is left unchanged.
		var arrChildren = tr.gameObject.GetComponentsInChildren<Transform>()
			.Where(c => c != tr)
			.Select(c => c.gameObject)
			.ToArray();
		
		foreach (var child in arrChildren) {
			var w = child.GetComponent<UIWidget>();
			if (w != null) {
				// The shift is relative: a widget at depth 5 with depth 100 ends at 105.
				id = w.depth + depth;
				if (w.depth != id) {
					w.depth = id;
				}
			}
		}
	}
	
	/// <summary>
	/// アバターを削除する
	/// </summary>
	public void RemoveAvator(){
		foreach (Transform c in avatorContainerObject.transform) {
			// Destroy takes effect after the current frame, so the children still exist until
			// then.
			Destroy(c.gameObject);
		}
	}

	public void SetNextButton(){
		StartCoroutine (dispContinueDialog ());
	}

	private IEnumerator dispContinueDialog () {
		// Resources are queued before the one-second wait, giving them time to load before phase 0
		// checks for downloads.
		fairyDialogResource.Add ("C1", "Bustup0000");
		fairyDialogResource.Update();
		
		yield return new WaitForSeconds(1.0f);
		SoundManager.PlaySE ("button_on");

		phase = 0;
		isRunning = true;
		if (MonoSingleton<GameManager>.instance.IsHelHeim) {
			avatorContainerObject = avatorContainerObjectHelHeim;
		} else {
			avatorContainerObject = avatorContainerObjectContinue;
		}
		windowBack.gameObject.SetActive (true);
	}

	public void CloseDialog(){
		continueDialog.SetActive (false);
		windowBack.gameObject.SetActive (false);
		isRunning = false;
		RemoveAvator ();
	}

	public void OpenNoEmeraldDialog() {
		dialogNoEmerald.SetActive (true);
	}

	public void CloseNoEmeraldDialog() {
		dialogNoEmerald.SetActive (false);
	}

	public void CloseLastConfirm() {
		if (is_closed)
			return;

		bool is_retire = true;
		// Set before the recording check so a second call returns early whichever path this one
		// takes.
		is_closed = true;
		SoundManager.PlaySE ("button_on");

		// is_retire is read as soon as Configure.Condition returns, so only a callback that runs
		// during that call and finds an active recording can cancel the retire.
		Configure.Condition ("Lobi.Rec", () => {
			if( LobiRecManager.Instance.IsRecording ){
				MonoSingleton<GameManager>.instance.objLobiRec.SetActive(false);
				LobiRecManager.Instance.StopCapturing();
				movieGameObject.SetActive(true);
				is_retire = false;
			}
		});

		if (is_retire) {
			MonoSingleton<GameManager>.instance.Retire ();
		}
	}
}
