/*
 * Implements WindowManager.IFrameWindow with empty virtual lifecycle hooks, so subclasses override
 * only those they need.
 */
using UnityEngine;

public class FrameWindowBase : MonoBehaviour, WindowManager.IFrameWindow
{
	public virtual void OnFrameStart(FrameOption opt)
	{
	}

	public virtual void OnFrameActivate()
	{
	}

	public virtual void OnFrameDeactivate()
	{
	}

	public virtual void OnFrameFinish()
	{
	}
}
