// Stand-in for the SpriteStudio player (Library_SpriteStudio, Script_SpriteStudio_PartsRoot, Script_SpriteStudio_DrawManagerView): keeps which animation plays, for how long, and its colour blend; draws nothing.
using UnityEngine;

public static class Library_SpriteStudio
{
	public enum KindColorOperation { NON = 0, MIX, ADD, SUB, MUL }

	/// <summary>One animation of a SpriteStudio asset: its name and its frames.</summary>
	[System.Serializable]
	public class AnimationInformationPlay
	{
		public string Name = string.Empty;
		public int FrameStart;
		public int FrameEnd;
		public int FramePerSecond = 60;

		public float Length { get { return FramePerSecond <= 0 ? 0f : (FrameEnd - FrameStart + 1) / (float)FramePerSecond; } }
	}

	[System.Serializable]
	public class AnimationData
	{
		public int ID;
	}
}

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE = -1, NORMAL = 0, PINGPONG }

	/// <summary>Called when an animation played a set number of times ends; returning false destroys the object.</summary>
	public delegate bool FunctionCallBackPlayEnd(GameObject ObjectControl);

	public class ColorBlendOverwrite
	{
		public Library_SpriteStudio.KindColorOperation Operation = Library_SpriteStudio.KindColorOperation.NON;
		public Color Color = Color.white;

		public void SetOverall(Library_SpriteStudio.KindColorOperation KindOperation, ref Color DataColor)
		{
			Operation = KindOperation;
			Color = DataColor;
		}
	}

	public Library_SpriteStudio.AnimationInformationPlay[] ListInformationPlay = new Library_SpriteStudio.AnimationInformationPlay[0];
	public FunctionCallBackPlayEnd FunctionPlayEnd;
	public int AnimationNo = -1;
	public int PlayTimes;
	public float RateSpeed = 1f;
	public PlayStyle Style = PlayStyle.NORMAL;
	public bool IsPlaying { get; private set; }

	readonly ColorBlendOverwrite colorBlend = new ColorBlendOverwrite();
	float elapsed;

	public int AnimationGetIndexNo(string Name)
	{
		for (int i = 0; i < ListInformationPlay.Length; i++) {
			if (ListInformationPlay[i].Name == Name) return i;
		}
		return -1;
	}

	/// <summary>Plays animation No, PlayTimes times (0: for ever); a negative argument keeps the current value.</summary>
	public bool AnimationPlay(int No = -1, int CountPlay = -1, int FrameInitial = -1, float RateSpeedTimeProgress = 0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE)
	{
		if (No >= 0) AnimationNo = No;
		if (AnimationNo < 0 || AnimationNo >= ListInformationPlay.Length) return false;
		if (CountPlay >= 0) PlayTimes = CountPlay;
		if (RateSpeedTimeProgress > 0f) RateSpeed = RateSpeedTimeProgress;
		if (KindStylePlay != PlayStyle.NO_CHANGE) Style = KindStylePlay;
		elapsed = 0f;
		IsPlaying = true;
		return true;
	}

	public ColorBlendOverwrite DataGetColorBlendOverwrite()
	{
		return colorBlend;
	}

	void Update()
	{
		if (!IsPlaying || PlayTimes <= 0) return;
		elapsed += Time.deltaTime * RateSpeed;
		if (elapsed < ListInformationPlay[AnimationNo].Length * PlayTimes) return;
		IsPlaying = false;
		if (FunctionPlayEnd != null && !FunctionPlayEnd(gameObject)) Destroy(gameObject);
	}
}

public class Script_SpriteStudio_DrawManagerView : MonoBehaviour
{
	public int OffsetDrawQueue;
	public int DrawQueue { get; private set; }

	/// <summary>Takes OffsetDrawQueue as the draw order.</summary>
	public void RefreshQueue()
	{
		DrawQueue = OffsetDrawQueue;
	}
}
