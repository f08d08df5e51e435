/*
 * Hosts one SpriteStudio animation object under an NGUI panel, keeps its draw queue just above the
 * panel's, and hands each finished animation to a Lua function named after the object.
 * SetSpriteStudio attaches the object and hooks its play-end callback. SetPTN starts a pose and
 * clears the end flags. The callback raises a flag that Update turns into one script call.
 */
using UnityEngine;
using System;
using SLua;
using RogueLib;

public class BOSSPanel : MonoBehaviour {
	static BOSSPanel instance;
	public static BOSSPanel Instance {
		get { return instance; }
	}

	Script_SpriteStudio_DrawManagerView ssdm;
	GameObject ssobj;
	
	/// <summary>
	/// endedAnimation1 is raised by the play-end callback, and endedAnimation2 stops Update from
	/// repeating the script call; SetPTN clears both.
	/// </summary>
	private bool endedAnimation1 = false, endedAnimation2 = false;
	private string animationName = string.Empty;
	
	void Awake() {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (ssdm != null) {
			// Places the sprites one step above the panel: with a starting queue of 3000 they draw
			// at 3001. RefreshQueue runs only when that value changes.
			int psqueue = GetComponent<UIPanel>().startingRenderQueue + 1;
			if (ssdm.OffsetDrawQueue != psqueue) {
				ssdm.OffsetDrawQueue = psqueue;
				ssdm.RefreshQueue();
			}
		}
		
		if (endedAnimation1 && !endedAnimation2) {
			endedAnimation2 = true;
			
			Debug.Log ("<color=red>End Animation</color>");
			
			// If no enemy matches the object's name, no script runs, yet endedAnimation2 stays set
			// until the next SetPTN.
			RogueLib.EnemyClass enemy = RogueLib.PVPEngine.enemyManager.FindEnemyForType(ssobj.name);
			if (enemy != null) {
				string func_name = ssobj.name + ".EndSSAnimation";
				
				ScriptMachine.Instance.Execute(func_name, new object[] { enemy, animationName });
			}
		}
	}

	public void SetSpriteStudio(GameObject go) {
		// Destroys the previous object, so the panel holds at most one at a time.
		if (ssobj != null) {
			UnityEngine.Object.Destroy(ssobj);
		}
		ssobj = go;
		ssobj.transform.parent = transform;
		ssdm = ssobj.GetComponent<Script_SpriteStudio_DrawManagerView>();
		
		Transform ss_part = ssobj.transform.FindChild("Animation_Poses_Control/Animation_Poses");
		if (ss_part != null) {
			Script_SpriteStudio_PartsRoot part_root = ss_part.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>();
			// The end callback is hooked only when this child path exists; without it, no end is
			// ever reported.
			part_root.FunctionPlayEnd = FunctionCallBackPlayEnd;
		}
	}
	
	public bool FunctionCallBackPlayEnd(GameObject ObjectControl)
	{
		endedAnimation1 = true;
		return true;
	}

	public void UnsetSpriteStudio() {
		// Drops the references without destroying the object.
		ssdm = null;
		ssobj = null;
		animationName = string.Empty;
	}
	
	public void SetPTN(string name, bool loop) {
		Transform ss_pose = ssobj.transform.FindChild("Animation_Poses_Control");
		if (ss_pose != null) {
			// "hide" only scales the poses to zero. It still clears the flags and records "hide"
			// as the animation name.
			if (name == "hide") {
				ss_pose.localScale = Vector3.zero;
			}
			else {
				
				ss_pose.localScale = Vector3.one;
				
				Transform ss_part = ss_pose.FindChild("Animation_Poses");
				if (ss_part != null) {
					int anm_num = ss_part.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationGetIndexNo(name);
					if (loop) {
						ss_part.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationPlay(
							anm_num, 0, -1, 0 , Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE);
					}
					else {
						ss_part.gameObject.GetComponent<Script_SpriteStudio_PartsRoot>().AnimationPlay(
							anm_num, 1, -1, 0 , Script_SpriteStudio_PartsRoot.PlayStyle.NO_CHANGE);
					}
				}
				else {
					Debug.Log ("null 2");
				}
			}
		}
		else {
			Debug.Log ("null 1");
		}
		
		// Clearing both flags lets the next animation end trigger a new script call, which
		// receives this name.
		endedAnimation1 = false;
		endedAnimation2 = false;
		animationName = name;
	}
}
