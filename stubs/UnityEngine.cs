// Stand-in for the Unity engine (UnityEngine): plain objects with the members the game calls, no
// rendering. What the game asks of the engine is printed on stdout; level requests wait for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null is false here; Unity's bool conversion is also false for an object that has
		/// been destroyed.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		/// <summary>
		/// Here Destroy only detaches a GameObject from its parent and does nothing to a component,
		/// whereas Unity removes the object or component at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) { if (o is GameObject g) g.transform.parent = null; }

		// Copies a GameObject with its children and components; references inside the copy point into the copy.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy((GameObject)original, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<object, object> map)
		{
			var n = new GameObject(g.name);
			n.SetActive(g.activeSelf);
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localScale = g.transform.localScale;
			foreach (var c in g.components.Where(c => !(c is Transform)))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = n;
				n.components.Add(k);
				map[c] = k;
			}
			foreach (var child in g.transform.children.ToList()) Copy(child.gameObject, map).transform.parent = n.transform;
			return n;
		}
	}

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public Transform transform;
		bool active = true;

		public GameObject(string name = "GameObject") { this.name = name; transform = AddComponent<Transform>(); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponentsInChildren<T>(bool includeInactive) => (includeInactive || activeInHierarchy)
			? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray() : new T[0];
		public void SetActive(bool value) => active = value;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList())
			{
				// Only public methods are found, and a missing method is skipped silently; Unity's
				// SendMessage also reaches non-public methods and by default logs an error when no
				// component has the method.
				var m = c.GetType().GetMethods().Where(x => x.Name == methodName).OrderBy(x => x.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one;
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
	}

	public class MonoBehaviour : Component
	{
		// Runs the coroutine through at once; each wait is printed instead of waited.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
				if (routine.Current is WaitForSeconds w) Console.WriteLine("[Engine] wait " + w.seconds + "s");
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("[Audio] play " + clip.name);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public enum RuntimePlatform { Android, OSXEditor, WindowsEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = ".";
		public static List<(string name, bool additive)> levelRequests = new List<(string, bool)>();

		public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);
		public static void LoadLevel(string name) { Console.WriteLine("[Application] LoadLevel " + name); levelRequests.Add((name, false)); }
		public static void LoadLevelAdditive(string name) { Console.WriteLine("[Application] LoadLevelAdditive " + name); levelRequests.Add((name, true)); }
	}

	public enum KeyCode { None, Escape, Mouse0 }

	public static class Input
	{
		public static int touchCount;
		public static KeyCode keyDown;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at half a second here; Unity's value is the time since the last frame.
		/// </summary>
		public static float deltaTime = 0.5f;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Example host", operatingSystem = Environment.OSVersion.VersionString;
	}
}
