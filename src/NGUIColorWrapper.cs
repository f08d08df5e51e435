using UnityEngine;

/// <summary>
/// add NGUI Widget color accessor.
/// </summary>

[RequireComponent(typeof(UIWidget))]
public class NGUIColorWrapper : MonoBehaviour {

	UIWidget mWidget;
	public Color color = new Color(1f, 1f, 1f, 1f);

	void Awake () {
		mWidget = gameObject.GetComponent<UIWidget>();
	}

	/// <summary>
	/// Copied every frame, so this field overrides any color set directly on the widget.
	/// </summary>
	void Update () {
		mWidget.color = color;
	}
}
