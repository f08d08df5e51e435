/*
 * Shows a skill's reach as a 7 by 9 grid of highlight cells centred on the player. Start clones
 * the CursorBase child once per cell, spaced in MC_WIDTH steps around the centre, and finds the
 * map filter object. SetSkillScopeGrid lights the cells of target points in range and shows the
 * filter. ClearSkillScopeGrid hides the cells and the filter again, and it relies on Start having
 * built the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PellevoLib.CS;
using RogueLib;

public class GuideGridManager : MonoSingleton<GuideGridManager> {
	const int MAX_GRID_WIDTH = 7;
	const int MAX_GRID_HEIGHT = 9;
	GameObject[,] gridObjectArray = new GameObject[MAX_GRID_WIDTH, MAX_GRID_HEIGHT];
	GameObject cursorBase;
	GameManager gameManager;
	GameObject filterMapObject;
	// Use this for initialization
	void Start () {
		cursorBase = transform.FindChild("CursorBase").gameObject;
		gameManager = GameManager.Instance;
		
		for(int i = 0; i < MAX_GRID_HEIGHT; i++){
			for(int j = 0; j < MAX_GRID_WIDTH; j++){
				makeGridCursor(j, i);
			}
		}
		filterMapObject = transform.parent.parent.FindChild("FilterMapObject").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void makeGridCursor(int x, int y){
		GameObject obj = (GameObject)Instantiate(cursorBase);
		obj.transform.parent = transform;
		// Indexes x 0..6 and y 0..8 become offsets -3..3 and -4..4, so cell (3,4) sits at the
		// centre. Both axes use MC_WIDTH as the step.
		obj.transform.localPosition = new Vector3((x - 3) * gameManager.MC_WIDTH, (y - 4) * gameManager.MC_WIDTH, 0);
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		gridObjectArray[x,y] = obj;
	}
	public void SetSkillScopeGrid(List<POINT> targets, Color element_col) {
		if(targets == null) return;
		POINT pl_pos = RogueLib.PlayerManager.Instance.playerClass.position;
		// Old highlights are cleared first, so only the new targets stay lit. A null list returns
		// before this line and leaves the old highlights in place.
		ClearSkillScopeGrid();
		// Points more than 3 columns or 4 rows from the player are dropped, which keeps every
		// index inside the grid.
		var vailds = targets.Where(p => {
			POINT delta = p - pl_pos;
			return (Mathf.Abs(delta.x) <= 3 && Mathf.Abs(delta.y) <= 4);
		});
		foreach(POINT p in vailds){
			int x = p.x - pl_pos.x + 3;
			// The row index flips map y, so a smaller map y appears higher: a player at (10,10)
			// and a target at (12,8) light cell (5,6).
			int y = pl_pos.y - p.y + 4;
			GameObject grid = gridObjectArray[x,y].transform.FindChild("Sprite(Light)").gameObject;
			grid.SetActive(true);
			grid.GetComponent<UISprite>().color = element_col;
		}
		filterMapObject.SetActive(true);
	}
	public void ClearSkillScopeGrid() {
		for(int i = 0; i < MAX_GRID_HEIGHT; i++){
			for(int j = 0; j < MAX_GRID_WIDTH; j++){
				gridObjectArray[j,i].transform.FindChild("Sprite(Light)").gameObject.SetActive(false);
			}
		}
		filterMapObject.SetActive(false);
	}
}
