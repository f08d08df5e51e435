/*
 * Draws a skill's area as a 9x9 grid of sprites centred on the user. Each offset is shifted by 4
 * into an array index, and each sprite sits 24 units apart. The grid is built lazily on first
 * access. Every set call first resets the grid: the centre cell becomes self, the others off, and
 * the image is hidden. The result is either element-coloured cells or one scope image.
 */
using System.Collections.Generic;
using RogueLib;
using UnityEngine;

/// <summary>
/// スキルの効果範囲。使う者を中心(0,0)にした 9x9 のマス（上が北）に、範囲のマスを属性の色で出す。
/// 範囲の画像があるときはマスの代わりにその画像を出す。
/// </summary>
public class SkillScopeGridManager : MonoBehaviour {
	const int Size = 9;
	const int CellSize = 24;

	public UISprite spriteImage;

	UISprite[,] cells;

	public void SetSkillScopeImage(string imageName) {
		ClearSkillScopeGrid();
		spriteImage.spriteName = imageName;
		spriteImage.gameObject.SetActive(true);
	}

	/// <summary>
	/// positions は中心からのずれ。範囲外のものは出さない。
	/// </summary>
	public void SetSkillScopeGrid(List<POINT> positions, string element) {
		ClearSkillScopeGrid();
		var half = Size / 2;
		foreach (var p in positions) {
			// Offsets beyond ±4 on either axis are dropped. For example, (-4, 2) lands on cell [0,
			// 6].
			if (Mathf.Abs(p.x) <= half && Mathf.Abs(p.y) <= half) {
				// The sprite name is "skill_scope_" plus the element in lower case. A null element
				// throws.
				Cells[p.x + half, p.y + half].spriteName = "skill_scope_" + element.ToLower();
			}
		}
	}

	public void ClearSkillScopeGrid() {
		spriteImage.gameObject.SetActive(false);
		var half = Size / 2;
		for (int x = 0; x < Size; x++) {
			for (int y = 0; y < Size; y++) {
				Cells[x, y].spriteName = (x == half && y == half) ? "skill_scope_self" : "skill_scope_off";
			}
		}
	}

	UISprite[,] Cells {
		get {
			// Builds 81 child sprites once, named by their offsets, at (offset × 24) local
			// position.
			if (cells == null) {
				cells = new UISprite[Size, Size];
				var half = Size / 2;
				for (int x = 0; x < Size; x++) {
					for (int y = 0; y < Size; y++) {
						var obj = new GameObject("Cell(" + (x - half) + "," + (y - half) + ")");
						obj.transform.parent = transform;
						obj.transform.localScale = Vector3.one;
						obj.transform.localPosition = new Vector3((x - half) * CellSize, (y - half) * CellSize, 0);
						cells[x, y] = obj.AddComponent<UISprite>();
					}
				}
			}
			return cells;
		}
	}
}
