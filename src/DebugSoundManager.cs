/*
 * Plays debug clips by name. On Awake the component registers itself as the static instance and
 * adds one non-looping AudioSource per clip to its "AudioSources" child. Play stops every playing
 * source, then starts the first one whose clip name matches.
 */
using UnityEngine;

public class DebugSoundManager : MonoBehaviour {
	private static DebugSoundManager instance;
	static public DebugSoundManager Instance { get { return instance; } }
	public UnityEngine.AudioClip[] audioClips;
	AudioSource[] audioSources;

	void Awake () {
		instance = this;

		// Without the "AudioSources" child, the slots stay null, and Play and Stop skip them.
		this.audioSources = new AudioSource[audioClips.Length];

		Transform tr = this.transform.FindChild ("AudioSources");
		if (tr != null) {
			GameObject targetObj = tr.gameObject;

			for (int i = 0; i < audioClips.Length; i++) {
				this.audioSources [i] = targetObj.AddComponent <AudioSource>();

				this.audioSources [i].playOnAwake = false;
				this.audioSources [i].mute = false;
				this.audioSources [i].loop = false;
				this.audioSources [i].clip = audioClips[i];
			}
		}
	}
	public static void Play(string name)
	{	
		Stop ();

		foreach (var audioS in Instance.audioSources) {
			if (audioS != null && audioS.clip != null && audioS.clip.name == name) {
				audioS.Play ();
				return;
			}
		}
	}
	public static void Stop()
	{
		foreach (var audioS in Instance.audioSources) {
			if (audioS != null && audioS.isPlaying) {
				audioS.Stop ();
			}
		}
	}
}
