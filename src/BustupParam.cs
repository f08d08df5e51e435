/*
 * Saves the widget's colour the first time either method runs and always tints from that saved
 * colour, so repeated BACK/1 calls never darken further. The subclasses only choose which widget
 * component gets tinted.
 */
using UnityEngine;

/// <summary>
/// 立ち絵の色の切り替え。"BACK/1" で奥に下がった暗い色、それ以外と ResetParam で元の色。
/// BustupParam は UISprite、BustupParamTexture は UITexture の立ち絵に付く。
/// </summary>
public abstract class BustupTone : MonoBehaviour {
	public Color backColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	bool saved;
	Color original;

	protected abstract UIWidget Widget { get; }

	public void SetParam(string param) {
		Save();
		// With the default backColor each channel is halved, so white (1,1,1,1) becomes
		// (0.5,0.5,0.5,1) and alpha is kept.
		Widget.color = (param == "BACK/1") ? original * backColor : original;
	}

	public void ResetParam() {
		Save();
		Widget.color = original;
	}

	void Save() {
		if (!saved) {
			original = Widget.color;
			saved = true;
		}
	}
}

public class BustupParam : BustupTone {
	protected override UIWidget Widget {
		get { return GetComponent<UISprite>(); }
	}
}
