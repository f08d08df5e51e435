// Stands in for NGUI's UISpriteAnimation: steps the sprite on this object through its atlas's frames named with a prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	List<string> mFrames;
	int mIndex = 0;
	float mDelta = 0f;
	bool mActive = true;

	public bool isPlaying { get { return mActive; } }

	/// <summary>Each frame: shows the next sprite name every 1 / framesPerSecond seconds.</summary>
	protected virtual void Update()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (!mActive || framesPerSecond <= 0 || sprite == null || sprite.atlas == null) return;
		if (mFrames == null) mFrames = sprite.atlas.GetListOfSprites(namePrefix);
		if (mFrames.Count < 2) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate && mActive)
		{
			mDelta -= rate;
			if (++mIndex >= mFrames.Count)
			{
				mIndex = 0;
				mActive = loop;
			}
			sprite.spriteName = mFrames[mIndex];
		}
	}

	/// <summary>Back to the first frame, playing.</summary>
	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && mFrames != null && mFrames.Count > 0) sprite.spriteName = mFrames[0];
	}
}
