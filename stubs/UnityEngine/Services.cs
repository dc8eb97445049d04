// Stand-in for Unity's input, camera, 2D physics queries, resources, saves, audio, animation and
// rendering components, as far as the game's scripts use them. Rendering draws nothing: a sprite
// is a name and a size, a clip a name and a length; audio and URLs are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	/// <summary>The console player sets the mouse (screen pixels) and keys before each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool wasHeld;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;
		public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static void pressKey(KeyCode key) => keysDown.Add(key);
		internal static void endFrame() { wasHeld = mouseHeld; keysDown.Clear(); }
		internal static void reset() { mouseHeld = wasHeld = false; keysDown.Clear(); }
	}

	public static class Screen
	{
		public static int width = 540;
		public static int height = 960;
	}

	/// <summary>Orthographic, size 5, at its object's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		float unitsPerPixel => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
			(p.x - Screen.width / 2f) * unitsPerPixel + transform.position.x,
			(p.y - Screen.height / 2f) * unitsPerPixel + transform.position.y, p.z + transform.position.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
			(p.x - transform.position.x) / unitsPerPixel + Screen.width / 2f,
			(p.y - transform.position.y) / unitsPerPixel + Screen.height / 2f, 0);
	}

	public class Collider2D : Behaviour { }

	/// <summary>An axis-aligned box, size times scale, around the object's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform => collider.transform;
	}

	public struct Ray2D
	{
		public Vector2 origin, direction;
		public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// A zero direction gives the boxes holding the point, nearest the camera (lowest z) first;
		/// otherwise the boxes an unbounded ray meets, nearest first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			var hits = new List<(float t, float z, BoxCollider2D box)>();
			foreach (var box in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled))
			{
				var c = box.transform.position;
				var s = box.transform.lossyScale;
				float hx = Math.Abs(box.size.x * s.x) / 2, hy = Math.Abs(box.size.y * s.y) / 2;
				float near = 0, far = float.MaxValue;
				if (!slab(origin.x, direction.x, c.x - hx, c.x + hx, ref near, ref far)) continue;
				if (!slab(origin.y, direction.y, c.y - hy, c.y + hy, ref near, ref far)) continue;
				hits.Add((near, c.z, box));
			}
			return hits.OrderBy(h => h.t).ThenBy(h => h.z).Select(h => new RaycastHit2D { collider = h.box }).ToArray();
		}

		static bool slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>What the player registered under the path, else src/Resources/&lt;path&gt;.xml as a TextAsset, else null.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object[]> registry = new Dictionary<string, Object[]>();
		public static void add(string path, params Object[] assets) => registry[path] = assets;
		public static Object Load(string path)
		{
			if (registry.TryGetValue(path, out var found)) return found[0];
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static T[] LoadAll<T>(string path) where T : Object =>
			registry.TryGetValue(path, out var found) ? found.OfType<T>().ToArray() : new T[0];
	}

	/// <summary>Ints kept in a file (one "key=value" a line) so progress lasts from run to run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;
		static bool dirty;
		internal static void open(string path)
		{
			values.Clear();
			dirty = false;
			file = path;
			if (file != null && File.Exists(file))
				foreach (var line in File.ReadAllLines(file))
				{
					var kv = line.Split('=');
					values[kv[0]] = int.Parse(kv[1]);
				}
		}
		internal static void flush()
		{
			if (dirty && file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
			dirty = false;
		}
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void OpenURL(string url) => Console.WriteLine("open url " + url);
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Texture2D : Object { }

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds.size = new Vector3(width, height, 0);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName;
		public int sortingOrder;
		public bool enabled = true;
	}

	public class SpriteMask : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing; prints the clip's name.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, time;
		public bool loop;
		public void PlayOneShot(AudioClip c) => Console.WriteLine("sound " + c?.name);
		public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
		public void Play() => Console.WriteLine("music " + clip?.name);
		public void Stop() { }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>States have lengths in seconds, set on the prefab; normalizedTime grows by speed x frame time / length.</summary>
	public class Animator : MonoBehaviour
	{
		public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		public float speed = 1;
		public string state;
		float normalizedTime;
		public void Play(string stateName, int layer, float normalized) { state = stateName; normalizedTime = normalized; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = normalizedTime };
		void Update() { if (state != null) normalizedTime += speed / 30f / lengths[state]; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadScene(string name) => Engine.pendingScene = name;
	}
}
