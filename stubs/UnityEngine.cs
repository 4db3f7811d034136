// Stand-in for the Unity 4 engine (namespace UnityEngine), not a rebuild of it: only the members that
// src/ calls, and the few that the host (example/ and the tests) sets. Nothing is drawn or played.
// The frame loop, the messages, prefabs and triggers are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return (this is Component ? ((Component)this).gameObject.name : name) + " (" + GetType().Name + ")"; }

		/// <summary>The object goes at the end of the frame, or after t scaled seconds.</summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string can be set as a tag in this stub; Unity throws for a tag not defined in its
		/// tag manager.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && Engine.objects.Contains(this)) Engine.Activate(this, value);
		}

		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && activeInHierarchy && Engine.objects.Contains(this) && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName, null)) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	/// <summary>Position and rotation are kept local to the parent; rotation is about z alone.</summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal float localAngle;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform newParent)
		{
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if ((object)newParent != null) newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		float parentAngle { get { return (object)parentTransform == null ? 0 : parentTransform.rotation.angle; } }

		public Quaternion rotation
		{
			get { return new Quaternion(parentAngle + localAngle); }
			set { localAngle = value.angle - parentAngle; }
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = (object)parentTransform == null ? value : new Quaternion(-parentAngle) * (value - parentTransform.position); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = new Quaternion((float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI)); }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>A rotation by angle degrees about the z axis, the only axis a 2D game turns about.</summary>
	public struct Quaternion
	{
		public float angle;
		public Quaternion(float angle) { this.angle = angle; }
		public static Quaternion identity { get { return new Quaternion(0); } }
		/// <summary>
		/// x and y are ignored in this stub, where Unity rotates about all three axes.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(z); }
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = q.angle * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
	}

	/// <summary>Scale and rotation only; MultiplyVector ignores a translation.</summary>
	public struct Matrix4x4
	{
		Quaternion rotation;
		Vector3 scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { rotation = q, scale = s }; }
		public Vector3 MultiplyVector(Vector3 v) { return rotation * new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	/// <summary>Scaled game time; the engine sets it each frame and each fixed step.</summary>
	public static class Time
	{
		public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
	}

	/// <summary>Kept in a file, so values stay from one launch to the next; the host may set path.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static string loadedPath;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (loadedPath != path)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int i = line.LastIndexOf('=');
						values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
					}
				loadedPath = path;
			}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key) { int v; Values().TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = Engine.scenes[index].name; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// This stub only prints the link; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>A real HTTP GET, done when the constructor returns.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string url;
		public readonly string text = "";
		public readonly string error;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public static class Screen
	{
		public static int width = 400, height = 800;
	}

	/// <summary>An orthographic camera at the origin, orthographicSize world units from centre to top.</summary>
	public class Camera
	{
		/// <summary>
		/// Never null in this stub; Unity gives null when no camera is tagged MainCamera.
		/// </summary>
		public static Camera main = new Camera();
		public float orthographicSize = 5;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2 * orthographicSize / Screen.height;
			return new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
		}
	}

	/// <summary>The host sets what the player holds.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static readonly List<Touch> touches = new List<Touch>();
		/// <summary>
		/// An axis that was never set gives 0 in this stub; Unity throws for an axis not defined in
		/// its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		/// <summary>
		/// Buttons other than 0 always read false in this stub, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>An axis-aligned box of size around the object's position.</summary>
	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		internal bool Contains(Vector2 p) { return Overlap(p, Vector2.zero); }
		internal bool Overlap(Vector2 p, Vector2 otherSize)
		{
			Vector2 c = transform.position;
			return Math.Abs(p.x - c.x) * 2 <= size.x + otherSize.x && Math.Abs(p.y - c.y) * 2 <= size.y + otherSize.y;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
	}

	public static class Physics2D
	{
		/// <summary>Tests the start point alone: src/ casts from a point to itself.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
		{
			return new RaycastHit2D { collider = Engine.Active<Collider2D>().FirstOrDefault(c => c.Contains(start)) };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, ignoreListenerPause;
		public void Play() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public Color GetColor(string propertyName) { return (Color)values[propertyName]; }
	}

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class Texture2D : Object { }

	public class GUISkin : ScriptableObject { }

	public sealed class GUILayoutOption { }

	/// <summary>Nothing is drawn: labels, buttons and textures are recorded in Engine.screen.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		public static void Label(Rect position, string text) { Engine.Draw(text); }
		public static bool Button(Rect position, string text) { return Engine.Button(text); }
		public static void DrawTexture(Rect position, Texture2D image) { Engine.Draw(image.name + " " + position); }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { Engine.Draw(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return Engine.Button(text); }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { Engine.row = ""; }
		public static void EndHorizontal() { string r = Engine.row; Engine.row = null; Engine.Draw(r); }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class GUIUtility
	{
		public static int hotControl;
	}

	/// <summary>The host types into the keyboard opened last and closes it.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard last;
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string text) { return last = new TouchScreenKeyboard { text = text }; }
	}
}
