// Stand-in for the Unity engine: Application (paths on this machine, platform, scenes by name, Quit).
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
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = 30;

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static void LoadLevel(int index) { Host.LoadScene(Host.SceneName(index) ?? index.ToString()); }

		/// <summary>The last address handed to the OS to open (no browser here).</summary>
		public static string openedURL { get; private set; }

		public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL: " + url); }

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


}
