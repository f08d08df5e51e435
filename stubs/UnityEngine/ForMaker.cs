// Stand-in for the Unity engine: the members only the maker's libraries call (Application.genuine).
namespace UnityEngine
{
	public static partial class Application
	{
		// No build here can be checked for changes after it was made, so the check is never
		// available and no build counts as genuine.
		public static bool genuineCheckAvailable { get { return false; } }
		public static bool genuine { get { return false; } }
	}
}
