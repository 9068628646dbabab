// Plain stand-in for the Unity engine's services: time, application and scenes, screen and cursor,
// saved prefs, resources, input, camera, 2D picking, sprites, audio and animators.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static string loadedLevelName { get { return Engine.SceneName(Engine.sceneIndex); } }
		public static int loadedLevel { get { return Engine.sceneIndex; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoadAsync(index); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
		internal static void Reset() { SetResolution(1024, 768, false); }
		static Screen() { Reset(); }
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		/// <summary>The texture last given, recorded for the host (null: the system cursor).</summary>
		public static Texture2D texture;
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { Cursor.texture = texture; }
	}

	public enum AndroidActivityIndicatorStyle { Small }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
	}

	/// <summary>Kept in a file in persistentDataPath, so a restart finds them.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }
		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>Loads from Assets/Resources: a .png is a Sprite (or Texture2D), a .prefab lists its components.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string root;

		static string Root
		{
			get
			{
				if (root != null) return root;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
							return root = Path.Combine(d.FullName, "Assets", "Resources");
				return root = "";
			}
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out Object o)) return o;
			string file = Path.Combine(Root, path);
			if (System.IO.File.Exists(file + ".png"))
			{
				byte[] png = System.IO.File.ReadAllBytes(file + ".png");
				int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				string name = Path.GetFileName(path);
				o = type == typeof(Sprite) ? new Sprite(name, w, h) : new Texture2D(name, w, h);
			}
			else if (System.IO.File.Exists(file + ".prefab"))
			{
				GameObject go = Engine.Prefab(Path.GetFileName(path));
				foreach (string line in System.IO.File.ReadAllLines(file + ".prefab").Where(l => l.Trim() != ""))
					go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + line.Trim()));
				Engine.Keep(go);
				o = go;
			}
			if (o != null && !type.IsInstanceOfType(o)) o = null;
			return cache[key] = o;
		}
	}

	public enum KeyCode { LeftAlt, RightAlt }

	public static class Input
	{
		static bool down;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>The host's mouse: a press at this screen position, seen until the frame ends.</summary>
		public static void Click(Vector3 position)
		{
			mousePosition = position;
			down = true;
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		// The host feeds no keys.
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return false; }
		internal static void EndFrame() { down = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return Engine.Find<Camera>(); } }
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>A point test: the enabled box under the point; of several, the last made (drawn on top).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
					{
						Vector3 s = go.transform.lossyScale, p = go.transform.position;
						float hx = Math.Abs(box.size.x * s.x) / 2, hy = Math.Abs(box.size.y * s.y) / 2;
						float cx = p.x + box.offset.x * s.x, cy = p.y + box.offset.y * s.y;
						if (box.enabled && Math.Abs(origin.x - cx) <= hx && Math.Abs(origin.y - cy) <= hy) hit.collider = box;
					}
			return hit;
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Bounds bounds;
		/// <summary>A sprite of that pixel size at 100 pixels per unit.</summary>
		public Sprite(string name, int width, int height)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width / 100f, height / 100f, 0));
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1;
		float started = -1;
		public bool isPlaying { get { return started >= 0 && clip != null && (loop || Time.time < started + clip.length); } }
		public void Play() { started = Time.time; }
		public void Stop() { started = -1; }
	}

	/// <summary>
	/// An animation controller; length is its clip's time, after which the host calls its event;
	/// scale, when the clip scales its object, is the scale that it ends at.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		public float length;
		public Vector3? scale;
		public RuntimeAnimatorController(string name, float length, Vector3? scale) { this.name = name; this.length = length; this.scale = scale; }
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		/// <summary>A clip that scales its object leaves it at its end scale; none leaves it out of sight.</summary>
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				if (value == null) transform.localScale = Vector3.zero;
				else if (value.scale.HasValue) transform.localScale = value.scale.Value;
			}
		}
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}
}
