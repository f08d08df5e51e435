// Stand-in for the Unity engine: Application (paths on this machine, platform, version, scenes by name, Quit).
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		static string persistent, data;

		// A folder on this machine; the host or a test may point it elsewhere.
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null)
					persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DungeonGame");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
			set { persistent = value; }
		}
		public static string temporaryCachePath { get { string p = Path.Combine(Path.GetTempPath(), "DungeonGame"); Directory.CreateDirectory(p); return p; } }

		// The project's src/ folder, where shipped files such as Resources/ live.
		public static string dataPath
		{
			get
			{
				if (data != null) return data;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return data = Path.Combine(d.FullName, "src");
				return data = AppContext.BaseDirectory;
			}
			set { data = value; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get; set; } = "1.0.0";
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string bundleIdentifier { get; set; } = "com.example.dungeon";
		public static string identifier { get { return bundleIdentifier; } }
		public static string productName { get; set; } = "DungeonGame";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return SceneManagement.SceneManager.sceneCountInBuildSettings; } }

		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static void LoadLevel(int index) { Host.LoadScene(Host.SceneName(index) ?? index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			if (Host.quit) return;
			foreach (GameObject go in Host.Objects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Host.Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
			Host.quit = true;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }
}
