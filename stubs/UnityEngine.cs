// Stand-in for the Unity engine (UnityEngine): only the members this project calls, and, in Engine,
// the player's frame loop that a real Unity player runs itself. It draws nothing; the host sets the
// platform, the two data paths, the screen size and the keys pressed this frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		// False for null and for destroyed objects, as in Unity.
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		// Destroys at once: children first, then each component after its OnDestroy.
		public static void Destroy(Object o)
		{
			if (!o)
			{
				return;
			}
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component c in go.components.ToArray())
				{
					Engine.Send(c, "OnDestroy");
					c.destroyed = true;
				}
				go.transform.parent = null;
				Engine.objects.Remove(go);
			}
			else if (component != null)
			{
				Engine.Send(component, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
			o.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// This object's components of type T, then its children's, depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Calls the method of that name on every component that has one, private ones too.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				if (value == null)
				{
					Engine.Send(c, methodName);
				}
				else
				{
					Engine.Send(c, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
				{
					_parent.children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent.children.Add(this);
				}
			}
		}

		// Sum of the local positions up the hierarchy; the stand-in neither rotates nor scales.
		public Vector3 position
		{
			get
			{
				Vector3 p = parent == null ? Vector3.zero : parent.position;
				return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine at once up to its first yield; the frame loop steps it on from there.
		public void StartCoroutine(IEnumerator routine)
		{
			StartCoroutine(new Engine.Routine { owner = this, body = routine });
		}

		// Starts this behaviour's method of that name, with value as its one argument if given.
		public void StartCoroutine(string methodName, object value = null)
		{
			object body = value == null ? Engine.Send(this, methodName) : Engine.Send(this, methodName, value);
			StartCoroutine(new Engine.Routine { owner = this, body = (IEnumerator)body, name = methodName });
		}

		private void StartCoroutine(Engine.Routine r)
		{
			if (Engine.Step(r) && !r.stopped)
			{
				Engine.routines.Add(r);
			}
		}

		// As in Unity, stops only the coroutines that StartCoroutine(string) started under that name;
		// one that stops itself ends at its next yield.
		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine r in Engine.routines.Where(r => r.owner == this && r.name == methodName).ToArray())
			{
				r.stopped = true;
				Engine.routines.Remove(r);
			}
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.realtimeSinceStartup + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.timers.RemoveAll(t => t.owner == this);
		}
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size;
	}

	/// <summary>
	/// The player's part: each frame calls Start once on new behaviours (an IEnumerator Start runs as
	/// a coroutine), then Update and LateUpdate, advances the clock, fires due Invoke calls and steps
	/// the coroutines of live behaviours. Exceptions are logged, as the player does, and the loop goes on.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Timer> timers = new List<Timer>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public bool stopped;
		}

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		public static void Frame()
		{
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (b && !b.started)
				{
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null)
					{
						b.StartCoroutine(routine);
					}
				}
			}
			foreach (string method in new[] { "Update", "LateUpdate" })
			{
				foreach (MonoBehaviour b in behaviours)
				{
					if (b)
					{
						Send(b, method);
					}
				}
			}
			Time.realtimeSinceStartup += FrameTime;
			foreach (Timer t in timers.ToArray())
			{
				if (timers.Contains(t) && t.due <= Time.realtimeSinceStartup)
				{
					t.due = Time.realtimeSinceStartup + t.rate;
					if (t.rate <= 0f || !t.owner)
					{
						timers.Remove(t);
					}
					if (t.owner)
					{
						Send(t.owner, t.method);
					}
				}
			}
			// A request is done when made, so a routine waiting on one goes on in the next frame.
			foreach (Routine r in routines.ToArray())
			{
				if (!r.stopped && (!r.owner || !Step(r)))
				{
					routines.Remove(r);
				}
			}
			Input.keysDown.Clear();
		}

		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end && !Application.quitRequested)
			{
				Frame();
			}
		}

		// Destroys every object and forgets routines, timers, keys, the log and a quit request.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				Object.Destroy(go);
			}
			routines.Clear();
			timers.Clear();
			Input.keysDown.Clear();
			Debug.log.Clear();
			Application.quitRequested = false;
		}

		internal static bool Step(Routine r)
		{
			try
			{
				return r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return false;
			}
		}

		internal static object Send(object target, string methodName, params object[] args)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && method.GetParameters().Length == args.Length)
					{
						try
						{
							return method.Invoke(target, args);
						}
						catch (TargetInvocationException e)
						{
							Debug.Log(e.InnerException);
							return null;
						}
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A request that completes when made: file:// and the engine's jar:file:// read the local file;
	/// http:// reads the file at the URL's path (query dropped) under the folder that the setting
	/// CDN_ROOT names, which stands in for the game's CDN. A missing file gives an error and no bundle.
	/// </summary>
	public class WWW : IDisposable
	{
		public readonly byte[] bytes;
		public readonly string error;
		public ThreadPriority threadPriority;
		private AssetBundle _assetBundle;

		public WWW(string url)
		{
			string path = url.Replace("jar:file://", string.Empty).Replace("file://", string.Empty);
			if (url.StartsWith("http://"))
			{
				path = Path.Combine(Environment.GetEnvironmentVariable("CDN_ROOT") ?? string.Empty, new Uri(url).AbsolutePath.TrimStart('/'));
			}
			if (File.Exists(path))
			{
				bytes = File.ReadAllBytes(path);
			}
			else
			{
				error = "404 Not Found: " + url;
			}
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public string text
		{
			get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (_assetBundle == null && error == null)
				{
					_assetBundle = new AssetBundle(bytes);
				}
				return _assetBundle;
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// A stand-in bundle is one asset, the file's bytes: as a TextAsset it gives them; as any other
	/// type it is a blank placeholder of that type with the asked name.
	/// </summary>
	public class AssetBundle : Object
	{
		private readonly byte[] _bytes;

		internal AssetBundle(byte[] bytes)
		{
			_bytes = bytes;
		}

		public Object Load(string name, Type type)
		{
			Object asset = type == typeof(TextAsset) ? new TextAsset { bytes = _bytes } : (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		WindowsWebPlayer,
		Android,
		IPhonePlayer
	}

	public enum ThreadPriority
	{
		High
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string persistentDataPath;
		public static string streamingAssetsPath;
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Debug
	{
		public static readonly List<string> log = new List<string>();

		public static void Log(object message)
		{
			log.Add(message.ToString());
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		// Set by the host for the coming frame; cleared when the frame ends.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}

		public static Color black
		{
			get { return new Color(0f, 0f, 0f); }
		}
	}
}
