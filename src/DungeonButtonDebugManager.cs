/*
 * Builds the debug dungeon list once user data is ready. For each dungeon in every DEBUG-kind
 * area, it clones the "DungeonButtonBase" child and names the clone "Debug001", "Debug002" and so
 * on, so DungeonButton.ClickButton takes its Debug path. It then clamps the scroll view to its
 * content.
 */
using System.Collections;
using PellevoLib.CS;
using UnityEngine;

public class DungeonButtonDebugManager : MonoBehaviour {
	private GameObject dungeonButtonBase;
	
	private IEnumerator Start()
	{
		while (!Singleton<UserData>.Instance.IsReady) {
			yield return 0;
		}
		
		dungeonButtonBase = transform.FindChild("DungeonButtonBase").gameObject;
		
		SetDebugButtons();
	}
	
	public void SetDebugButtons()
	{
		int idx = 0;
		foreach (var pair in StageDataManager.Instance.areaDataDict)
		{
			if (pair.Value.kind == "DEBUG")
			{
				foreach (var dungeon in pair.Value.dungeons)
				{
					GameObject obj = (GameObject)GameObject.Instantiate(dungeonButtonBase);
					obj.transform.parent = this.gameObject.transform;
					// idx is shared across areas so rows never overlap; the third button sits at y
					// = -240.
					obj.transform.localPosition = new Vector3(0, -120 * idx , 0);
					obj.transform.localScale = Vector3.one;
					obj.name = "Debug" + string.Format( "{0:D3}", idx + 1 );
					
					string name = string.Empty + dungeon.id + "\n" + dungeon.description;
					obj.GetComponent<DungeonButton>().SetID( dungeon.id );
					obj.GetComponent<DungeonButton>().SetName( name );
					obj.GetComponent<DungeonButton>().SetProperty( "NORMAL" );
					obj.SetActive( true );
					obj.GetComponent<DungeonButton>().SetDefault();
					
					idx++;
				}
			}
		}
		
		this.transform.parent.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds( true );
	}
}
