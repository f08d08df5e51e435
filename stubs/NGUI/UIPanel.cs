// Stands in for NGUI's UIPanel, UIRoot, UICamera and UIDrawCall: the screen's containers; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>The clipping rectangle: x, y its centre, z, w its size; a size of 0 clips nothing.</summary>
	public Vector4 baseClipRegion = Vector4.zero;

	public int startingRenderQueue = 3000;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>The size of the clipping rectangle, or of the screen when the panel clips nothing.</summary>
	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z > 0f && baseClipRegion.w > 0f) return new Vector2(baseClipRegion.z, baseClipRegion.w);
		return new Vector2(Screen.width, Screen.height);
	}

	/// <summary>Lays the panel out again at its anchors.</summary>
	public void Refresh()
	{
		UpdateAnchors();
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>Every enabled root, in the order they were enabled.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	protected virtual void OnEnable() { list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera of the UI event being handled: the last UI camera enabled.</summary>
	public static Camera currentCamera;

	protected virtual void OnEnable() { currentCamera = GetComponent<Camera>(); }

	protected virtual void OnDisable()
	{
		if (currentCamera == GetComponent<Camera>()) currentCamera = null;
	}
}

public class UIDrawCall : MonoBehaviour
{
	/// <summary>Frees the draw calls no panel uses; nothing is drawn, so there are none to free.</summary>
	public static void ReleaseInactive() { }
}
