/*
 * A lazily created, single-instance tip dialog that shows a title, a message and a character
 * bust-up avatar. Instance builds it from a prefab under the UI camera and registers avatar
 * resource "C1". Open fills the labels, registers the back key and starts a small per-frame state
 * machine. Update waits until the avatar resource no longer needs downloading, then places the
 * avatar, selects its expression, raises its draw depth and plays the panel's slide-in tween once.
 * Close fires the callback, clears the static instance, fades the dialog out and destroys it, so
 * the next Instance access builds a new dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TipsDialog : MonoBehaviour
{
	public UILabel OkLabel;
	public GameObject avatorContainerObject;
	
	public UILabel TitleLabel;
	public UILabel MessageLabel;
	public UIButton CloseButton;
	
	/// <summary>
	/// Set back to null in Close, so a dialog that is closing is never handed out again.
	/// </summary>
	private static TipsDialog instance=null;
	public static TipsDialog Instance { get {
		if (instance != null) {
			return instance;
		}
		
		GameObject prefab = Resources.Load("Home/TipsDialog") as GameObject;
		GameObject g=GameObject.Instantiate(prefab) as GameObject;
		// A UICamera must exist in the scene; otherwise camera is null and the parent assignment
		// throws.
		UICamera camera=FindObjectOfType<UICamera>();
		g.transform.parent=camera.transform;
		g.transform.localPosition=prefab.transform.localPosition;
		g.transform.localScale=Vector3.one;
		
		// Kept inactive until Open calls SetActive(true), so Update does not run before then.
		g.SetActive(false);
		
		instance=g.GetComponent<TipsDialog>();
		// Maps the key "C1" to the asset name used by SetAvator, ActiveAvator and SetAvatorDepth,
		// then refreshes the resource state once.
		instance.fairyDialogResource.Add("C1","Bustup0000");
		instance.fairyDialogResource.Update();
		
		return instance; } }
	
	public System.Action<int> Callback {
		get; private set;
	}
	
	FairyDialogManager.FairyDialogResourceData fairyDialogResource=new FairyDialogManager.FairyDialogResourceData();
	/// <summary>
	/// 0 means waiting for the avatar resource, 1 means playing the panel tween, and 2 means idle
	/// until the next Open resets it to 0.
	/// </summary>
	private int phase=0;
	private bool isRunning=false;
	
	private const int tips_max_no=100;
	void Update() {
		if (isRunning==false) {
			return;
		}
		
		if (phase==0) {
			this.fairyDialogResource.Update();
			// While the resource still needs downloading, the method returns each frame and checks
			// again on the next one.
			if (this.fairyDialogResource.IsMustDownload==true) {
				return;
			}
			
			// The order matters: ActiveAvator and SetAvatorDepth find the avatar by the name that
			// SetAvator gives it, and the depth offset of 16 is added to each widget's current
			// depth.
			this.SetAvator("C1");
			this.ActiveAvator("C1","7");
			this.SetAvatorDepth("C1",16);
			
			phase=1;
		}

		if (phase==1) {
			// This runs in the same frame that phase 0 finishes, and moving to phase 2 makes sure
			// the tween is played only once per Open.
			this.gameObject.transform.FindChild("Panel").gameObject.GetComponent<TweenPosition>().PlayForward();
			phase=2;
		}
	}
	
	/// <summary>
	/// アバター設置
	/// </summary>
	public void SetAvator(string keyName) {
		// エラー対策も兼ねて名前を取る
		string name=this.fairyDialogResource.AssetName(keyName);
		
		GameObject character=this.fairyDialogResource.Get(keyName);
		if (character==null) {
			Debug.Log("not found:"+keyName);
			return;
		}
		
		GameObject avator=GameObject.Instantiate(character,Vector3.zero,Quaternion.identity) as GameObject;
		if (avator==null) {
			Debug.Log("error Instantiate:"+keyName);
			return;
		}
		
		// The clone is renamed to the asset name so that FindChild in ActiveAvator and
		// SetAvatorDepth can locate it under the container.
		avator.name=name;
		avator.transform.parent=this.avatorContainerObject.transform;
		avator.transform.localPosition = new Vector3(0f,0f);
		avator.transform.localRotation = Quaternion.identity;
		avator.transform.localScale = Vector3.one;
		
		// Each BustupParam and BustupParamTexture on the new avatar has its parameters reset.
		BustupParam[] allBp=avator.GetComponents<BustupParam>();
		foreach(BustupParam bp in allBp) {
			bp.ResetParam();
		}
		
		BustupParamTexture[] allTextureBp=avator.GetComponents<BustupParamTexture>();
		foreach(BustupParamTexture textureBp in allTextureBp) {
			textureBp.ResetParam();
		}
	}
	
	public void ActiveAvator(string keyName,string param) {
		// An empty container means SetAvator has not placed anything yet, so there is nothing to
		// switch.
		if (this.avatorContainerObject.transform.childCount==0) {
			return;
		}
		
		string name=this.fairyDialogResource.AssetName(keyName);
		
		Transform avator=this.avatorContainerObject.transform.FindChild(name);
		if (avator==null) {
			return;
		}
		
		int ex=0;
		// A non-numeric param falls back to expression 0.
		if (int.TryParse(param,out ex)==false) {
			ex=0;
		}
		
		// The number is padded to two digits, so "7" becomes "07", which is compared with child
		// object names below.
		string exString=string.Format("{0:D2}",ex);
		
		// If any grandchild has the avatar's own name, the hierarchy is treated as one level
		// deeper (mode 2); otherwise mode 1 is used.
		int mode=1;
		foreach(Transform c in avator) {
			foreach(Transform c2 in c) {
				if (c2.name==name) {
					mode=2;
					break;
				}
			}
		}
		
		// In mode 2 the expression objects are great-grandchildren. Only the one named exString is
		// left active, and only the child and grandchild that carry the avatar's name stay active.
		// A newly shown grandchild has its TweenPosition disabled.
		if (mode==2) {
			foreach(Transform c in avator) {
				foreach(Transform c2 in c) {
					foreach(Transform c3 in c2) {
						if (c3.name==exString) {
							if (c3.gameObject.activeSelf==false) {
								c3.gameObject.SetActive(true);
							}
						}
						else {
							if (c3.gameObject.activeSelf==true) {
								c3.gameObject.SetActive(false);
							}
						}
					}
					if (c2.name==name) {
						if (c2.gameObject.activeSelf==false) {
							c2.gameObject.SetActive(true);
							TweenPosition t=c2.gameObject.GetComponent<TweenPosition>();
							if (t!=null) {
								t.enabled=false;
							}
						}
					}
					else {
						if (c2.gameObject.activeSelf==true) {
							c2.gameObject.SetActive(false);
						}
					}
				}
				if (c.name==name) {
					if (c.gameObject.activeSelf==false) {
						c.gameObject.SetActive(true);
					}
				}
				else {
					if (c.gameObject.activeSelf==true) {
						c.gameObject.SetActive(false);
					}
				}
			}
		}
		else {
			// In mode 1 the expression objects are grandchildren, and only the child with the
			// avatar's name stays active. Its TweenPosition is disabled when it becomes active.
			foreach(Transform c in avator) {
				foreach(Transform c2 in c) {
					if (c2.name==exString) {
						if (c2.gameObject.activeSelf==false) {
							c2.gameObject.SetActive(true);
						}
					}
					else {
						if (c2.gameObject.activeSelf==true) {
							c2.gameObject.SetActive(false);
						}
					}
				}
				if (c.name==name) {
					if (c.gameObject.activeSelf==false) {
						c.gameObject.SetActive(true);
						TweenPosition tween=c.gameObject.GetComponent<TweenPosition>();
						if (tween!=null) {
							tween.enabled=false;
						}
					}
				}
				else {
					if (c.gameObject.activeSelf==true) {
						c.gameObject.SetActive(false);
					}
				}
			}
		}
		
		if (avator.gameObject.activeSelf==false) {
			avator.gameObject.SetActive(true);
		}
	}
	
	public void SetAvatorDepth(string keyName,int depth) {
		string name=this.fairyDialogResource.AssetName(keyName);
		
		Transform avator=this.avatorContainerObject.transform.FindChild(name);
		if (avator==null) {
			return;
		}
		
		// Every descendant Transform except the avatar root is collected, so the root's own
		// widget, if it has one, is not shifted.
		IEnumerable<GameObject> query1 =
			from c in avator.gameObject.GetComponentsInChildren<Transform>() 
				where c!=avator
				select c.gameObject;
		GameObject[] resultObjs = query1.ToArray();

		foreach(GameObject g in resultObjs) {
			UIWidget widget=g.GetComponent<UIWidget>();
			if (widget!=null) {
				// The offset is added to the current depth rather than replacing it, so repeated
				// calls keep raising the depth; with a depth of 0 the assignment is skipped.
				int next=widget.depth+depth;
				if (widget.depth!=next) {
					widget.depth=next;
				}
			}
		} 
	}
	
	public void OpenRandom( System.Action<int> callback = null ) {
		List<string> list = new List<string>();
		// Scans keys Tips:TIPS0000 through Tips:TIPS0099 and skips missing or empty entries, so
		// gaps in the numbering do not end the scan.
		for(int i=0;i<tips_max_no;i++){
			string msg=StringManager.GetString("Tips:TIPS"+i.ToString("D4"));	
			if (msg!=null&&msg!=string.Empty) {
				list.Add(msg);
			}
		}
		if (list.Count>0) {
			string mess1=string.Empty;
			string mess2=string.Empty;
			string mess=list[UnityEngine.Random.Range(0, list.Count)];
			// The tip is split at its first colon: "A:B:C" gives title "A" and message "B:C". A
			// tip with no colon leaves both strings empty. If no tips are found, nothing opens and
			// the callback is never called.
			int wk=mess.IndexOf(':');
			if (wk>-1) {
				mess1=mess.Substring(0,wk);
				mess2=mess.Substring(wk+1);
			}
			this.Open(mess1, mess2, callback,"閉じる");
		}
	}
	
	public void Open( string title, string message, System.Action<int> callback = null, string okLabel = "閉じる") {
		if (HomeManager.Instance != null) {
			// HomeManager's tip flag is raised here and lowered by Deactive when the dialog
			// closes.
			HomeManager.Instance.is_disp_tips_dialog = true;
		}
		this.TitleLabel.text = title;
		JapaneseHyphenation jh = new JapaneseHyphenation();
		this.MessageLabel.text = jh.Convert(message, 14, 0);
		this.gameObject.SetActive(true);
		this.OkLabel.text = okLabel;
		this.Callback = callback;
		// Registers "Close" for the Android back key; Close pops it again.
		AndroidBackKeyManager.Push(this.gameObject, "Close");
		// Resetting the phase makes Update run the avatar setup and slide-in again on each Open.
		this.phase=0;
		this.isRunning=true;
	}
	
	public void OnClosePushed() {
		this.Close();
	}

	public void Close() {
		SoundManager.PlaySE("cancel");
		AndroidBackKeyManager.Pop();
		if( this.Callback != null )
		{
			// The callback always receives 0.
			this.Callback(0);
		}
		// Clearing the static reference before the teardown tweens lets a new Instance be built
		// while this one is still fading out.
		instance=null;
		TweenScale.Begin(this.gameObject.transform.FindChild("Panel").gameObject,0.5f,Vector3.zero);
		TweenAlpha.Begin(this.gameObject,0.5f,0.0f);
		// Deactive runs when the 0.5-second tweens end, and the object itself is destroyed after
		// one second.
		this.Invoke("Deactive",0.5f);
		Destroy (this.gameObject,1.0f);
	}

	public void Deactive(){
		if (HomeManager.Instance != null) {
			HomeManager.Instance.is_disp_tips_dialog = false;
		}
	}

	//接頭語ランダム
	public void OpenRandombyGroup(string prefix, System.Action<int> callback = null ) {
		List<string> list = new List<string>();
		// Unlike OpenRandom, numbering starts at 1 and the scan stops at the first missing entry.
		// For example, if prefix0001 to prefix0003 exist and prefix0004 does not, there are three
		// candidates.
		for(int i=1;i<tips_max_no;i++){
			string msg=StringManager.GetString(prefix+i.ToString("D4"));
			if (msg!=null&&msg!=string.Empty) {
				list.Add(msg);
			} else { 
				break;
			}
		}
		if (list.Count>0) {
			string mess1=string.Empty;
			string mess2=string.Empty;
			string mess=list[UnityEngine.Random.Range(0, list.Count)];
			int wk=mess.IndexOf(':');
			if (wk>-1) {
				mess1=mess.Substring(0,wk);
				mess2=mess.Substring(wk+1);
			}
			this.Open(mess1, mess2, callback,"閉じる");
		}
	}
}
