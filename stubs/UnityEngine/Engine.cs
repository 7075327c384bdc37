// Stand-in for Unity 4's UnityEngine (an engine, not rebuilt): the frame loop that calls the scripts'
// messages and resumes their coroutines, and the host's calls that run frames and unload the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool atEndOfFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>The host's side of the engine. A frame: Awake and Start for new behaviours, FixedUpdate for each
	/// 0.02 s of game time, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, then Destroy.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> pending = new List<Component>();
		internal static List<Object> destroyQueue = new List<Object>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static double fixedTime;

		/// <summary>Raised when the scene is unloaded, for the stand-ins to drop their static state.</summary>
		internal static event Action Unloading;

		/// <summary>Where Resources.Load looks for files.</summary>
		public static string ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The file PlayerPrefs are kept in; setting it loads what it holds.</summary>
		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Load(value); } }

		/// <summary>What OnGUI drew in the last frame, one line each with its screen rect.</summary>
		public static List<string> Drawn { get { return GUI.drawn; } }

		/// <summary>Makes a game object and its children a prefab that Resources.Load(name) returns: out of the scene.</summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			prefabs[name] = prefab;
			TakeOutOfScene(prefab);
		}

		static void TakeOutOfScene(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) TakeOutOfScene(child.gameObject);
		}

		internal static GameObject Prefab(string name)
		{
			GameObject go;
			return prefabs.TryGetValue(name, out go) ? go : null;
		}

		internal static void Later(Action action) { later.Add(action); }

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / Time.frameTime); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			Action[] actions = later.ToArray();
			later.Clear();
			foreach (Action a in actions) Call(a);

			while (pending.Count > 0)
			{
				Component[] added = pending.ToArray();
				pending.Clear();
				foreach (Component c in added)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (!b || !b.gameObject.inScene) continue;
					b.awoken = true;
					behaviours.Add(b);
					Send(b, "Awake", null);
				}
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !b || !b.enabled) continue;
					b.started = true;
					Send(b, "Start", null);
				}
			}

			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate", null);
			}
			Broadcast("Update", null);
			ResumeRoutines(false);
			Broadcast("LateUpdate", null);
			GUI.drawn.Clear();
			Broadcast("OnGUI", null);
			ResumeRoutines(true);
			DestroyQueued();
		}

		/// <summary>Sends a message to every started, enabled behaviour in the scene.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b || !b.started || !b.enabled) continue;
				GUI.matrix = Matrix4x4.identity;
				Send(b, message, value);
			}
		}

		/// <summary>Destroys every object and resets time and input, so the next scene starts clean.</summary>
		public static void Unload()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			foreach (GameObject go in prefabs.Values) MarkDestroyed(go);
			objects.Clear();
			pending.Clear();
			destroyQueue.Clear();
			behaviours.Clear();
			routines.Clear();
			later.Clear();
			prefabs.Clear();
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			GUI.drawn.Clear();
			Resources.cache.Clear();
			if (Unloading != null) Unloading();
		}

		/// <summary>Calls the most derived method of that name, whatever its access.</summary>
		internal static void Send(MonoBehaviour b, string message, object value)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == message && candidate.GetParameters().Length == (value == null ? 0 : 1)) m = candidate;
				messages[key] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, value == null ? null : new object[] { value });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		static void Call(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogError(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>The owner's coroutines started under that method name are dropped at their next resume.</summary>
		internal static void StopCoroutine(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in routines)
				if (c.owner == owner && c.methodName == methodName) c.owner = null;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more)
			{
				routines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = wait != null ? Time.time + wait.seconds : 0;
			c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
			if (c.atEndOfFrame) c.resumeFrame = Time.frameCount;
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.owner)
				{
					routines.Remove(c);
					continue;
				}
				if (c.atEndOfFrame != endOfFrame || c.resumeFrame > Time.frameCount || c.resumeTime > Time.time + 1e-5) continue;
				Step(c);
			}
		}

		static void DestroyQueued()
		{
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queued)
			{
				GameObject go = o as GameObject;
				Component c = o as Component;
				if (go != null)
				{
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					MarkDestroyed(go);
				}
				else if (c != null)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else o.destroyed = true;
			}
			behaviours.RemoveAll(b => !b);
			objects.RemoveAll(g => !g);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}
	}

	public static class Time
	{
		internal const float frameTime = 1f / 60;
		internal static int frameCount;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }

		/// <summary>0 stops game time: FixedUpdate and WaitForSeconds wait, Update and OnGUI go on.</summary>
		public static float timeScale { get; set; }

		static Time() { Reset(); }

		internal static void Reset()
		{
			time = deltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	/// <summary>The host sets the device's state for the frames that follow.</summary>
	public static class Input
	{
		static bool held, wasHeld, heldNext;

		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }

		static Input() { Reset(); }

		/// <summary>For the host: a press (or release) at a screen point, y from the bottom, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			heldNext = pressed;
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		internal static void BeginFrame()
		{
			wasHeld = held;
			held = heldNext;
		}

		internal static void Reset()
		{
			held = wasHeld = heldNext = false;
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0, 0, -1);
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1136;
		public static int height { get; set; } = 640;
	}

	public static class Application
	{
		/// <summary>This is the device build.</summary>
		public static bool isEditor { get { return false; } }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
	}

	/// <summary>Draws nothing: each texture and button drawn this frame is recorded with its screen rect.</summary>
	public static class GUI
	{
		internal static List<string> drawn = new List<string>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image); }

		/// <summary>True in the OnGUI pass of the frame in which a press lands inside the rect.</summary>
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Record("button", position, image);
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 point = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			return position.Contains(point);
		}

		static void Record(string kind, Rect r, Texture image)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
			drawn.Add(kind + " " + (image != null ? image.name : "(none)") + " " + new Rect(a.x, a.y, b.x - a.x, b.y - a.y));
		}
	}
}
