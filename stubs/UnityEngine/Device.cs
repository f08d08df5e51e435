// Stand-in for the Unity engine: Screen, Input (nothing pressed), SystemInfo, location and the Android bridge.
using System;

namespace UnityEngine
{
	public static partial class Screen
	{
		/// <summary>
		/// Device state is fixed: a 640 by 1136 screen, no input, no location and no Java calls;
		/// only the device id touches disk.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static int sleepTimeout { get; set; }
	}


	public static partial class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static partial class Input
	{
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static LocationService location { get; } = new LocationService();
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
	}

	public partial struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static partial class SystemInfo
	{
		static string id;
		// one id a machine, kept with the player's data
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				string file = System.IO.Path.Combine(Application.persistentDataPath, "device-id.txt");
				// The id is made once at random and then reused; Unity reads it from the hardware,
				// so deleting this file here gives a new id.
				if (!System.IO.File.Exists(file)) System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return id = System.IO.File.ReadAllText(file).Trim();
			}
		}
	}


	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	// No location device here: the service never runs.
	public partial class LocationService
	{
		public bool isEnabledByUser { get { return false; } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get { return new LocationInfo(); } }
		public void Start() { status = LocationServiceStatus.Failed; }
		public void Start(float desiredAccuracyInMeters) { Start(); }
		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public partial struct LocationInfo
	{
		public float latitude { get; set; }
		public float longitude { get; set; }
		public double timestamp { get; set; }
	}

	// No Java VM here: calls do nothing and return defaults, an object a blank one (the player's activity and what it
	// hands out); no other app is installed, so there is none to launch.
	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return methodName == "getLaunchIntentForPackage" ? default(T) : Blank<T>(); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }
		static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
