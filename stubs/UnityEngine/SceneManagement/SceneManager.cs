// Stand-in for the Unity engine: SceneManager, scenes by name built by the builders start/ registers.
namespace UnityEngine.SceneManagement
{
	public partial struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return name != null; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static partial class SceneManager
	{
		public static int sceneCountInBuildSettings { get { int n = 0; while (Host.SceneName(n) != null) n++; return n; } }

		public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel }; }
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Host.LoadScene(sceneName);
			return new AsyncOperation { isDone = true };
		}
	}
}
