// Stand-in for the Unity engine (not Unity): the frame loop, Invoke timers, time scale, destroys and
// the scene reload, driven by the host (example/) through Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		static Action builder;
		static bool reload;
		static double fixedTimeDue;

		// Starts the program anew at time 0: registers the scene builder and builds the scene;
		// SceneManager.LoadScene builds it again.
		public static void Load(Action sceneBuilder)
		{
			Time.now = fixedTimeDue = 0;
			builder = sceneBuilder;
			Build();
		}

		// Takes an object and its children out of the scene: they never run and are never found.
		public static void Template(GameObject template)
		{
			foreach (GameObject o in template.Tree())
			{
				o.template = true;
				objects.Remove(o);
			}
		}

		public static void Frame()
		{
			Input.NextFrame();
			Time.deltaTime = FrameTime * Time.timeScale;
			fixedTimeDue += Time.deltaTime;
			while (fixedTimeDue >= Physics2D.step - 1e-6)
			{
				fixedTimeDue -= Physics2D.step;
				Send("FixedUpdate");
				Physics2D.Step();
			}
			Send("Update");
			Time.now += Time.deltaTime;
			for (Timer next; (next = timers.Where(t => t.due <= Time.now + 1e-6).OrderBy(t => t.due).FirstOrDefault()) != null;)
			{
				if (next.repeat > 0)
				{
					next.due += next.repeat;
				}
				else
				{
					timers.Remove(next);
				}
				next.owner.Send(next.method);
			}
			Send("LateUpdate");
			foreach (GameObject o in destroyQueue.OfType<GameObject>().ToList())
			{
				Remove(o);
			}
			destroyQueue.Clear();
			if (reload)
			{
				Build();
			}
		}

		internal static IEnumerable<T> Active<T>() where T : Component =>
			objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());

		internal static void AddTimer(MonoBehaviour owner, string method, float time, float repeat) =>
			timers.Add(new Timer { owner = owner, method = method, due = Time.now + time, repeat = repeat });

		internal static void RequestReload() => reload = true;

		// Start for the behaviours that have not had it, then the message, each while still active.
		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
			{
				if (behaviour.gameObject.activeInHierarchy)
				{
					behaviour.StartOnce();
				}
			}
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
			{
				if (behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
				{
					behaviour.Send(message);
				}
			}
		}

		static void Build()
		{
			reload = false;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
			{
				Remove(o);
			}
			timers.Clear();
			Physics2D.Forget();
			building = true;
			builder();
			building = false;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
			{
				o.Wake();
			}
		}

		static void Remove(GameObject root)
		{
			root.transform.parent = null;
			foreach (GameObject o in root.Tree().ToList())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
				timers.RemoveAll(t => ReferenceEquals(t.owner.gameObject, o));
			}
			Physics2D.Forget();
		}
	}

	internal class Timer
	{
		public MonoBehaviour owner;
		public string method;
		public double due;
		public float repeat;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		// Scaled seconds since the program started; the Invoke timers run on it.
		public static float time => (float)now;
		internal static double now;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex => 0;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene();

		// At the end of the frame every scene object is destroyed and the scene is built again.
		public static void LoadScene(int sceneBuildIndex) => Engine.RequestReload();
	}
}
