using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using RogueLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// サウンドマネージャ
/// </summary>
#if !SLUA_STANDALONE
[SLua.CustomLuaClass]
#endif
public class SoundManager : MonoBehaviour
{
	static SoundManager	instance;
	
	public  int			audioClipCacheCount;
	bool				soundMuteFlag;
	float				bgmMasterVolume;
	float				seMasterVolume;
	float				voiceMasterVolume;
	public float 		squeezeBGMVolume;

	static public bool	isBinded { get{return instance.isBindFlag;} }
	
	[HideInInspector]
	public List<AudioClip>	soundClips = new List<AudioClip>();		// アクティブなサウンドクリップ(音声とかSEとか)のキャッシュ
	bool				isBindFlag;

	List<GameObject>	soundInfos = new List<GameObject>();		// サウンド情報格納用 MAX_CHANNELのAudio関連を非同期で貼り付け	
	List<ExcelSoundLists.SoundList>	soundList = new List<ExcelSoundLists.SoundList>();
	
	
	public static SoundManager Instance { get { return instance; } }
	public static int MaxChannel { get { return Configure.GetInt("SoundManager.MaxChannel", 12); } }
	
	public int PlayingCount
	{
		get{
			int count = 0;
			foreach(GameObject sndInfo in soundInfos ){
				if( sndInfo.GetComponent<SoundInfo>().IsPlaying ){
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// シートの一行を返す
	/// </summary>
	[HideInInspector]
	public ExcelSoundLists.SoundList GetSoundList(string name)
	{
		name	= name.Replace("\r", string.Empty).Replace("\n", string.Empty);
		if(name == string.Empty) return null;
		for(int i = 0; i < soundList.Count; i++) {
			if(soundList[i].name == name) return soundList[i];
		}
		return null;
	}

	/// <summary>
	/// デバッグコマンド用：全サウンドデータ
	/// </summary>
	public Dictionary<string,string> GetTestSoundListAll()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		for(int i = 0; i < soundList.Count; i++) {
			string key	= soundList[i].name + " (" + soundList[i].volume + ")";
			dic.Add(key, soundList[i].name);
		}
		return dic;
	}
	
	/// <summary>
	/// デバッグコマンド：音量変更
	/// </summary>
	public void ChangeTestSoundVolue(string name, int addvolume)
	{
		for(int i = 0; i < soundList.Count; i++) {
			if(name == soundList[i].name) {
				int basevol	= soundList[i].volume;
				int volume	= basevol + addvolume;
				if(volume < 0) volume = 0;
				else if(volume > 100) volume = 100;
				Debug.Log("<color=yellow><b>change volume " + name + " " + basevol + " -> " + volume + "</b></color>");
				soundList[i].volume	= volume;
				return;
			}
		}
	}

	/// <summary>
	/// キャッシュしているサウンドクリップ数
	/// </summary>
	public int CacheCount {
		get{
			return soundClips.Count;
		}
	}

	/// <summary>
	/// ファイル名からシートの一行を返す
	/// </summary>
	[HideInInspector]
	public ExcelSoundLists.SoundList GetSoundListForFileName(string fileName)
	{
		fileName	= fileName.Replace("\r", string.Empty).Replace("\n", string.Empty);
		if(fileName == string.Empty) return null;
		for(int i = 0; i < soundList.Count; i++) {
			if(soundList[i].filename == fileName) return soundList[i];
		}
		return null;
	}

	/// <summary> サウンドミュート状態 </summary>
	public bool		MuteFlag
	{
		get {
			return this.soundMuteFlag;
		}
	}
	/// <summary> bgmの音量 </summary>
	public float	VolumeBgm
	{
		get {
			return this.bgmMasterVolume;
		}
	}
	/// <summary> seの音量 </summary>
	public float	VolumeSe
	{
		get {
			return this.seMasterVolume;
		}
	}
	/// <summary> voiceの音量 </summary>
	public float	VolumeVoice
	{
		get {
			return this.voiceMasterVolume;
		}
	}

	/// <summary> サウンドをハードロックする </summary>
	public bool		IsLock { get; set; }

	/// <summary>
	/// 生成
	/// </summary>
	void Awake()
	{
		if(instance != null) {
			// シングルトン故に2つ以上置くな
			Destroy(this.gameObject);
			return;
		} else {
			instance	= this;
			DontDestroyOnLoad(this.gameObject);
			
			// オーディオリスナー追加
			this.gameObject.AddComponent<AudioListener>();
			
			// サウンド情報格納用 MAX_CHANNELのAudio関連を貼り付け
			for(int i=0;i<MaxChannel;i++) {
				GameObject audioObject	= new GameObject("AudioData Ch"+i);
				audioObject.transform.parent			= gameObject.transform;
				audioObject.AddComponent<SoundInfo>();
				this.soundInfos.Add(audioObject);	
				
				//SoundInfo SetUp
				audioObject.GetComponent<SoundInfo>().Setup();
			}
		}
		IsLock				= false;
		bgmMasterVolume		= 1.0f;
		seMasterVolume		= 1.0f;
		voiceMasterVolume	= 1.0f;
		this.squeezeBGMVolume = 1.0f;
	}

	public class SoundTask
	{
		public string soundName;
		public float startTime;
		
		public SoundTask(string soundName,float startTime)
		{
			this.soundName = soundName;
			this.startTime = startTime;
		}
	}
	
	List<SoundTask> soundTaskList=new List<SoundTask>();

	/// <summary>
	/// 周期更新
	/// </summary>
	void Update ()
	{
		for( int i = soundTaskList.Count -1;i>=0;i--){
			this.soundTaskList[i].startTime -= Time.deltaTime;
			if(0 >= this.soundTaskList[i].startTime ){
				string name = this.soundTaskList[i].soundName;
				this.soundTaskList.Remove(this.soundTaskList[i]);
				Play(name);
			}
		}
	}
	
	/// <summary>
	/// サウンドデータをバインドする(すぐ終わる)
	/// </summary>
	/// <returns></returns>
	public bool BindData()
	{
		isBindFlag			= false;
		
		ExcelSoundLists soundTable	= Resources.Load("ExcelSoundList2") as ExcelSoundLists;

		soundList = ExcelSoundList.MergeBind(soundTable.soundList);

		isBindFlag			= true;

		return true;
	}
	
	/// <summary>
	/// サウンドデータをバインドする(何フレームか使う)
	/// </summary>
	/// <returns></returns>
	public YieldInstruction BindAsync(System.Action callback = null)
	{
		return StartCoroutine(BindAsyncMain(callback));
	}
	
	IEnumerator BindAsyncMain(System.Action callback)
	{
		isBindFlag			= false;
		ExcelSoundLists soundTable = Resources.Load("ExcelSoundList2") as ExcelSoundLists;
		yield return 0;
		
		soundList=ExcelSoundList.MergeBind(soundTable.soundList);
		yield return 0;
		
		isBindFlag = true;
		
		if(callback != null) callback();
	}
	
	/// <summary>
	/// SoundListの一行を与えてAudioClipを読み込む
	/// </summary>
	public void LoadAudioClipAsync(ExcelSoundLists.SoundList soundData, System.Action<AudioClip> callback = null)
	{
		string fileName	= System.IO.Path.GetFileNameWithoutExtension(soundData.filename);
		
		// キャッシュ見付かったらすぐend
		AudioClip clip = instance.soundClips.Find(delegate(AudioClip dt){ return dt.name == fileName; } );
		if(clip) {
			if(callback != null) callback(clip);
			return;
		}
		
		// キャッシュ済みのファイル
		FileManager.IFile file = FileManager.CacheManager.Find(soundData.filename);
		if(file != null) {
			clip = GameObject.Instantiate(file.AssetObjects[0]) as AudioClip;
			clip.name = fileName;
			instance.soundClips.Add(clip);
			
			if(callback != null) callback(clip);
			return;
		}
		
		// 通常サウンドファイル
		FileManager.FileLoader.LoadAsyncNoMessage(soundData.filename+".unity3d", delegate(FileManager.IFile value1) {
			if(value1 != null && !value1.IsLoadError) {
				clip = value1.AssetObjects[0] as AudioClip;
				clip.name = fileName;
				instance.soundClips.Add(clip);
				
				if(callback != null) callback(clip);
			} else {
				// 拡張子違いで再読み込み
				FileManager.FileLoader.LoadAsyncNoMessage(soundData.filename+".unity3d.bytes", delegate(FileManager.IFile value2) {
					if(value2 != null && !value2.IsLoadError) {
						clip = value2.AssetObjects[0] as AudioClip;
						clip.name = fileName;
						instance.soundClips.Add(clip);
						
						if(callback != null) callback(clip);
					} else {
						// wdat形式のサウンドファイル
						file	= FileManager.FileLoader.Load(soundData.filename+".wdat");
						if(file != null && !file.IsLoadError) {
							FileManager.FileManager.Decode(file);
							file.SoundClip.name	= fileName;
							instance.soundClips.Add(file.SoundClip);
							
							if(callback != null) callback(file.SoundClip);
						} else {
							// 従来どおりリソースローディング
							clip	= Resources.Load(soundData.filename, typeof(AudioClip)) as AudioClip;
							if(clip != null) {
								clip.name	= fileName;
								instance.soundClips.Add(clip);
								
								if(callback != null) callback(clip);
							} else {
								if(callback != null) callback(null);
							}
						}
					}
				});
			}
		});
	}

	/// <summary>
	/// シーン切り替え時の処理
	/// </summary>
	public static void ChangeScene(string sceneName)
	{
		instance.soundTaskList.Clear();  //一応遅延予約削除
		{
			// 破棄対象のキャッシュしたサウンドを削除する
			for(int i = instance.soundClips.Count-1; i >= 0; i--) {
				ExcelSoundLists.SoundList soundData = instance.GetSoundListForFileName(instance.soundClips[i].name);
				if (soundData == null) continue;
				if (ExcelSoundLists.destroyType(soundData.destroyType) == ExcelSoundLists.DESTROY_TYPE.NONE) continue;
				instance.soundClips.Remove(instance.soundClips[i]);
			}
		}
		instance.IsLock = false;
	}

	/// <summary>
	/// キャッシュする音声を読み込むのを発行する
	/// </summary>
	public YieldInstruction PreloadAsync(string sceneName, System.Action callback = null)
	{
		return StartCoroutine(PreloadAsyncMain(sceneName, callback));
	}
	
	IEnumerator PreloadAsyncMain(string sceneName, System.Action callback)
	{
		// メモリにプリロードする
		if(sceneName == string.Empty) {
			// 共通サウンドのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preload) LoadAudioClipAsync(soundList[i] , null);
		} else if(sceneName == "01_Title") {
			// タイトルのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preloadSceneTitle) LoadAudioClipAsync(soundList[i], null);
		} else if(sceneName == "02_Home") {
			// ホームのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preloadSceneHome) LoadAudioClipAsync(soundList[i], null);
		} else if(sceneName == "03_Game") {
			// ゲームのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preloadSceneGame) LoadAudioClipAsync(soundList[i], null);
		} else if(sceneName == "04_Result") {
			// リザルトのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preloadSceneResult) LoadAudioClipAsync(soundList[i], null);
		} else if(sceneName == "05_Pvp") {
			// PVPのプリロード
			for(int i = 0; i < soundList.Count; i++) if(soundList[i].preloadScenePvp) LoadAudioClipAsync(soundList[i], null);
		}

		yield return 0;
		if(callback != null) callback();
	}
	
	

	/// <summary>
	/// [BGM]BGMを再生するのを発行する
	/// </summary>
	public static void PlayBGM(string s){ Play(s); }
	/// <summary>
	/// [BGM]BGMを遅延再生するのを発行する
	/// </summary>
	public static void PlayBGMdeley(string s,float f){ Play(s,f); }
	
	
	/// <summary>
	/// [SE]SEを再生するのを発行する
	/// </summary>
	public static void PlaySE(string s){ Play(s); }
	/// <summary>
	/// [SE]SEを遅延再生するのを発行する
	/// </summary>
	public static void PlaySEdeley(string s,float f){ Play(s,f); }
	
	
	/// <summary>
	/// [SE]SEを停止させるのを発行する
	/// </summary>
	public static void StopSE(string s){ Stop(s); }
	
	/// <summary>
	/// [BGM]BGMをフェードアウトされるのを発行する
	/// </summary>
	public static void FadeoutBGM(int i = 0){ FadeOut(0.5f); }
	
	/// <summary>
	/// [BGM]BGMをポーズさせる
	/// </summary>
	public static void PauseBGM(bool b)
	{
		if(b) Squeeze(0);
		else ResetSqueeze();
	}
	public static void PauseBGM(bool b, string s)
	{
		ResetSqueeze();
	}
	
	static public void LockBGM(){
		instance.IsLock = true;
	}
	static public void UnlockBGM(){
		instance.IsLock = false;
	}
	
	/// <summary>
	/// [BGM]BGMをプレイしてるか返す
	/// </summary>
	static public bool IsPlayBGM(string s)
	{
		return IsPlay(s);
	}
	
	
	/*
	 *	BGM,SE,VOICEの共通
	 */
	
	/// <summary>
	/// 指定名のサウンドを再生させる＆すでに鳴ってるサウンドは止める
	/// </summary>
	public static void Play(string soundName, float delayTime = 0.0f)
	{
		if(instance.IsLock) {
			Debug.Log("[sound] ロック中なのでplayできない");
			return;
		}
		
		ExcelSoundLists.SoundList sndList = instance.GetSoundList(soundName);
		if(sndList == null) {
			Debug.Log("<color=red><b>[sound] excel未定義:"+soundName+"</b></color>");
			return;
		}
		if(sndList.filename.StartsWith("{")) {
			//特殊記法
			JObject json = JsonConvert.DeserializeObject<JObject>(sndList.filename);
			JToken token;
			if(json.TryGetValue("PLAY",out token)) {
				foreach(var jt in token) {
					var args = jt.ToString().Split(',');
					if(args.Length == 1) {
						Play(args[0].ToString().Trim());
					} else if(args.Length == 2) {
						float time = 0.0f;
						float.TryParse(args[0],out time);
						Play(args[1].ToString().Trim(),time);
					}
				}
			}
			
			if(json.TryGetValue("BGM",out token)) {
				if(Application.loadedLevelName == "03_Game") {
					RogueEngine.Instance.SystemData.bgmAfterContinue= token.ToString().Trim();
				}
			}
			return;
			
		}
		
		if(ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.NONE) {
			if(delayTime != 0.0f) {
				instance.soundTaskList.Add(new SoundTask(soundName,delayTime));
			}else{
				instance.PlayData(sndList);
			}
			return;
		}
		
		if(ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.SE)
		{
				GameObject sound;
			sound = instance.soundInfos.Find(
				delegate(GameObject dt) {
					SoundInfo sndInfo = dt.GetComponent<SoundInfo>();
					if(sndInfo.soundName == soundName && sndInfo.IsPlaying) return true;
					return false;
				}
			);
			if(sound) {
				sound.GetComponent<SoundInfo>().Replay();
				return;
			}
		}
		
		GameObject ownerSnd=instance.soundInfos.Find(
			delegate(GameObject dt) {
			SoundInfo sndInfo = dt.GetComponent<SoundInfo>();
			if(sndInfo.soundName == soundName && sndInfo.IsPlaying) return true;
			return false;
			}
		);
		if(ownerSnd!=null)return;
		if(delayTime != 0.0f ) {
			instance.soundTaskList.Add(new SoundTask(soundName,delayTime));
		}else{
			if(ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.BGM) {
				instance.StopData(ExcelSoundLists.OVERLAP_TYPE.BGM);
			}
			if(ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.VOICE) {
				instance.StopData(ExcelSoundLists.OVERLAP_TYPE.VOICE);
			}
			instance.PlayData(sndList);
		}
	}
	
	/// <summary>
	/// 指定サウンドタイプを止める
	/// </summary>
	void StopData(ExcelSoundLists.OVERLAP_TYPE type)
	{
		for(int i=0;i<MaxChannel;i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(type == ExcelSoundLists.OVERLAP_TYPE.NONE || s.OverlapType == type) s.StopClip();
		}
	}

	/// <summary>
	/// サウンドリストに渡してSoundを再生させる
	/// </summary>
	void PlayData(ExcelSoundLists.SoundList soundData)
	{
		for(int i=0;i<MaxChannel;i++) {
			SoundInfo si = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(!si.IsPlaying) {
				si.PlayClip(soundData);
				return;
			}
		}
	}
	
	/// <summary>
	/// 名前を渡して、指定Channelで再生中のSoundを停止させる
	/// 名前をから文字の場合は全停止
	/// </summary>
	public static void Stop(string soundName = "")
	{
		// 音源停止
		for(int i=0;i<MaxChannel;i++) {
			SoundInfo s=instance.soundInfos[i].GetComponent<SoundInfo>();
			if(soundName == string.Empty || soundName == s.soundName) s.StopClip();
		}
		
		// 遅延音源の停止
		if(soundName == string.Empty) instance.soundTaskList.Clear();
		else {
			ExcelSoundLists.SoundList sndList = instance.GetSoundList(soundName);
			if(sndList == null || ExcelSoundLists.overlayType(sndList.overlapType) != ExcelSoundLists.OVERLAP_TYPE.BGM) return;
			for( int i = instance.soundTaskList.Count -1 ; i >=0 ; i-- ) {
				sndList = instance.GetSoundList(instance.soundTaskList[i].soundName);
				if(sndList != null && ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.BGM) {
					instance.soundTaskList.Remove(instance.soundTaskList[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// BGMを再生禁止にしてBGMを止める
	/// </summary>
	public static void StopBGM(int param = 0)
	{
		// 音源停止
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.BGM) s.StopClip();
		}
		
		// 遅延音源の停止
		for(int i = instance.soundTaskList.Count - 1; i >= 0; i--) {
			ExcelSoundLists.SoundList sndList = instance.GetSoundList(instance.soundTaskList[i].soundName);
			if(sndList != null && ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.BGM) {
				instance.soundTaskList.Remove(instance.soundTaskList[i]);
			}
		}
	}
	
	/// <summary> VOICE削除 </summary>
	public static void StopVOICE(int param = 0)
	{
		// 音源停止
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.VOICE) s.StopClip();
		}
		
		// 遅延音源の停止
		for(int i = instance.soundTaskList.Count - 1; i >= 0; i--) {
			ExcelSoundLists.SoundList sndList = instance.GetSoundList(instance.soundTaskList[i].soundName);
			if(sndList != null && ExcelSoundLists.overlayType(sndList.overlapType) == ExcelSoundLists.OVERLAP_TYPE.VOICE) {
				instance.soundTaskList.Remove(instance.soundTaskList[i]);
			}
		}
	}

	/// <summary>
	/// 指定した名前のサウンドクリップが再生されているかどうかを返す
	/// </summary>
	public static bool IsPlay(string soundName)
	{
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(soundName == s.soundName && s.IsPlaying) return true;
		}
		
		for(int i = instance.soundTaskList.Count - 1; i >= 0; i--) {
			ExcelSoundLists.SoundList sndList = instance.GetSoundList(instance.soundTaskList[i].soundName);
			if(sndList != null && sndList.name == soundName) return true;
		}
		return false;
	}

	/// <summary>
	/// BGMをフェードアウトさせる
	/// </summary>
	public static void FadeOut(float fadeTime = 0.5f)
	{
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.BGM) s.FadeOut(fadeTime);
		}
	}

	/// <summary>
	/// BGMの音量を絞る
	/// </summary>
	public static void Squeeze(float volume = 0.3f, float fadeTime = 0)
	{
		instance.squeezeBGMVolume = volume;
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.BGM) s.Squeeze(volume, fadeTime);
		}
	}
	public static void ResetSqueeze()
	{
		instance.squeezeBGMVolume = 1.0f;
		for(int i = 0; i < MaxChannel; i++) {
			try {
				SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
				if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.BGM) s.ResetSqueeze();
			} catch {}
		}
	}

	/// <summary>
	/// ミュート状態反転
	/// </summary>
	public static void FlipMute()
	{
		bool flip = (instance.soundMuteFlag == true ) ? false : true	;
		instance.soundMuteFlag = flip;
	}

	/// <summary>
	/// BGMの音量を指定する
	/// </summary>
	public static void SetVolumeBGM(float volume)
	{
		if(!(0.0f <= volume && volume <= 1.0f)) return;
		instance.bgmMasterVolume	= volume;

		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.BGM) s.ChangeVolume();
		}
	}

	/// <summary>
	/// SEの音量を指定する
	/// </summary>
	public static void SetVolumeSE(float volume)
	{
		if(!(0.0f <= volume && volume <= 1.0f)) return;
		
		instance.seMasterVolume = volume;

		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s = instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.SE) s.ChangeVolume();
		}
	}

	/// <summary>
	/// Voiceの音量を指定する
	/// </summary>
	public static void SetVolumeVOICE(float volume)
	{
		if(!(0.0f <= volume && volume <= 1.0f)) return;
		instance.voiceMasterVolume	= volume;
	
		for(int i = 0; i < MaxChannel; i++) {
			SoundInfo s			= instance.soundInfos[i].GetComponent<SoundInfo>();
			if(s.OverlapType == ExcelSoundLists.OVERLAP_TYPE.VOICE) s.ChangeVolume();
		}
	}
}
