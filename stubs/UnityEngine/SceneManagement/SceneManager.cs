// Stand-in for the Unity engine: SceneManager, scenes by name built by the builders start/ registers.
namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
	}
}
