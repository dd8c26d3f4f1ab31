// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call, and the
// few a host needs to set a scene up, each behaving as the engine does for them. There is no renderer,
// physics or sound device; Host.run_frame runs one frame in place of the engine's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>Copies a GameObject with its components; the copy wakes as a new object does.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = original as GameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(false);
			foreach (var c in source.components.Skip(1))
			{
				copy.add(c.copy());
			}
			copy.SetActive(source.activeSelf);
			return copy as T;
		}

		/// <summary>Destroys a GameObject and its children at once, calling OnDestroy on woken components.</summary>
		public static void Destroy(Object obj)
		{
			var g = obj as GameObject;
			if (!g)
			{
				return;
			}
			foreach (var child in g.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			foreach (var c in g.components)
			{
				if (c.awoken)
				{
					Host.invoke(c, "OnDestroy", null);
				}
				c.destroyed = true;
			}
			g.destroyed = true;
			g.transform.SetParent(null);
			GameObject.all.Remove(g);
		}

		/// <summary>The components of that type on active objects, in an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[]) result;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		internal Component add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				Host.wake(c);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T) add(new T());

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>This object's components of that type and those of its active descendants.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = components.OfType<T>().ToList();
			foreach (var child in transform.children.Where(t => t.gameObject.activeSelf))
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>Activating wakes the object and its active descendants: Awake the first time, OnEnable each time.</summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			activeSelf = value;
			if (activeInHierarchy)
			{
				foreach (var c in GetComponentsInChildren<Component>())
				{
					Host.wake(c);
				}
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>Calls the method of that name, private ones too, on each component of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				received |= Host.invoke(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

		internal Component copy()
		{
			var c = (Component) MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the coroutine to its first yield at once; the host resumes it on later frames.</summary>
		public void StartCoroutine(IEnumerator routine) => Host.step(new Host.routine { owner = this, steps = routine });

		/// <summary>Starts the named coroutine method with its one argument, so that StopCoroutine can stop it.</summary>
		public void StartCoroutine(string methodName, object value) => Host.step(new Host.routine { owner = this, name = methodName, steps = (IEnumerator) GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value }) });

		/// <summary>As the engine's, this stops only coroutines started by name.</summary>
		public void StopCoroutine(string methodName) => Host.stop(this, methodName);
	}

	/// <summary>The engine's part: lifecycle calls, coroutines and the frame loop.</summary>
	public static class Host
	{
		internal class routine
		{
			public Component owner;
			public string name;
			public IEnumerator steps;
			public int frame;
			public float wake;
		}

		static List<routine> routines = new List<routine>();
		static int frame;

		/// <summary>Empties the scene, for a new one.</summary>
		public static void clear()
		{
			foreach (var g in GameObject.all.ToArray())
			{
				Object.Destroy(g);
			}
			routines.Clear();
		}

		/// <summary>Runs one frame: Start where due, Update on active components, then due coroutines.</summary>
		public static void run_frame(float delta_time = 0.02f)
		{
			frame++;
			Time.deltaTime = delta_time;
			Time.time += delta_time;
			var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
			foreach (var c in live.Where(c => !c.started))
			{
				if (c && c.gameObject.activeInHierarchy)
				{
					c.started = true;
					invoke(c, "Start", null);
				}
			}
			foreach (var c in live)
			{
				if (c && c.gameObject.activeInHierarchy)
				{
					invoke(c, "Update", null);
				}
			}
			foreach (var r in routines.Where(r => r.frame < frame && r.wake <= Time.time).ToArray())
			{
				step(r);
			}
		}

		internal static void wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				invoke(c, "Awake", null);
			}
			invoke(c, "OnEnable", null);
		}

		internal static void stop(Component owner, string name) => routines.RemoveAll(r => r.owner == owner && r.name == name);

		/// <summary>Runs a coroutine to its next yield; it ends with its object, or when deactivated.</summary>
		internal static void step(routine r)
		{
			routines.Remove(r);
			if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.steps.MoveNext())
			{
				return;
			}
			r.frame = frame;
			r.wake = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		/// <summary>Calls a method by name, widening the value to its parameter's type as SendMessage does.</summary>
		internal static bool invoke(Component c, string name, object value)
		{
			var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				return false;
			}
			var p = m.GetParameters();
			m.Invoke(c, p.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType) : value });
			return true;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent { get; private set; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float) Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		/// <summary>The rotation that turns forward (0, 0, 1) to the direction: a turn about y after a tilt about x.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = Math.Asin(-forward.y / forward.magnitude) / 2;
			return new Quaternion
			{
				x = (float) (Math.Cos(yaw) * Math.Sin(pitch)),
				y = (float) (Math.Sin(yaw) * Math.Cos(pitch)),
				z = (float) (-Math.Sin(yaw) * Math.Sin(pitch)),
				w = (float) (Math.Cos(yaw) * Math.Cos(pitch)),
			};
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = cross(u, v) * 2;
			return v + t * q.w + cross(u, t);
		}

		static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	/// <summary>The host sets the platform; a desktop one until then.</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>The end is excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
	}

	/// <summary>Kept as key=value lines in the file that PLAYER_PREFS names (PlayerPrefs.txt by default).</summary>
	public static class PlayerPrefs
	{
		static string file => Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt";

		static Dictionary<string, int> read() => File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => read().ContainsKey(key);

		public static int GetInt(string key, int defaultValue = 0) => read().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			var prefs = read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Downloads at once. PROMOTION_SERVER, where set, replaces the promotion server's scheme and host.</summary>
	public class WWW
	{
		public string text = "", error;

		public WWW(string url)
		{
			url = url.Replace("https://ads-manager.example", Environment.GetEnvironmentVariable("PROMOTION_SERVER") ?? "https://ads-manager.example");
			try
			{
				text = new WebClient().DownloadString(url);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public class Camera : Component
	{
		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	/// <summary>No sound device: it records that it plays.</summary>
	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class Rigidbody : Component
	{
		public bool useGravity;
	}

	public class MeshCollider : Component
	{
	}

	public class BoxCollider : Component
	{
	}

	public class Collider2D : Component
	{
	}

	/// <summary>The physics is not rebuilt: the host fills one in and sends OnCollisionEnter2D.</summary>
	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D otherCollider;
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The last scene loaded.</summary>
		public static string loaded_scene { get; private set; }

		/// <summary>Records the scene and sends OnLevelWasLoaded to the live behaviours. There are no build
		/// settings here, so every scene's index is 0.</summary>
		public static void LoadScene(string sceneName)
		{
			loaded_scene = sceneName;
			foreach (var g in GameObject.all.Where(g => g.activeInHierarchy).ToArray())
			{
				g.SendMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
