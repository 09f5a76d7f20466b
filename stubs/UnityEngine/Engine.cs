// Stand-in for the Unity player loop: the one addition to the engine's API, for the host that runs
// these scripts. Frame runs one frame (Start, Update, due Invokes, coroutines, then a pending level
// load); sceneBuilder builds the scene that Application.LoadLevel names; Reset clears it all for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string pendingLevel;
		public static Action<string> sceneBuilder;

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			MonoBehaviour[] behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
			foreach(MonoBehaviour behaviour in behaviours.Where(b => b != null && !b.started))
			{
				behaviour.started = true;
				// An IEnumerator Start is invoked, but its result is dropped and its body never
				// runs; Unity would run it as a coroutine.
				Call(behaviour, "Start");
			}
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(behaviour != null)
				{
					Call(behaviour, "Update");
				}
			}
			foreach(Invocation due in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(due);
				if(due.target != null)
				{
					Call(due.target, due.method);
				}
			}
			foreach(Routine running in routines.Where(r => r.frame < Time.frameCount).ToArray())
			{
				Step(running);
			}
			Input.EndFrame();
			if(pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach(GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
				{
					Object.Destroy(go);
				}
				Application.loadedLevelName = level;
				if(sceneBuilder != null)
				{
					sceneBuilder(level);
				}
			}
		}

		public static void Reset()
		{
			foreach(GameObject go in objects.Where(o => o.transform.parent == null).ToArray())
			{
				Object.Destroy(go);
			}
			invokes.Clear();
			routines.Clear();
			pendingLevel = null;
			Time.frameCount = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.Reset();
			UnityPlayer.currentActivity = UnityPlayer.Phone();
			TouchScreenKeyboard.current = null;
			Resources.loaded.Clear();
		}

		internal static void Step(Routine running)
		{
			running.frame = Time.frameCount;
			// Yielded values are never read, so a routine resumes on the next frame even after a
			// WaitForSeconds that Unity would wait out.
			if(running.owner == null || !running.routine.MoveNext())
			{
				routines.Remove(running);
			}
		}

		// Finds the method by name, public or private, up the class chain, as Unity's messages do.
		internal static bool Call(Component target, string method, params object[] args)
		{
			for(Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				if(found != null)
				{
					try
					{
						found.Invoke(target, args);
					}
					catch(TargetInvocationException e)
					{
						// The exception ends the whole frame here; Unity logs it and goes on with
						// the other scripts.
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return true;
				}
			}
			return false;
		}
	}
}
