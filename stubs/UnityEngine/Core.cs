// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform) and its player loop (Engine). Frames are 1/30 s: Start of new behaviours, mouse
// messages, Update, due Invoke calls, Destroy, then a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		public string name;
		public int GetInstanceID() => id;

		/// <summary>A prefab builds a fresh copy named "&lt;name&gt;(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			// A prefab is built anew from its build function instead of being copied from its
			// current state, and anything but a GameObject throws on the cast, unlike Unity, which
			// also clones a single component.
			var copy = ((GameObject)original).build();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		/// <summary>
		/// Only whole GameObjects can be destroyed here: passing a component throws on the cast,
		/// unlike Unity, which removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
		public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> build;
		internal bool kept, gone;
		bool active = true;
		public Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		internal GameObject(string name, Func<GameObject> build)
		{
			this.name = name;
			this.build = build;
		}

		public bool activeInHierarchy => active && !gone && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
		/// <summary>
		/// No OnEnable or OnDisable message is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			// Awake is never sent in this stub, unlike Unity, which calls it as the component is
			// added; only Start follows, from Engine.step.
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>The first active object of that name, in creation order.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.frame + (int)Math.Ceiling(time * 30 - 1e-3)));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.b == this && c.method == methodName);
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		float angle;

		/// <summary>
		/// Only a rotation about Z is kept, unlike Unity's full 3D rotation.
		/// </summary>
		public Quaternion localRotation { get => new Quaternion { angle = angle }; set => angle = value.angle; }
		float worldAngle => angle + (parentT == null ? 0 : parentT.worldAngle);
		internal Vector2 lossyScale => parentT == null ? new Vector2(localScale.x, localScale.y)
			: new Vector2(localScale.x * parentT.lossyScale.x, localScale.y * parentT.lossyScale.y);

		static Vector2 turn(Vector2 v, float degrees)
		{
			float r = degrees * (float)Math.PI / 180, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPosition;
				var s = parentT.lossyScale;
				Vector3 p = turn(new Vector2(localPosition.x * s.x, localPosition.y * s.y), parentT.worldAngle);
				p.z = localPosition.z;
				return parentT.position + p;
			}
			set
			{
				if (parentT == null) { localPosition = value; return; }
				var s = parentT.lossyScale;
				var v = turn(value - parentT.position, -parentT.worldAngle);
				localPosition = new Vector3(v.x / s.x, v.y / s.y, value.z);
			}
		}

		public Vector3 up => turn(new Vector2(0, 1), worldAngle);

		public void Translate(float x, float y, float z) => position = position + (Vector3)turn(new Vector2(x, y), worldAngle);
		/// <summary>
		/// Only the axis's z part counts, so a turn about X or Y is dropped, unlike Unity.
		/// </summary>
		public void Rotate(Vector3 axis, float degrees) => angle += axis.z * degrees;

		/// <summary>
		/// Matches a direct child's name only; unlike Unity, a path with slashes finds nothing.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

		public void SetParent(Transform parent) => SetParent(parent, true);
		/// <summary>
		/// Only the world position is kept, so world rotation and scale change with the new parent,
		/// unlike Unity, which keeps all three.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var p = position;
			parentT?.children.Remove(this);
			parentT = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = p;
		}
	}

	/// <summary>Stand-in for the Unity player loop; the console player and the tests drive it.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour b, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
		internal static readonly List<(int due, Action act)> later = new List<(int, Action)>();
		internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		static GameObject pressed;
		public static int frame;

		/// <summary>Registers what Resources.Load gives for the path: a prefab built anew by each Instantiate.</summary>
		public static void prefab(string path, Func<GameObject> build) =>
			Resources.registry[path] = new Object[] { new GameObject(path.Substring(path.LastIndexOf('/') + 1), build) };
		public static void scene(string name, Action build) => scenes[name] = build;
		internal static void after(int frames, Action act) => later.Add((frame + frames, act));

		/// <summary>A fresh launch: no objects, no pending calls, a new empty or file-backed store.</summary>
		public static void reset(string prefsFile)
		{
			foreach (var o in objects) o.gone = true;
			objects.Clear(); behaviours.Clear(); invokes.Clear(); later.Clear(); destroyed.Clear();
			pendingScene = null; pressed = null; frame = 0;
			Input.reset();
			Advertisements.Advertisement.reset();
			PlayerPrefs.open(prefsFile);
		}

		public static void loadScene(string name)
		{
			foreach (var o in objects.Where(o => !o.kept && o.transform.parentT == null).ToList()) remove(o);
			scenes[name]();
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls the message's method, private ones of base classes too; an exception is printed, as Unity logs it.</summary>
		internal static void send(Component c, string message)
		{
			if (!methods.TryGetValue((c.GetType(), message), out var m))
			{
				for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(c.GetType(), message)] = m;
			}
			try { m?.Invoke(c, null); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
		}

		static void mouseMessage(GameObject o, string message)
		{
			if (o == null) return;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) if (b.isActiveAndEnabled) send(b, message);
		}

		public static void step()
		{
			for (int k = 0; k < behaviours.Count; k++)
			{
				var b = behaviours[k];
				if (!b.started && b.isActiveAndEnabled) { b.started = true; send(b, "Start"); }
			}
			if (Input.GetMouseButtonDown(0))
			{
				var hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				pressed = hits.Length > 0 ? hits[0].collider.gameObject : null;
				mouseMessage(pressed, "OnMouseDown");
			}
			// OnMouseDrag, OnMouseEnter, OnMouseExit and OnMouseUpAsButton are never sent here,
			// unlike Unity.
			if (Input.GetMouseButtonUp(0)) { mouseMessage(pressed, "OnMouseUp"); pressed = null; }
			foreach (var b in behaviours.ToList()) if (b.started && b.isActiveAndEnabled) send(b, "Update");
			foreach (var call in invokes.Where(c => c.due <= frame).ToList())
			{
				invokes.Remove(call);
				if (!call.b.gameObject.gone) send(call.b, call.method);
			}
			foreach (var call in later.Where(c => c.due <= frame).ToList()) { later.Remove(call); call.act(); }
			foreach (var o in destroyed.ToList()) remove(o);
			destroyed.Clear();
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; loadScene(s); }
			Input.endFrame();
			PlayerPrefs.flush();
			frame++;
		}

		static void remove(GameObject o)
		{
			foreach (var c in o.transform.children.ToList()) remove(c.gameObject);
			// No OnDestroy message is sent here, unlike Unity.
			o.gone = true;
			o.transform.parentT?.children.Remove(o.transform);
			objects.Remove(o);
			behaviours.RemoveAll(b => b.gameObject == o);
			invokes.RemoveAll(c => c.b.gameObject == o);
		}
	}
}
