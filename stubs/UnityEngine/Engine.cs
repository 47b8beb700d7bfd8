// Stand-in for the Unity engine's player loop (not the engine itself): the host starts the scene and runs
// frames; the engine sends the scripts their messages by name and runs their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		private static bool running;
		private static int frame;
		// Set by Application.Quit: the host's run ends
		public static bool quit;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float wakeAt;
		}

		// Clears the world, so that the host can build a new scene
		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			running = false;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
		}

		// An asset such as a prefab: an object that is not in the scene
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		// Starts the scene: Awake and OnEnable on its active objects, then Start, then OnApplicationPause(false) as at launch
		public static void Start()
		{
			running = true;
			foreach (GameObject gameObject in scene.ToArray())
			{
				if (gameObject.transform.parent == null && gameObject.activeSelf)
					Activate(gameObject);
			}
			StartPending();
			Pause(false);
		}

		// Runs a frame of the given seconds with its touches and keys: Start, Update, then the coroutines due
		public static void Frame(float seconds, Touch[] touches = null, params KeyCode[] keys)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.touches = touches ?? new Touch[0];
			Input.keys = keys;
			StartPending();
			foreach (Behaviour behaviour in Live())
				Send(behaviour, "Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routines.Contains(routine) && routine.frame < frame && Time.time >= routine.wakeAt)
					Step(routine);
			}
		}

		// Sends OnApplicationPause, as the engine does when the app is paused or resumed
		public static void Pause(bool paused)
		{
			foreach (Behaviour behaviour in Live())
				Send(behaviour, "OnApplicationPause", paused);
		}

		// Awake, then OnEnable, down an object that has just become active
		internal static void Activate(GameObject gameObject)
		{
			if (!running)
				return;
			foreach (Component component in gameObject.components.ToArray())
			{
				if (!gameObject.activeInHierarchy)
					return;
				if (component is Behaviour behaviour)
				{
					if (!behaviour.awoken)
					{
						behaviour.awoken = true;
						Send(behaviour, "Awake");
					}
					if (behaviour.enabled)
						Send(behaviour, "OnEnable");
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
			}
		}

		internal static void Send(Behaviour behaviour, string message, params object[] args)
		{
			Type type = behaviour.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
				messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs the body to its first yield at once
		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
				return;
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		// A deactivated or destroyed object's coroutines stop
		internal static void StopInactive()
		{
			routines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
		}

		// null waits a frame, WaitForSeconds scaled time, a WWW until its request ends
		private static void Step(Routine routine)
		{
			(routine.body.Current as WWW)?.Wait();
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frame;
			routine.wakeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		private static void StartPending()
		{
			foreach (Behaviour behaviour in Live())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
		}

		// The enabled behaviours of active objects, checked as each is reached
		private static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject gameObject in scene.ToArray())
			{
				foreach (Component component in gameObject.components.ToArray())
				{
					if (component is Behaviour behaviour && behaviour.enabled && gameObject.activeInHierarchy)
						yield return behaviour;
				}
			}
		}
	}
}
