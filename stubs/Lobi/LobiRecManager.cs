// Stand-in for the Lobi Rec recorder component (LobiRecManager): this machine has no screen recorder, so it is not supported, never records and uploads nothing; it keeps the settings it is given.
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
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

	public bool IsSupported() { return false; }

	public void StartRecording()
	{
		IsRecording = IsSupported();
	}

	public void StopCapturing()
	{
		IsRecording = false;
	}

	/// <summary>Nothing was recorded, so there is nothing to upload.</summary>
	public void Upload() { }

	public void UploadPVP(int dungeonId) { }
}
