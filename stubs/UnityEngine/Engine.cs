// Stand-in for the Unity engine (UnityEngine): the player loop that Unity runs, with the hooks a
// host uses to build scenes, feed input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		/// <summary>Scene builders by name, called on a scene load to make its objects.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool QuitRequested;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Pending> coroutines = new List<Pending>();
		static string sceneToLoad;
		static bool building;

		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
		}

		/// <summary>
		/// Forgets every object and pending call and reads the settings kept in persistentDataPath,
		/// as a fresh start of the player.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				Object.Destroy(g);
			invokes.Clear();
			coroutines.Clear();
			PlayerPrefs.Read();
			Random.rng = new System.Random(1);
			Time.time = 0;
			QuitRequested = false;
			sceneToLoad = null;
		}

		/// <summary>Makes a prefab: an object kept out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			return g;
		}

		/// <summary>Builds the named scene: Awake for all, OnLevelWasLoaded when loaded by LoadLevel.</summary>
		public static void LoadScene(string sceneName, bool byLoadLevel)
		{
			foreach (GameObject g in objects.ToArray())
				Object.Destroy(g);
			invokes.Clear();
			coroutines.Clear();
			Application.loadedLevelName = sceneName;
			Console.WriteLine("[{0:0.00}s] scene {1} loaded", Time.time, sceneName);
			building = true;
			Scenes[sceneName]();
			building = false;
			foreach (GameObject g in objects.ToArray())
				if (g.activeSelf)
					Awaken(g);
			if (byLoadLevel)
				Send(Behaviours(), "OnLevelWasLoaded");
		}

		internal static void RequestScene(string sceneName) { sceneToLoad = sceneName; }

		/// <summary>
		/// One frame: touches and key for this frame, then Start, Update, Invokes, coroutines, one
		/// OnGUI pass and a scene switch that LoadLevel asked for.
		/// </summary>
		public static void Frame(Touch[] touches, KeyCode? key)
		{
			Time.time += FrameTime;
			Input.Set(touches, key);
			foreach (GameObject g in Active())
				foreach (Component c in g.components)
					if (c is Animation)
						((Animation)c).Advance(FrameTime);
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.gameObject.activeSelf && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			Send(behaviours, "Update");
			foreach (Pending p in invokes.FindAll(i => i.due <= Time.time + 1e-4f))
			{
				invokes.Remove(p);
				if (p.owner.destroyed)
					continue;
				MethodInfo m = p.owner.GetType().GetMethod(p.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m == null)
					Console.WriteLine("Invoke: {0} has no method {1}", p.owner.GetType().Name, p.method);
				else
					Run(p.owner, m.Name, () => m.Invoke(p.owner, null));
			}
			foreach (Pending p in coroutines.ToArray())
			{
				coroutines.Remove(p);
				if (!p.owner.destroyed)
					Step(p.owner, p.routine);
			}
			GUI.BeginPass();
			Send(Behaviours(), "OnGUI");
			Input.Set(new Touch[0], null);
			if (sceneToLoad != null)
			{
				string s = sceneToLoad;
				sceneToLoad = null;
				LoadScene(s, true);
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			bool more = false;
			Run(owner, "coroutine", () => more = routine.MoveNext());
			if (more)
				coroutines.Add(new Pending { owner = owner, routine = routine });
		}

		internal static List<GameObject> Active() { return objects.FindAll(g => g.activeSelf); }

		/// <summary>Awake for an object's behaviours, once, when it is first active.</summary>
		internal static void Awaken(GameObject g)
		{
			if (building || g.awake || !g.activeSelf || !objects.Contains(g))
				return;
			g.awake = true;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour)
					Call((MonoBehaviour)c, "Awake");
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in Active())
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static void Send(List<MonoBehaviour> behaviours, string message)
		{
			foreach (MonoBehaviour b in behaviours)
				if (!b.destroyed && b.gameObject.activeSelf && (message != "Update" || b.started))
					Call(b, message);
		}

		static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				Run(b, message, () => m.Invoke(b, null));
		}

		/// <summary>An exception from a script is printed and the loop goes on.</summary>
		static void Run(MonoBehaviour b, string what, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("script error in {0}.{1}: {2}: {3}", b.GetType().Name, what, inner.GetType().Name, inner.Message);
			}
		}
	}
}
