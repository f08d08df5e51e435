using UnityEngine;

/// <summary>
/// UITexture の立ち絵の色の切り替え（BustupTone）
/// </summary>
public class BustupParamTexture : BustupTone {
	protected override UIWidget Widget {
		get { return GetComponent<UITexture>(); }
	}
}
