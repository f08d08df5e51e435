// Stands in for NGUI's UIWidgetContainer, UIButtonColor and UIButton: a button pressed by the OnPress and OnClick messages.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	protected State mState = State.Normal;
	[SerializeField] Color mDefaultColor = Color.white;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>The colour of the widget on this object in the normal state.</summary>
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set
		{
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null && mState == State.Normal) w.color = value;
		}
	}

	public virtual void SetState(State state, bool immediate)
	{
		mState = state;
	}

	public virtual void OnPress(bool isPressed)
	{
		if (enabled && mState != State.Disabled) state = isPressed ? State.Pressed : State.Normal;
	}
}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Set when the button is clicked; the game clears it to wait for the next click.</summary>
	public bool isOnClick;

	public string pressedSprite;
	public string disabledSprite;

	string mNormalSprite;

	/// <summary>The sprite shown in the normal state; at first the sprite's own name.</summary>
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sp = GetComponent<UISprite>();
				if (sp != null) mNormalSprite = sp.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	public bool isEnabled
	{
		get { return enabled && mState != State.Disabled; }
		set
		{
			if (isEnabled != value) SetState(value ? State.Normal : State.Disabled, true);
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite)) SetSprite(pressedSprite);
		else if (state == State.Disabled && !string.IsNullOrEmpty(disabledSprite)) SetSprite(disabledSprite);
		else SetSprite(normalSprite);
	}

	void SetSprite(string name)
	{
		UISprite sp = GetComponent<UISprite>();
		if (sp != null && !string.IsNullOrEmpty(name)) sp.spriteName = name;
	}

	/// <summary>A touch on the button: runs its onClick delegates with `current` set to it.</summary>
	public virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		isOnClick = true;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
