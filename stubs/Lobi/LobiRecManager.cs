// Stand-in for the Lobi Rec recorder component (LobiRecManager): kept across scenes once shown; this machine has no screen recorder, so a recording is started and stopped but captures nothing, and its upload screen for the recorded movie is only counted; it keeps the settings it is given.
using UnityEngine;

public class LobiRecManager : MonoBehaviour
{
	public static LobiRecManager Instance { get; private set; }

	public bool RecordingMode;
	public bool UseMic;
	public bool UseCamera;
	public bool IsRecording { get; private set; }
	public int UploadRequests { get; private set; }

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

	/// <summary>The upload screen for the recorded movie: no Lobi here, so it is only counted.</summary>
	public void Upload() { UploadRequests++; }

	public void UploadPVP(int dungeonId) { UploadRequests++; }
}
