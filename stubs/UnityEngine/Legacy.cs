// Stand-in for the Unity engine: full-screen movies, 2D physics and the audio listener; nothing is played or hit.
namespace UnityEngine
{
	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public partial class Component
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public partial class AudioSource
	{
		public int priority { get; set; } = 128;
		public float pan { get; set; }
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
	}

	public partial class Collider2D : Behaviour { }

	public static partial class Physics2D
	{
		/// <summary>
		/// This always gives null, whatever colliders exist, where Unity returns a collider
		/// overlapping the point.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point) { return null; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static partial class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("PlayFullScreenMovie: " + path);
			return true;
		}
	}
}
