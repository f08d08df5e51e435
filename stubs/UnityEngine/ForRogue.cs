// Stand-in for the Unity engine: the members that scene 03_Game calls and no other part has written.
namespace UnityEngine
{
	public static partial class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
