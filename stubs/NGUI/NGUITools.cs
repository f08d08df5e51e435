// Stands in for NGUI's NGUITools and NGUIMath: helpers over the object tree and widget rectangles.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first camera whose culling mask holds the layer, or null.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if ((cam.cullingMask & mask) != 0) return cam;
		return null;
	}

	/// <summary>True when the behaviour is enabled on an object active in the hierarchy.</summary>
	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	/// <summary>The first T on the transform or one of its parents, or null.</summary>
	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>Fits the object's BoxCollider, if any, around the widgets on it and under it.</summary>
	public static void UpdateWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, false);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The rectangle around every widget on and under `trans` (active and enabled ones unless
	/// considerInactive), in the space of `trans`; empty at its origin when there are none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
	{
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			Bounds local = w.CalculateBounds();
			foreach (Vector3 corner in new[] { local.min, local.max, new Vector3(local.min.x, local.max.y), new Vector3(local.max.x, local.min.y) })
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (any) b.Encapsulate(p);
				else b = new Bounds(p, Vector3.zero);
				any = true;
			}
		}
		return b;
	}
}
