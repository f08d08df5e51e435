/*
 * Places a half-transparent dark filter sprite on a map cell. maskId picks the sprite and its
 * rotation. An id other than 0, 1, 3, 7 or 9 leaves the sprite and rotation as they were. Cells
 * sit 100 units apart, and y grows downward.
 */
using UnityEngine;
using RogueLib;

public class MapChipMaskObject : MapChipBase
{
	//マスク用
	public void LoadMaskChip(ref int _x, ref int _y, ref int  maskId, int depth = 100)
	{
		positionX = _x;
		positionY = _y;
		type = 5;
		if (maskId == 0) {
			GetComponent<UISprite>().spriteName = "map_dark_filter_s";
			transform.localRotation = Quaternion.Euler (0, 0, 0f);
		} else if (maskId == 1) {
			GetComponent<UISprite>().spriteName = "map_dark_filter_c";
			transform.localRotation = Quaternion.Euler (0, 0, 180f);
		} else if (maskId == 3) {
			GetComponent<UISprite>().spriteName = "map_dark_filter_c";
			transform.localRotation = Quaternion.Euler (0, 0, 270f);
		} else if (maskId == 7) {
			GetComponent<UISprite>().spriteName = "map_dark_filter_c";
			transform.localRotation = Quaternion.Euler (0, 0, 90f);
		} else if (maskId == 9) {
			GetComponent<UISprite>().spriteName = "map_dark_filter_c";
			transform.localRotation = Quaternion.Euler (0, 0, 0f);
		}
		// Cell (2, 3) lands at (200, -300).
		transform.localPosition = new Vector3(_x * 100, _y * (-100));
		transform.GetComponent<UIWidget>().depth = depth;
		transform.GetComponent<UIWidget>().alpha = 0.5f ;
	}
}
