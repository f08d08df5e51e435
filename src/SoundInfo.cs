/*
 * Plays one sound entry through this object's AudioSource. Setup adds or resets the source.
 * PlayClip looks up the entry's settings and loads the clip through SoundManager, asynchronously
 * unless the same name is replayed. While playing, Update applies mute, then a fade-out, or
 * otherwise a squeeze that lowers volume. soundName and isLoading are shared between PlayClip, its
 * load callback and StopClip, so a stale load result is ignored. Setup must run first, because the
 * other members use the AudioSource without creating it.
 */
using UnityEngine;

public class SoundInfo : MonoBehaviour {
	public string soundName{
		get;
		private set;
	}
	/// <summary>
	/// Looks up the entry by soundName on every read. It returns UNKNWON once ResetParam has
	/// cleared the name.
	/// </summary>
	public ExcelSoundLists.OVERLAP_TYPE OverlapType{
		get{
			var data = SoundManager.Instance.GetSoundList(soundName);
			if(data != null){
				return ExcelSoundLists.overlayType(data.overlapType);
			}
			return ExcelSoundLists.OVERLAP_TYPE.UNKNWON;
		}
	}
	public ExcelSoundLists.VOLUME_TYPE VolumeType{
		get{
			var data = SoundManager.Instance.GetSoundList(soundName);
			if(data != null){
				return ExcelSoundLists.volumeType(data.volumeType);
			}
			return ExcelSoundLists.VOLUME_TYPE.UNKNWON;
		}
	}
	float volume;
	float fadeTime = 0;
	/// <summary>
	/// Seconds elapsed since FadeOut started.
	/// </summary>
	float fadeTimder;
	bool IsSqueeze = false;
	/// <summary>
	/// A multiplier on volume; PlayInitialize treats 1 as no squeeze.
	/// </summary>
	float squeezeVolume = 0;
	float squeezeFadeTime = 0;
	float squeezeFadeTimer = 0;

