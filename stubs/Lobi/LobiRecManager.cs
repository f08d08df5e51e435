// Stand-in for the Lobi Rec recorder component (LobiRecManager), kept across the scenes: a supported recorder that keeps the settings it is given and whether it is recording, but captures no screen and uploads nothing.
using UnityEngine;

public class LobiRecManager : MonoBehaviour
{
	public static LobiRecManager Instance { get; private set; }

	public bool RecordingMode;
	public bool UseMic;
	public bool UseCamera;
	public bool IsRecording { get; private set; }

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

	public bool IsSupported() { return true; }

	public void StartRecording()
	{
		IsRecording = IsSupported();
	}

	public void StopCapturing()
	{
		IsRecording = false;
	}

	/// <summary>Nothing was captured, so there is nothing to upload.</summary>
	public void Upload() { }

	public void UploadPVP(int dungeonId) { }
}
