/*
 * Builds a 9 by 13 grid of dark filter tiles around a centre cell. It sets their transparency, and
 * that of a separate wall sprite, by whether the player is in an aisle or a room and by the
 * engine's map mask type. Start creates the tiles once. SetAisle and SetRoom only change alpha
 * values afterwards, and both hide everything when the mask type is 0.
 */
using UnityEngine;
using RogueLib;

public class MapDarkManager : MonoBehaviour {
	public GameObject mapDarkWallSprite;
	public GameObject mapDarkPrefab;
	
	const int MAPCHIP_WIDTH = 88;
	const int DARK_WIDTH = 9;
	const int DARK_HEIGHT = 13;
	const int DARK_CX = 4;
	const int DARK_CY = 6;
	
	/// <summary>
	/// Static, so it is shared by every instance. Cells left without a tile stay null, which is why
	/// every loop checks for null.
	/// </summary>
	public static GameObject[,] darkObjectArray = new GameObject[DARK_WIDTH,DARK_HEIGHT];
	
	//開始時に作る	//マップマスクは、ミニマップの裏に作る
	void Start () {
		mapDarkWallSprite.gameObject.SetActive (true);
		for (int i = 0; i < DARK_WIDTH; i++) {
			for (int j = 0; j < DARK_HEIGHT; j++) {
				makeMapDarkFilter(i, j);
			}
		}
	}
	//1個づつ作る
	void makeMapDarkFilter(int x, int y) {
		int absx = System.Math.Abs (x - DARK_CX);
		int absy = System.Math.Abs (y - DARK_CY);
		// The centre and its four orthogonal neighbours get no tile, which leaves a plus-shaped
		// opening. The four diagonal neighbours get a corner sprite below.
		if ((absx <= 1) && (absy <= 1)) {
			if (absx == 0 || absy == 0) {
				return;
			}
		}
		// Tile (0, 0) sits at (-4 * 88, -6 * -88) = (-352, 528).
		Vector3 pos = new Vector3 ((x-DARK_CX) * MAPCHIP_WIDTH,(y-DARK_CY) * -MAPCHIP_WIDTH,0);
		GameObject tile = (GameObject)Instantiate (mapDarkPrefab, pos, Quaternion.identity);
		tile.transform.parent = this.gameObject.transform;
		tile.transform.localPosition = pos;
		tile.transform.localScale = Vector3.one;
		if (absx == 1 && absy == 1) {
			UISprite sp = tile.GetComponent<UISprite>();
			sp.spriteName = "map_dark_filter_c";
			sp.MakePixelPerfect();
			float ang = 0;
			// The offset (-1, 1) keeps angle 0; the other three corners turn by 270, 180 and 90
			// degrees.
			if ((x -DARK_CX) == -1 && (y -DARK_CY) == -1) {
				ang = 270;
			} else if ((x -DARK_CX) == 1 && (y -DARK_CY) == -1) {
				ang = 180;
			} else if ((x -DARK_CX) == 1 && (y -DARK_CY) == 1) {
				ang = 90;
			}
			tile.transform.localRotation = Quaternion.Euler (0f, 0f, ang);
		}
		darkObjectArray [x, y] = tile.gameObject;
	}
	
	//通路にいる時の、通過済み通路表示
    public void SetAisle() 
	{
		if (RogueEngine.Instance.GetMapMaskType () == 0) {	//TypeがOFF
			mapDarkWallSprite.GetComponent<UISprite>().alpha = 0;
			for (int i = 0; i < DARK_WIDTH; i++) {
				for (int j = 0; j < DARK_HEIGHT; j++) {
					if (darkObjectArray [i, j] != null) {
						UIWidget mapdark = darkObjectArray [i, j].gameObject.GetComponent<UIWidget>();
						mapdark.alpha = 0;	//0の意味があるのか分からないけど　
					}
				}
			}
		} else {
			// In an aisle the wall sprite is hidden in both branches, so only the tiles show the
			// mask.
			mapDarkWallSprite.GetComponent<UISprite>().alpha = 0;
			for (int i = 0; i < DARK_WIDTH; i++) {
				for (int j = 0; j < DARK_HEIGHT; j++) {
					if (darkObjectArray [i, j] != null) {
						UIWidget mapdark = darkObjectArray [i, j].gameObject.GetComponent<UIWidget>();
						mapdark.alpha = 0.5f;	//通路の目地目地模様だけ見せるのは新鮮過ぎて却下
					}
				}
			}
		}
    }
	//部屋にいる時の、通過済み通路表示
    public void SetRoom( int roomNo ) 
	{
		//何も表示しない
		if (RogueEngine.Instance.GetMapMaskType () == 0) {	//TypeがOFF
			mapDarkWallSprite.GetComponent<UISprite>().alpha = 0;
			for (int i = 0; i < DARK_WIDTH; i++) {
				for (int j = 0; j < DARK_HEIGHT; j++) {
					if (darkObjectArray [i, j] != null) {
						UIWidget mapdark = darkObjectArray [i, j].gameObject.GetComponent<UIWidget>();
						mapdark.alpha = 0;	//0の意味があるのか分からないけど　
					}
				}
			}
		} else {
			// In a room the opposite holds: the wall sprite carries the mask and every tile is
			// hidden.
			mapDarkWallSprite.GetComponent<UISprite>().alpha = 0.5f;
			for (int i = 0; i < DARK_WIDTH; i++) {
				for (int j = 0; j < DARK_HEIGHT; j++) {
					if (darkObjectArray [i, j] != null) {
						UIWidget mapdark = darkObjectArray [i, j].gameObject.GetComponent<UIWidget>();
						mapdark.alpha = 0;	//0の意味があるのか分からないけど　
					}
				}
			}
		}		

	}
}