	bool isLoading;
	/// <summary>
	/// Reports true while a clip is still loading, before the AudioSource has started.
	/// </summary>
	public bool IsPlaying
	{
		get{
			if(isLoading){
				return true;
			}
			if (GetComponent<AudioSource> () == null) {
				return false;
			}
			return GetComponent<AudioSource> ().isPlaying;
		}
	}
	void Update(){
		if (IsPlaying) {
			if (SoundManager.Instance.MuteFlag) {
				GetComponent<AudioSource> ().mute = true;
			} else {
				GetComponent<AudioSource> ().mute = false;
				// A fade-out takes precedence over a squeeze. For example, with volume 0.8 and
				// fadeTime 2, after 0.5 s the volume is 0.8 × 0.75 = 0.6. At 2 s StopClip stops
				// playback and resets state.
				if (fadeTime != 0) {
					fadeTimder += Time.deltaTime;
					if (fadeTimder < fadeTime) {
						GetComponent<AudioSource> ().volume = volume * (1f - fadeTimder / fadeTime);
					} else {
						StopClip();
					}
				} else if (IsSqueeze) {
					squeezeFadeTimer += Time.deltaTime;
					// For example, with volume 1, squeezeVolume 0.3 and a 1 s fade, at 0.5 s Lerp
					// gives 0.65. After that the volume holds at 0.3.
					if (squeezeFadeTimer < squeezeFadeTime) {
						GetComponent<AudioSource> ().volume = Mathf.Lerp(volume,volume * squeezeVolume, squeezeFadeTimer / squeezeFadeTime);
					} else {
						GetComponent<AudioSource> ().volume = volume * squeezeVolume;
					}
				} else {
					// With no fade or squeeze, this re-applies the base volume, including a value
					// recomputed by ChangeVolume.
					if(GetComponent<AudioSource> ().volume != volume){
						GetComponent<AudioSource> ().volume = volume;
					}
				}
			}
		}
	}
	public void Setup(){
		if (GetComponent<AudioSource> () == null) {
			this.gameObject.AddComponent<AudioSource> ();
		}
		ResetAudioSource ();
		ResetParam ();
	}
	void ResetAudioSource(){
		AudioSource source = GetComponent<AudioSource>();
		source.clip = null;
		source.mute = false;
		source.bypassEffects = false;
		source.bypassListenerEffects = false;
		source.playOnAwake = false;
		source.loop = false;
		// 128 is the middle of the AudioSource priority range.
		source.priority = 128;
		source.volume = 1;
		source.pitch = 1;
		source.pan = 0;
	}
	void ResetParam(){
		isLoading = false;
		soundName = string.Empty;
		fadeTime = 0;
		IsSqueeze = false;
		squeezeVolume = 0;
		squeezeFadeTime = 0;
		squeezeFadeTimer = 0;
	}
	/// <summary>
	/// Clearing soundName means the next PlayClip, even with the same name, loads the clip again.
	/// </summary>
	public void StopClip(){
		AudioSource source = GetComponent<AudioSource>();
		source.volume = 0;
		source.Stop();
		source.clip = null;
		ResetParam ();
	}
	public void PlayClip(ExcelSoundLists.SoundList soundData){
		isLoading = true;
		AudioSource audio = GetComponent<AudioSource>();
		// A repeat of the current name replays the assigned clip without loading.
		if (soundData.name == soundName) {
			PlayInitialize (soundData);
			audio.Play();
			isLoading = false;
			return;
		}
		soundName = soundData.name;
		// The callback drops its clip if StopClip cleared isLoading, or if a later PlayClip
		// changed soundName, during the load.
		SoundManager.Instance.LoadAudioClipAsync (soundData, (clipData) => {
			if(!isLoading || soundName != soundData.name){
				return;
			}
			if(clipData != null){
			    PlayInitialize(soundData);
				audio.clip = clipData;
				audio.Play();
				isLoading = false;
			}else{
				UnityEngine.Debug.Log ("cant play sound:" + soundData.name + " (" + soundData.filename + ")");
				isLoading = false;
			}
		});
	}
	public void Replay(){
		var audio = GetComponent<AudioSource> ();
		if (audio) {
			audio.Stop ();
			audio.Play ();
		}
	}
	/// <summary>
	/// VolumeType reads soundName, which PlayClip sets before this runs. An UNKNWON type leaves
	/// volume at its previous value. Pitch 150 becomes 1.5.
	/// </summary>
	void PlayInitialize(ExcelSoundLists.SoundList soundData){
		if (VolumeType == ExcelSoundLists.VOLUME_TYPE.BGM) {
			volume = (float)soundData.volume * (float)SoundManager.Instance.VolumeBgm / 100f;
			squeezeVolume = SoundManager.Instance.squeezeBGMVolume;
			// A squeeze is active for BGM whenever the manager's squeeze volume is not 1.
			IsSqueeze = squeezeVolume == 1 ? false : true;
		} else if (VolumeType == ExcelSoundLists.VOLUME_TYPE.SE) {
			volume = (float)soundData.volume * (float)SoundManager.Instance.VolumeSe / 100f;
		}else if (VolumeType == ExcelSoundLists.VOLUME_TYPE.VOICE) {
			volume = (float)soundData.volume * (float)SoundManager.Instance.VolumeVoice / 100f;
		}
		audio.volume = volume;
		audio.pitch = (float)soundData.pitch / 100f;
		audio.loop = soundData.loop;
		audio.mute = false;
	}
	/// <summary>
	/// A fadeTime of 0 means no fade, because Update only fades when fadeTime is not 0.
	/// </summary>
	public void FadeOut(float fadeTime){
		this.fadeTime = fadeTime;
		this.fadeTimder = 0;
	}
	public void Squeeze(float volume,float fadeTime){
		squeezeVolume = volume;
		squeezeFadeTime = fadeTime;
		IsSqueeze = true;
	}
	/// <summary>
	/// Restores the base volume at once, rather than on the next Update.
	/// </summary>
	public void ResetSqueeze(){
		IsSqueeze = false;
		squeezeVolume = 0;
		squeezeFadeTime = 0;
		squeezeFadeTimer = 0;
		audio.volume = volume;
	}
	/// <summary>
	/// Only recomputes the base volume. Update applies it next frame, directly or through the fade
	/// or squeeze formulas.
	/// </summary>
	public void ChangeVolume(){
		var excelData = SoundManager.Instance.GetSoundList (soundName);
		if (excelData == null) {
			return;
		}
		if (VolumeType == ExcelSoundLists.VOLUME_TYPE.BGM) {
			volume = (float)excelData.volume * (float)SoundManager.Instance.VolumeBgm / 100f;
		} else if (VolumeType == ExcelSoundLists.VOLUME_TYPE.SE) {
			volume = (float)excelData.volume * (float)SoundManager.Instance.VolumeSe / 100f;
		}else if (VolumeType == ExcelSoundLists.VOLUME_TYPE.VOICE) {
			volume = (float)excelData.volume * (float)SoundManager.Instance.VolumeVoice / 100f;
		}
	}
}
