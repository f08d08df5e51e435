/*
 * Plays full-screen movies through Handheld.PlayFullScreenMovie, reading file paths from
 * FileManager.FileLoader, and is kept as one instance that persists across scene loads. Each
 * public method sets isPlay and starts a coroutine that clears it, either at once if the file is
 * missing or after two end-of-frame waits once playback is requested. PlayForHome also parses a
 * parameter string that sets the controls and scaling, an optional BGM pause, and the HomeManager
 * screen to open afterwards.
 */
using System.Collections;
using UnityEngine;

[SLua.CustomLuaClass]
public class MoviePlayerManager : MonoBehaviour {
	//Singleton
	private static MoviePlayerManager instance;
	/// <summary>
	/// Instance and GetInstance read the same static field, which stays null until the first Awake.
	/// </summary>
	public static MoviePlayerManager Instance { get { return instance; } }
	public bool isPlay { get; private set; }
	static MoviePlayerManager() { }
	public static MoviePlayerManager GetInstance() { return instance; }

	/// <summary>
	/// The first instance keeps itself and survives scene loads; any later copy destroys its own
	/// GameObject.
	/// </summary>
	void Awake() {
		isPlay = false;
		if (instance != null) {
			Destroy(gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	public void PlayOneShot(string filename, bool isSkip = true) {
		/*
		対応ファイル: MP4
		ファイル配置: iOSは「/StreamingAssets」、Androidは「/data/obb」
		ファイル保存: バックアップ不要だが、Androidの場合、Asset BundleやResourcesに入っていたらビルド時に解凍されてしまうため、保存不可
		用途: アプリ起動時のムービー再生、アイテム入手時の再生を想定
		再生タイミングによるそれぞれの注意点
		シーン読込前は「/Device/Storage/Android/data/<パッケージ名>」に配置
		シーン読込後は「<アプリデータパス>/Device/Storage/Android/data/<パッケージ名>」に配置
		起動直後（シーン読込前）にムービー再生を行う場合
		OBB内にファイルを配置する必要がありますが、iOSで確認ができていない→StreamingAssetsに入れておけばとりあえず問題ない
		該当スレッド: http://forum.unity3d.com/threads/install-location-premium-and-obb-support.174900/#post-1361742
		EditorプレイでFullScreenMovieの動作は反映されない → ビルドしないと確認不可
		FullScreenMovieの再生が終わるまで、ビルドしない限りUnity側では動作確認できない
		再生終了時に黒い1frameが入る場合があるのを回避するため、再生中にややこしいことはせず、WaitForEndOfFrameで待つ
		 */
		isPlay = true;
		// isPlay is raised before the coroutine starts, so callers that poll it see playback as
		// busy at once.
		var co = PlayOneShotMain(filename, isSkip);
		StartCoroutine(co);
	}

	IEnumerator PlayOneShotMain(string filename, bool isSkip) {
		// ".jdat" is appended to the name; a null or empty path skips playback, logs only under
		// the Dev condition and clears isPlay.
		var moviePath = FileManager.FileLoader.LoadPath (filename+".jdat");
		if(moviePath == null || moviePath == string.Empty) {
			Configure.Condition("Dev", () => {
				Debug.Log("Not Found Movie:"+filename);
			});
			isPlay = false;
			yield break;
		}
		FullScreenMovieControlMode mode = FullScreenMovieControlMode.CancelOnInput;
		// Without skipping, controls are hidden, so input does not cancel the movie.
		if(!isSkip) {
			mode = FullScreenMovieControlMode.Hidden;
		}
		Handheld.PlayFullScreenMovie(moviePath, Color.black, mode, FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		isPlay = false;
	}

	public void PlayForHome(string filename, string param) {
		/*
		対応ファイル: MP4
		ファイル配置: iOSは「/StreamingAssets」、Androidは「/data/obb」
		ファイル保存: バックアップ不要だが、Androidの場合、Asset BundleやResourcesに入っていたらビルド時に解凍されてしまうため、保存不可
		用途: アプリ起動時のムービー再生、アイテム入手時の再生を想定
		再生タイミングによるそれぞれの注意点
		シーン読込前は「/Device/Storage/Android/data/<パッケージ名>」に配置
		シーン読込後は「<アプリデータパス>/Device/Storage/Android/data/<パッケージ名>」に配置
		起動直後（シーン読込前）にムービー再生を行う場合
		OBB内にファイルを配置する必要がありますが、iOSで確認ができていない→StreamingAssetsに入れておけばとりあえず問題ない
		該当スレッド: http://forum.unity3d.com/threads/install-location-premium-and-obb-support.174900/#post-1361742
		EditorプレイでFullScreenMovieの動作は反映されない → ビルドしないと確認不可
		FullScreenMovieの再生が終わるまで、ビルドしない限りUnity側では動作確認できない
		再生終了時に黒い1frameが入る場合があるのを回避するため、再生中にややこしいことはせず、WaitForEndOfFrameで待つ
		 */
		isPlay = true;
		StartCoroutine(PlayForHomeMain(filename, param));
	}

	IEnumerator PlayForHomeMain(string filename, string param) {
		var moviePath = FileManager.FileLoader.LoadPath (filename+".jdat");
		if(moviePath == null || moviePath == string.Empty) {
			Configure.Condition("Dev", () => {
				Debug.Log("Not Found Movie:"+filename);
			});
			isPlay = false;
			yield break;
		}

		string nextScene = string.Empty;
		FullScreenMovieControlMode mode = FullScreenMovieControlMode.CancelOnInput;
		FullScreenMovieScalingMode scaling = FullScreenMovieScalingMode.AspectFit;
		string pauseBGM = string.Empty;
		// Reads pairs such as "mode=Hidden&scaling=Fill&pauseBGM=name&onNext=Shop"; pairs without
		// exactly one '=' and unknown keys or values are ignored, which keeps the defaults.
		foreach(var pair in param.Split('&')) {
			var p = pair.Split('=');
			if(p.Length == 2) {
				if(p[0] == "mode") {
					if(p[1] == "CancelOnInput") {
						mode = FullScreenMovieControlMode.CancelOnInput;
					} else if(p[1] == "Hidden") {
						mode = FullScreenMovieControlMode.Hidden;
					} else if (p[1] == "Minimal") {
						mode = FullScreenMovieControlMode.Minimal;
					} else if (p[1] == "Full") {
						mode = FullScreenMovieControlMode.Full;
					}
				} else if(p[0] == "scaling") {
					if(p[1] == "AspectFit") {
						scaling = FullScreenMovieScalingMode.AspectFit;
					} else if(p[1] == "AspectFill") {
						scaling = FullScreenMovieScalingMode.AspectFill;
					} else if(p[1] == "Fill") {
						scaling = FullScreenMovieScalingMode.Fill;
					} else if(p[1] == "None") {
						scaling = FullScreenMovieScalingMode.None;
					}
				} else if(p[0] == "pauseBGM") {
					pauseBGM = p[1];
				} else if(p[0] == "onNext") {
					if(p[1] == "Shop") {
						nextScene = "Shop";
					} else if(p[1] == "Gacha") {
						nextScene = "Gacha";
					} else if(p[1] == "Event") {
						nextScene = "Event";
					}
				}
			}
		}

		// Any non-empty pauseBGM value pauses and locks the BGM during playback.
		if(pauseBGM != string.Empty) {
			SoundManager.PauseBGM (true);
			SoundManager.LockBGM ();
		}

		Handheld.PlayFullScreenMovie(moviePath, Color.black, mode, scaling);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		isPlay = false;

		// The unlock always runs, and BGM resumes with the pauseBGM value only if it was paused
		// above.
		SoundManager.UnlockBGM ();
		if(pauseBGM != string.Empty) {
			SoundManager.PauseBGM (false, pauseBGM);
		}
		// For Event, the event screen is opened first and area select after it.
		if(nextScene == "Shop") {
			MonoSingleton<HomeManager>.instance.OpenShop ();
		} else if(nextScene == "Gacha") {
			MonoSingleton<HomeManager>.instance.OpenGacha ();
		} else if(nextScene == "Event") {			
			MonoSingleton<HomeManager>.instance.OnPushButtonGotoEvent();
			MonoSingleton<HomeManager>.instance.OpenAreaSelect();
		}
	}
}
