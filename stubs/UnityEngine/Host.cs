// Stand-in for the Unity engine: the player loop, scenes, messages by name, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// What start/ and the tests drive: RegisterScene, RunFrame, RunUntil, Run.
	public static partial class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static List<Behaviour> deferred;
		static string pendingScene;

		public static bool quit { get; internal set; }

		// Registers the builder that creates a scene's root objects; its build index is the order of registration.
		public static void RegisterScene(string name, Action build)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			builders[name] = build;
		}
		// Registers the builder of the prefab that Resources.Load gives for a path: its root object with its components
		// and children, made once, out of every scene.
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static bool inPrefab;

		internal static GameObject Prefab(string path)
		{
			Func<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			List<Behaviour> prev = BeginDefer();
			try
			{
				inPrefab = true;
				GameObject root = build();
				foreach (Behaviour b in deferred.ToArray()) Fill(b, 0);
				MakeAsset(root);
				return root;
			}
			finally { inPrefab = false; EndDefer(prev); }
		}

		static void MakeAsset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
		}

		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }
		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

		// Runs frames until Application.Quit or until the unscaled game time reaches the given time.
		public static void RunUntil(float time)
		{
			while (!quit && Time.unscaledTime < time) RunFrame();
		}
		// Runs frames for that many seconds of game time.
		public static void Run(float seconds) { RunUntil(Time.unscaledTime + seconds); }

		// A frame, once the web requests of the frames before have been answered (10 s at most).
		public static void RunFrame()
		{
			WWW.AwaitAnswers(10000);
			if (pendingScene != null) { string name = pendingScene; pendingScene = null; Load(name); }
			Time.Advance();
			foreach (Behaviour b in Behaviours())
				if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Message(b, "Start", null);
				}
			Pass("Update");
			for (int i = 0; i < invokes.Count; i++)
			{
				Invocation inv = invokes[i];
				if (inv.at > Time.time) continue;
				invokes.RemoveAt(i--);
				if (inv.owner) Call(inv.owner, inv.method);
			}
			Resume(false);
			Pass("LateUpdate");
			Resume(true);
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= Time.time)
				{
					Object o = destroys[i].Key;
					destroys.RemoveAt(i--);
					DestroyNow(o);
				}
		}

		static void Pass(string message)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, message);
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour) all.Add((Behaviour)c);
			return all;
		}

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
		}

		internal static void Register(GameObject go)
		{
			if (!go.asset) objects.Add(go);
		}

		// ---- scenes

		internal static void LoadScene(string name)
		{
			if (!builders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it"); return; }
			pendingScene = name;
		}

		static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			Time.levelLoaded = Time.time;
			List<Behaviour> prev = BeginDefer();
			try
			{
				builders[name]();
				foreach (Behaviour b in deferred.ToArray()) Fill(b, 0);
			}
			finally { EndDefer(prev); }
		}

		// A serialized reference field still null is filled as a scene file would fill it.
		static void Fill(Component c, int depth)
		{
			// At runtime Unity leaves an unassigned serialized reference field null, but this stub
			// fills it. It uses a child named after the field, an object of a game class already
			// in the scene, or a new child object or asset. A scene component is filled at depth
			// 0, and a component added for one of its fields at depth 1, whose own added
			// components (depth 2) stay unfilled.
			if (depth > 1) return;
			// a stand-in's own fields only take the children of their names that the scene's builder made
			bool stand = c.GetType().Assembly == typeof(Host).Assembly;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				// the strings of a serialized array are never null: Unity reads them back empty
				string[] strings = f.GetValue(c) as string[];
				if (strings != null) for (int i = 0; i < strings.Length; i++) strings[i] = strings[i] ?? "";
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (stand && c.transform.Find(f.Name) == null) continue;
				if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t == typeof(GameObject) || t == typeof(Object) || typeof(Component).IsAssignableFrom(t))
				{
					if (t.IsAbstract && t != typeof(Object) && t != typeof(Component)) continue;
					// a child of the field's name built by the scene's builder is the one it names; else a component of
					// the game's own class already in the scene
					Transform child = c.transform.Find(f.Name);
					Object found = child == null && !inPrefab && typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(Host).Assembly ? Object.FindObjectOfType(t) : null;
					if (found) { f.SetValue(c, found); continue; }
					GameObject go = child != null ? child.gameObject : new GameObject(f.Name);
					go.transform.SetParent(c.transform, false);
					if (t == typeof(GameObject) || t == typeof(Object)) f.SetValue(c, go);
					else if (t == typeof(Transform) || t == typeof(Component)) f.SetValue(c, go.transform);
					else { Component added = go.GetComponent(t) ?? go.AddComponent(t); f.SetValue(c, added); Fill(added, depth + 1); }
				}
				else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract)
				{
					Object asset = (Object)Activator.CreateInstance(t, true);
					asset.name = f.Name;
					f.SetValue(c, asset);
				}
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
						yield return f;
		}

		// ---- awake, enable, disable, destroy

		static List<Behaviour> BeginDefer()
		{
			List<Behaviour> prev = deferred;
			deferred = new List<Behaviour>();
			return prev;
		}

		static void EndDefer(List<Behaviour> prev)
		{
			List<Behaviour> list = deferred;
			deferred = prev;
			foreach (Behaviour b in list)
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (deferred != null) deferred.Add(b);
			else if (c.gameObject.activeInHierarchy) Awaken(b);
		}

		static void Awaken(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now) Visit(go, now);
		}

		static void Visit(GameObject go, bool now)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (now && !b.awoken) { if (deferred == null) Awaken(b); }
				else if (b.awoken && b.enabled) Call(b, now ? "OnEnable" : "OnDisable");
				if (!now && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active) Visit(child.gameObject, now);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) Visit(go, false);
				Tear(go);
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
			}
			else if (comp is Transform) DestroyNow(comp.gameObject);
			else if (comp != null)
			{
				Behaviour b = comp as Behaviour;
				if (b != null && b.awoken)
				{
					if (b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void Tear(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Tear(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- messages by name

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return methods[key] = list.ToArray();
		}

		internal static object Call(Object target, string name) { return Call(target, name, null, false); }

		// Calls the method of that name with the argument (or none); returns its result, or null when there is none.
		internal static object Call(Object target, string name, object arg, bool report)
		{
			MethodInfo[] found = Methods(target.GetType(), name);
			if (found.Length == 0)
			{
				if (report) Debug.LogError("Coroutine '" + name + "' couldn't be started: " + target.GetType().Name + " has no such method");
				return null;
			}
			MethodInfo m = found[0];
			foreach (MethodInfo x in found)
				if (x.GetParameters().Length == (arg == null ? 0 : 1)) { m = x; break; }
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(arg, ps[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			try { return type.IsEnum ? Enum.Parse(type, arg.ToString()) : System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture); }
			catch (Exception) { return arg; }
		}

		// A message as Unity sends it: a method returning IEnumerator starts as a coroutine.
		static bool Message(Behaviour b, string name, object arg)
		{
			if (Methods(b.GetType(), name).Length == 0) return false;
			IEnumerator routine = Call(b, name, arg, false) as IEnumerator;
			if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Message((Behaviour)c, name, arg);
			return any;
		}

		// ---- Invoke

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner)) { c.done = true; coroutines.Remove(c); }
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || c.endOfFrame != endOfFrame) continue;
				object w = c.waitFor;
				bool ready;
				if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is WaitForEndOfFrame) ready = true;
				else ready = Time.frameCount > c.frame;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done || !c.owner);
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitFor = y;
				c.frame = Time.frameCount;
				c.endOfFrame = y is WaitForEndOfFrame;
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int frame;
		internal float resumeAt;
		internal bool endOfFrame, done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}
}
