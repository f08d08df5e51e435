/*
 * A manual test harness: Start builds a debug panel under the "Camera" object with thirty logging
 * buttons, and the public Test methods log results from the direction, path-finding and attribute
 * registry helpers to the Unity console. The nested Hoge types exist only to give the registry
 * test two keyed subclasses, "sample" and "sample2", to create.
 */
using UnityEngine;
using System;
using RogueLib;

using PellevoLib.CS;

public class DebugManager : MonoBehaviour {

	[AttributeUsage(AttributeTargets.Class)]
	public class HogeAttribute : RegisterAttribute {
		public HogeAttribute(params string[] keys) : base(keys) {
		}
	}

	public class Hoge{}

	[HogeAttribute("sample")]
	public class HogeSample : Hoge{}

	[HogeAttribute("sample2")]
	public class HogeSample2 : Hoge{}

	// Use this for initialization
	void Start () {
		GameObject root = GameObject.Find("Camera");
		var panel = DebugPanel.Create("debug menu", root);

		for(int i = 0; i < 30; i++){
			// This copies the index on each pass because the lambda captures a variable. Capturing
			// i directly would make every button log the loop's final value, 30.
			var num = i;
			panel.AddButton("hoge"+num, () => { UnityEngine.Debug.Log("hoge"+num); } );
		}

		panel.OnClose = () => { UnityEngine.Debug.Log("close!"); } ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PushClearData(){
		NetworkingDialog.Instance.Open();
	}

	public void TestDirection(){
		for(int i = -8; i < 8; i ++){
			UnityEngine.Debug.Log(DIRECTIONExtension.Rotate(DIRECTION.NORTH, i));
		}

		var dir = DIRECTION.NORTH;
		for(int i = 0; i < 8; i++){
			dir = dir.Rotate(1);
			UnityEngine.Debug.Log(i + " " + dir);
		}
		for(int i = 0; i < 8; i++){
			dir = dir.Rotate(-1);
			UnityEngine.Debug.Log(i + " " + dir);
		}
	}

	public void TestPathFinder(){
		string[] mapData = new string[]{
				  			 "11111111111"
				,			 "10000100001"
				,			 "10010100101"
				,			 "10110100001"
				,			 "10000000001"
				,			 "11111111111"
		};

		// The grid is indexed [x, y], with width taken from the first row (11) and height from the
		// row count (6). Every row is read at that width.
		var data = new int[mapData[0].Length, mapData.Length];

		for(int y = 0; y < mapData.Length; y++){
			for(int x = 0; x < mapData[0].Length; x++){
				// Each character is one cell: 1 is a wall and 0 is floor.
				data[x,y] = int.Parse(string.Empty + mapData[y][x]);
			}
		}

		var stepable = new PathFinder.Stepable((from, to) => data[to.x, to.y] != 0 ? 9999 : 1);
		// This has the same costs as stepable, but a diagonal step also costs 9999 when either
		// orthogonal neighbour is a wall, so paths cannot cut corners. Example: a move from (2,2)
		// to (3,3) checks data[3,2], which is 1 in row "10010100101", so the move is priced as
		// blocked.
		var diag = new PathFinder.Stepable((from, to) => {
			if(from.x != to.x && from.y != to.y){
				if(data[to.x, from.y] != 0 || data[from.x, to.y] != 0){
					return 9999;
				}
			}
			return data[to.x, to.y] != 0 ? 9999 : 1;
		});

		var finder = new PathFinder();

		{
			var path = finder.FindPath(new POINT(2,2), new POINT(7,2), 8, stepable);
			UnityEngine.Debug.Log(string.Join(", ", path.ConvertAll<string>(x => x.ToString()).ToArray()));
		}
		{
			var path = finder.FindPath(new POINT(2,2), new POINT(9,1), 14, diag);
			UnityEngine.Debug.Log(string.Join(", ", path.ConvertAll<string>(x => x.ToString()).ToArray()));
		}
		{
			var path = finder.FindOneWay(new POINT(3,4), DIRECTION.WEST, diag);
			UnityEngine.Debug.Log(string.Join(", ", path.ConvertAll<string>(x => x.ToString()).ToArray()));
		}
		{
			var path = finder.FindOneWay(new POINT(4,4), DIRECTION.NORTH, diag);
			UnityEngine.Debug.Log(string.Join(", ", path.ConvertAll<string>(x => x.ToString()).ToArray()));
		}
		{
			var path = finder.FindFill(new POINT(2,2), false, diag);
			UnityEngine.Debug.Log((path).Count);
		}
	}

	public void TestRegister(){
		var hoge = RegisterAttributeContainer<Hoge, HogeAttribute>.CreateEmptyObject("sample");
		UnityEngine.Debug.Log(hoge+"");
		hoge = RegisterAttributeContainer<Hoge, HogeAttribute>.CreateEmptyObject("sample2");
		UnityEngine.Debug.Log(hoge+"");
	}
}
