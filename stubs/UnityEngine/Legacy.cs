// Stand-in for the Unity engine: immediate-mode GUI, full-screen movies, 2D physics and the audio listener; nothing is drawn, played or hit.
namespace UnityEngine
{
	public partial class GameObject
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public partial class AudioSource
	{
		public int priority { get; set; } = 128;
		public float pan { get; set; }
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
	}

	public partial class Animation
	{
		public AnimationClip GetClip(string name) { return this[name].clip; }
	}

	public partial class Camera
	{
		// The screen maps onto the camera's orthographic view centred on it.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public partial class Collider2D : Behaviour { }

	public static partial class Physics2D
	{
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

	public sealed partial class GUILayoutOption { }

	public static partial class GUI
	{
		public static void Box(Rect position, string text) { }
	}

	public static partial class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}
}
