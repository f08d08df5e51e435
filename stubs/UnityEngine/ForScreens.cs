// Stand-in for the Unity engine: the members the screens call beside the core (matrices of a transform, a GameObject's collider and animation, AddComponent by class name, quality settings, immediate-mode GUI).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An affine matrix: p -> A p + t, A kept as its three columns.</summary>
	public struct Matrix4x4
	{
		Vector3 c0, c1, c2, t;

		public Vector3 MultiplyPoint(Vector3 p) { return Apply(p) + t; }
		Vector3 Apply(Vector3 v) { return c0 * v.x + c1 * v.y + c2 * v.z; }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { c0 = q * new Vector3(s.x, 0, 0), c1 = q * new Vector3(0, s.y, 0), c2 = q * new Vector3(0, 0, s.z), t = pos };
		}

		/// <summary>The inverse of TRS(pos, q, s): scale back, turn back, move back.</summary>
		internal static Matrix4x4 InverseTRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Quaternion back = Quaternion.Inverse(q);
			Vector3 inv = new Vector3(1f / s.x, 1f / s.y, 1f / s.z);
			var m = new Matrix4x4 { c0 = Vector3.Scale(inv, back * Vector3.right), c1 = Vector3.Scale(inv, back * Vector3.up), c2 = Vector3.Scale(inv, back * Vector3.forward) };
			m.t = -m.Apply(pos);
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4 { c0 = a.Apply(b.c0), c1 = a.Apply(b.c1), c2 = a.Apply(b.c2), t = a.MultiplyPoint(b.t) };
		}

		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }
	}

	public partial class Transform
	{
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parent == null ? local : parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.InverseTRS(localPosition, localRotation, localScale);
				return parent == null ? local : local * parent.worldToLocalMatrix;
			}
		}
	}

	public partial class GameObject
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Adds the component whose class has that name (in any loaded assembly); null when none has.</summary>
		public Component AddComponent(string className)
		{
			foreach (System.Reflection.Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies())
			{
				System.Type type = asm.GetType(className);
				if (type != null) return AddComponent(type);
			}
			return null;
		}
	}

	public partial class Animation
	{
		public AnimationClip GetClip(string name) { return this[name].clip; }
	}

	public partial class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public bool HasProperty(string name) { return colors.ContainsKey(name); }
		public void SetColor(string name, Color value) { colors[name] = value; }
	}

	public partial class Camera
	{
		/// <summary>Orthographic: the screen's middle is the camera's position, its height 2 * orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = 2f * orthographicSize;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * h * aspect, c.y + (p.y / pixelHeight - 0.5f) * h, p.z);
		}
	}

	public static partial class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public sealed class GUILayoutOption { }

	/// <summary>Immediate-mode GUI: nothing is drawn, so no button is ever pressed.</summary>
	public static class GUI
	{
		public static void Box(Rect position, string text) { }
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
