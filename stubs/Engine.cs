// The engine stand-in's own host side, which Unity has no class for: the scene's objects, the
// registered scenes, level loads and coroutines, and one frame in Unity's order. The example and
// the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }

		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static object pendingLoad;
		static int frameCount;

		public static void Register(string name, Action build) => scenes.Add((name, build));

		// Takes an object out of the scene, as a prefab that only inspector fields hold.
		public static GameObject MakePrefab(GameObject g)
		{
			objects.Remove(g);
			g.inScene = false;
			return g;
		}

		internal static void Add(GameObject g)
		{
			objects.Add(g);
			g.inScene = true;
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.kept = false;
			Add(copy);
			foreach (Component c in copy.components.ToList())
				Send(c, "Awake");
			return copy;
		}

		// Unloads every object not kept, then builds the scene registered under that name or index.
		public static void Load(object level)
		{
			pendingLoad = null;
			foreach (GameObject g in objects.Where(g => !g.kept).ToList())
			{
				objects.Remove(g);
				g.inScene = false;
				if (g.active)
					Send(g, "OnDisable");
			}
			int index = level as int? ?? scenes.FindIndex(s => s.name == (string)level);
			Application.loadedLevel = index;
			Application.loadedLevelName = level as string ?? scenes[index].name;
			if (index >= 0)
				scenes[index].build?.Invoke();
		}

		public static void Frame()
		{
			frameCount++;
			Time.Advance();
			for (int i = 0; i < objects.Count; i++)
				foreach (MonoBehaviour b in objects[i].components.OfType<MonoBehaviour>().ToList())
					if (!b.started && objects[i].active)
					{
						b.started = true;
						if (Send(b, "Start") is IEnumerator routine)
							StartCoroutine(b, routine);
					}
			Physics.Contacts();
			Each("Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner.gameObject.inScene)
					routines.Remove(r);
				else if (r.frame < frameCount && Time.now + 1e-6 >= r.until)
					Step(r);
			foreach (Animation a in All<Animation>())
				a.Advance();
			Each("LateUpdate");
			foreach (Camera c in All<Camera>())
				if (c.targetTexture != null)
					c.Render();
			GUI.matrix = Matrix4x4.identity;
			GUI.drawn.Clear();
			Each("OnGUI");
			Input.EndFrame();
			if (pendingLoad != null)
				Load(pendingLoad);
		}

		// Clears the scene, coroutines, prefs, time and input, for a fresh run in the same process.
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			pendingLoad = null;
			PlayerPrefs.DeleteAll();
			Time.now = Time.real = 0;
			Time.timeScale = 1;
			Input.mouseHeld = false;
			Input.EndFrame();
			GUI.drawn.Clear();
		}

		internal static IEnumerable<T> All<T>() where T : Component =>
			objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>());

		static void Each(string message)
		{
			foreach (GameObject g in objects.ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.started && g.active)
						Send(b, message);
		}

		internal static void Send(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, args);
		}

		// Calls the named method, private ones too; like Unity, an exception is logged and play goes on.
		internal static object Send(Component c, string message, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
				methods[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = frameCount;
			r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
		}
	}
}
