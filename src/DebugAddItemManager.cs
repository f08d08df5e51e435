/*
 * Creates one button per item code in a comma-separated list when the scene starts. Each button is
 * a clone of a template, put into a grid, named by its code and labelled with the item's name from
 * ExcelDataManager. After that it lays out the grid and clamps the scroll view within bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugAddItemManager : MonoBehaviour
{
	public GameObject buttonBase;
	public UIGrid grid;
	private string itemCodeList = "I94,I93,S31,T99,I92,B01,T01,T02,T03,T06,T09,T10,T13,T04,T05,T14,T15,T16,I05,I25,I06,I26,I07,I08,I29,I09,I10,I11,I12,I13,I14,I15,I16,I17,I27,I28,S06,S11,S15,S16,S17,S18,S19,S20,S21,S22,S23,S32,S24,S33,S02,S03,S05,S36,S37,I99,I98,I97,I96,I95,I94,I93,I92";
	
	void Start ()
	{
		// Codes listed twice, such as I94 and I92, each get two buttons with the same name.
		List<string> list = new List<string> (itemCodeList.Split (','));
		foreach (string itemCode in list) {
			var go = Instantiate (buttonBase) as GameObject;
			go.transform.parent = grid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = itemCode;
			go.SetActive (true);
			var item = ExcelDataManager.Instance.GetItemFromItemCode (itemCode);
			// An unknown code keeps the template's label text.
			if (item != null) {
				go.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = item.name;
			}
		}
		grid.Reposition ();
		this.transform.FindChild ("Scroll View").gameObject.GetComponent<UIScrollView> ().RestrictWithinBounds (true);
	}
	
	void Update ()
	{
	
	}
}
