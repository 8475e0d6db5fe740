// Stand-in for the Unity engine's player loop: the host registers the scenes of the build list,
// loads them and runs frames; this class wakes, starts and updates the scripts, runs Invoke and
// coroutines on scaled time and sends them the physics' messages, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		public class Scene
		{
			public string Name;
			public Action Build;
		}

		private class Timer
		{
			public double Due;
			public MonoBehaviour Owner;
			public Action Run;
			/// <summary>The method an Invoke calls; null for a coroutine's next step.</summary>
			public string Method;
		}

		/// <summary>The build list: Application.LoadLevel takes a name or an index of it.</summary>
		public static readonly List<Scene> Scenes = new List<Scene>();
		/// <summary>The loaded scene's objects in creation order.</summary>
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static int LoadedScene { get; private set; } = -1;
		internal static int Pending = -1;
		private static readonly List<Timer> timers = new List<Timer>();
		private static double clock;
		private static bool building;

		/// <summary>Loads a scene now: builds its objects, then wakes the active scripts in creation order.</summary>
		public static void Load(int index)
		{
			Pending = -1;
			Objects.Clear();
			timers.Clear();
			LoadedScene = index;
			building = true;
			Scenes[index].Build();
			building = false;
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy)
					Wake(script);
		}

		/// <summary>One frame: a pending load, Start before the first Update, Update, then what falls due.</summary>
		public static void Frame()
		{
			if (Pending >= 0)
				Load(Pending);
			double step = FrameTime * Time.timeScale;
			Time.deltaTime = (float)step;
			clock += step;
			foreach (MonoBehaviour script in Scripts())
			{
				if (!Runs(script) || script.started)
					continue;
				script.started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in Scripts())
				if (Runs(script) && script.started)
					Send(script, "Update");
			while (true)
			{
				Timer due = null;
				foreach (Timer timer in timers)
					if (timer.Due <= clock + 1e-6 && (due == null || timer.Due < due.Due))
						due = timer;
				if (due == null)
					break;
				timers.Remove(due);
				due.Run();
			}
		}

		/// <summary>The first object of that name, active ones first.</summary>
		public static GameObject Find(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in Objects)
			{
				if (go.name != name)
					continue;
				if (go.activeInHierarchy)
					return go;
				inactive = inactive ?? go;
			}
			return inactive;
		}

		/// <summary>Calls a script's method by name, private ones too; returns its result, or null when it has none.</summary>
		public static object Send(MonoBehaviour script, string method, params object[] args)
		{
			for (Type type = script.GetType(); type != null; type = type.BaseType)
			foreach (MethodInfo info in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (info.Name != method || info.GetParameters().Length != args.Length)
					continue;
				try
				{
					return info.Invoke(script, args);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
			return null;
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action run, string method = null)
		{
			timers.Add(new Timer { Due = clock + delay, Owner = owner, Run = run, Method = method });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(timer => timer.Owner == owner && timer.Method == method);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0f;
			Schedule(owner, Math.Max(wait, FrameTime / 2), () => Step(owner, routine));
		}

		/// <summary>Activation wakes what was never woken and enables the rest; deactivation stops coroutines.</summary>
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (building)
				return;
			foreach (MonoBehaviour script in Scripts())
			{
				if (!Within(script.transform, go.transform))
					continue;
				if (!active)
					timers.RemoveAll(timer => timer.Method == null && timer.Owner == script);
				else if (script.gameObject.activeInHierarchy && !script.awoken)
					Wake(script);
				else if (script.gameObject.activeInHierarchy && script.enabled)
					Send(script, "OnEnable");
			}
		}

		private static void Wake(MonoBehaviour script)
		{
			script.awoken = true;
			Send(script, "Awake");
			if (script.enabled)
				Send(script, "OnEnable");
		}

		private static bool Runs(MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		private static bool Within(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root)
					return true;
			return false;
		}

		private static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour script)
						scripts.Add(script);
			return scripts;
		}
	}
}
