/*
 * A ScriptableObject holding a list of sound entries, plus static helpers that turn their text
 * fields into enums. Each helper lowercases its argument and compares it with fixed words,
 * returning UNKNWON when none match.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelSoundLists : ScriptableObject {
	[System.Serializable]
	public class SoundList{
		public string name;
		public string filename;
		public string volumeType;
		public int volume;
		public int pitch;
		public bool preload;
		public bool loop;
		public string destroyType;
		public string overlapType;
        public bool preloadSceneTitle;
        public bool preloadSceneHome;
        public bool preloadSceneGame;
        public bool preloadSceneResult;
        public bool preloadScenePvp;
    }

	public List<SoundList> soundList = new List<SoundList>();

	/// <summary>
	/// Case is ignored, so "BGM" and "bgm" both give BGM. A null name throws at ToLower.
	/// </summary>
	public static VOLUME_TYPE volumeType(string name){
		name = name.ToLower ();
		if (name == "bgm") {
			return VOLUME_TYPE.BGM;
		} else if (name == "se") {
			return VOLUME_TYPE.SE;
		} else if (name == "voice") {
			return VOLUME_TYPE.VOICE;
		}
		return VOLUME_TYPE.UNKNWON;
	}
	public static DESTROY_TYPE destroyType(string name){
		name = name.ToLower ();
		if (name == "scene") {
			return DESTROY_TYPE.SCENE;
		} else if (name == "oneshot") {
			return DESTROY_TYPE.ONESHOT;
		} else if (name == "none") {
			return DESTROY_TYPE.NONE;
		}
		return DESTROY_TYPE.UNKNWON;
	}
	/// <summary>
	/// Maps overlapType text; unlike volumeType, it also accepts "none".
	/// </summary>
	public static OVERLAP_TYPE overlayType(string name){
		name = name.ToLower ();
		if (name == "bgm") {
			return OVERLAP_TYPE.BGM;
		} else if (name == "se") {
			return OVERLAP_TYPE.SE;
		} else if (name == "voice") {
			return OVERLAP_TYPE.VOICE;
		}else if (name == "none") {
			return OVERLAP_TYPE.NONE;
		}
		return OVERLAP_TYPE.UNKNWON;
	}
	public enum VOLUME_TYPE{
		UNKNWON,
		BGM,
		SE,
		VOICE
	}
	public enum DESTROY_TYPE{
		UNKNWON,
		SCENE,
		ONESHOT,
		NONE
	}
	public enum OVERLAP_TYPE{
		UNKNWON,
		BGM,
		SE,
		VOICE,
		NONE
	}
};
