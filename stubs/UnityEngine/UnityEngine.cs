// Stand-in for the Unity engine (UnityEngine), which is not here: a plain replacement with only the members
// the game's scripts call, keeping Unity's semantics where they rely on them. Nothing is drawn and no sound is
// played. The host (example/) builds each scene's objects and feeds input through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { Android }
	public class HideInInspector : Attribute { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public void Normalize() { float m = Distance(this, zero); if (m > 0) this = this * (1 / m); }
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Keeps the angles exactly as given, so Euler(0, 0, -30) reads back as -30. Unity returns
		/// eulerAngles within 0 to 360, which would give 330.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Input { public static Vector3 mousePosition; }

	public static class Time { public static float time, timeScale = 1; }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this process only, whereas Unity writes PlayerPrefs to
		/// persistent storage.
		/// </summary>
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int loadedLevel;
		public static string loadedLevelName;
		// As in Unity, the level loads at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.Scenes.FindIndex(s => s.name == name));
	}

	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
		// Takes effect at the end of the frame.
		public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects) { T c = go.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
		public static T Instantiate<T>(T original) where T : Object
		{
			Transform t = (original as GameObject).transform;
			return Instantiate(original, t.localPosition, t.rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject go = Engine.Copy(original as GameObject, null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Wake();
			return go as T;
		}
	}

	public class GameObject : Object
	{
		internal static readonly object none = new object();
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		// A new object joins the scene; Engine.Prefab takes it out again.
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);
		/// <summary>
		/// A tag that no object carries gives null here, while Unity throws for a tag not defined
		/// in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(go => go.tag == tag);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			Engine.Wake();
			return c;
		}
		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m && Engine.objects.Contains(this)) Engine.scripts.Add(m);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

		public void SendMessage(string method) => SendMessage(method, none, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		// Calls the method of that name, of any visibility, on each script of the object.
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(m, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("error: SendMessage " + method + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		/// <summary>
		/// Setting enabled to false does not stop a script's Update here, because Engine.Frame
		/// never reads it. In Unity, a disabled MonoBehaviour gets no Update.
		/// </summary>
		public bool enabled = true;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent
		{
			get => _parent;
			set { _parent?.children.Remove(this); _parent = value; _parent?.children.Add(this); }
		}
		public Vector3 position
		{
			// Sums local positions up the parent chain, ignoring parents' scale and rotation,
			// which Unity includes.
			get => _parent != null ? _parent.position + localPosition : localPosition;
			set => localPosition = _parent != null ? value - _parent.position : value;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		// Runs to the first yield at once.
		public void StartCoroutine(IEnumerator routine) => Engine.Run(gameObject, routine);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Component
	{
		public static Camera main => Object.FindObjectOfType<Camera>();
		// Pixels map to units one to one.
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class SpriteRenderer : Component { public Sprite sprite; public int sortingOrder; }
	public class Rigidbody2D : Component { public bool isKinematic; }
	public class PolygonCollider2D : Component { }
	public class Collision2D { public GameObject gameObject; }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name); }
	public class Animation : Component { public void Play(string clip) => Console.WriteLine("animation: " + name + " plays " + clip); }

	// An HTTP GET, finished when it returns.
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string text, error;
		public WWW(string url)
		{
			try
			{
				// Blocks the whole frame for up to the 10 s timeout. Unity's WWW downloads in the
				// background while the coroutine yields on it.
				HttpResponseMessage reply = http.GetAsync(url).Result;
				text = reply.Content.ReadAsStringAsync().Result;
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	/// <summary>
	/// The host's side: the scenes under Unity's build order, frames, and the player's input.
	/// </summary>
	public static class Engine
	{
		class Routine { public GameObject owner; public IEnumerator body; public int frame; public float until; }

		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		internal static readonly List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static int pendingLevel = -1;
		static int frame;
		static bool building;

		public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

		// A clean start: no scene, no settings, game time at 0.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			routines.Clear();
			doomed.Clear();
			pendingLevel = -1;
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Builds objects, then wakes their scripts in creation order, so that scene-set fields are in place.
		public static void Build(Action build)
		{
			building = true;
			try { build(); } finally { building = false; }
			Wake();
		}

		public static void Load(int index)
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			routines.Clear();
			pendingLevel = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].name;
			Console.WriteLine("scene " + Scenes[index].name);
			Build(Scenes[index].build);
		}

		// Keeps the object and its children out of the scene: never found, woken or updated.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			scripts.RemoveAll(m => m.gameObject == go);
			foreach (Transform t in go.transform.children) Prefab(t.gameObject);
			return go;
		}

		public static void Frame(float seconds = 1 / 30f)
		{
			frame++;
			Time.time += seconds * Time.timeScale;
			foreach (MonoBehaviour m in scripts.ToArray())
				if (!m.started && !m.destroyed) { m.started = true; Call(m, "Start", GameObject.none); }
			foreach (MonoBehaviour m in scripts.ToArray())
				if (m.started && !m.destroyed) Call(m, "Update", GameObject.none);
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.until - 1e-4f) Step(r);
			foreach (GameObject go in doomed.ToArray()) Kill(go);
			doomed.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1 / 30f) Frame();
		}

		// A tap sends the mouse and NGUI events, unless the object's collider is disabled.
		public static void Tap(GameObject go, Vector3 at)
		{
			if (!Hears(go, at)) return;
			foreach (string e in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton", "OnClick" })
				go.SendMessage(e, GameObject.none, SendMessageOptions.DontRequireReceiver);
		}

		public static void Drag(GameObject go, Vector3 at)
		{
			if (Hears(go, at)) go.SendMessage("OnMouseDrag", GameObject.none, SendMessageOptions.DontRequireReceiver);
		}

		public static void Hit(GameObject go, GameObject other) =>
			go.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other }, SendMessageOptions.DontRequireReceiver);

		static bool Hears(GameObject go, Vector3 at)
		{
			PolygonCollider2D collider = go.GetComponent<PolygonCollider2D>();
			Input.mousePosition = at;
			return collider == null || collider.enabled;
		}

		internal static bool Call(MonoBehaviour m, string method, object value)
		{
			MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null) return false;
			ParameterInfo[] ps = info.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value == GameObject.none ? ps[0].DefaultValue : value };
			info.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		internal static void Wake()
		{
			if (building) return;
			foreach (MonoBehaviour m in scripts.ToArray())
				if (!m.awoken) { m.awoken = true; Call(m, "Awake", GameObject.none); }
		}

		internal static void Run(GameObject owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		// Copies the object with its children and components (field values copied) into the scene.
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				Component copy = c.Clone();
				if (copy is MonoBehaviour m) m.awoken = m.started = false;
				go.Attach(copy);
			}
			foreach (Transform t in original.transform.children) Copy(t.gameObject, go.transform);
			return go;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour m) scripts.Remove(m);
			}
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
		}
	}
}
