// Stand-in for the Unity engine's player loop, not Unity's code: the scene the host registers and
// loads, the frames it runs (Start, Update, coroutines, physics, OnGUI, then the frame's
// destroys), the input the host sets for each frame, and the log of what was printed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingLevel;
		static bool loading, lastMouseButton;
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

		// What the host sets for the next frame.
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();

		internal static bool mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// Every line printed (logs and sounds), and the GUI labels of the last frame.
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> guiLabels = new List<string>();
		public static string loadedLevel { get; private set; }

		// The scene's objects and those kept across loads; prefabs are not among them.
		public static IEnumerable<GameObject> sceneObjects { get { return objects.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadLevel(string name) { pendingLevel = name; }

		// A prefab is an asset: outside any scene, not found, not updated and kept across loads.
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			MakeAsset(go);
			return go;
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
		}

		public static void Print(string line)
		{
			Console.WriteLine(line);
			log.Add(line);
		}

		// Ends every object, the kept ones too, and forgets the stored preferences and input.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Kill(go);
			objects.Clear();
			awakeQueue.Clear();
			destroyQueue.Clear();
			touching.Clear();
			pendingLevel = loadedLevel = null;
			PlayerPrefs.DeleteAll();
			mouseButton = lastMouseButton = false;
			keys.Clear();
			lastKeys.Clear();
			touches.Clear();
			log.Clear();
			guiLabels.Clear();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Frame()
		{
			Time.Advance();
			mouseDown = mouseButton && !lastMouseButton;
			mouseUp = !mouseButton && lastMouseButton;
			keysDown = new HashSet<KeyCode>(keys);
			keysDown.ExceptWith(lastKeys);
			if (pendingLevel != null)
				Load();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started)
					Call(mb, "Update");
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine c in mb.coroutines.ToArray())
					Step(mb, c);
			StepPhysics();
			guiLabels.Clear();
			foreach (MonoBehaviour mb in Behaviours())
			{
				GUI.matrix = Matrix4x4.identity;
				Call(mb, "OnGUI");
			}
			FlushDestroys();
			lastMouseButton = mouseButton;
			lastKeys = new HashSet<KeyCode>(keys);
		}

		static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.dontDestroy)
					Kill(go);
			loading = true;
			loadedLevel = name;
			try
			{
				scenes[name]();
			}
			finally
			{
				loading = false;
			}
			foreach (MonoBehaviour mb in awakeQueue.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy)
					Awaken(mb);
			awakeQueue.Clear();
			FlushDestroys();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed)
							list.Add(mb);
			return list;
		}

		// Awake runs once, when the behaviour's object is first active in the scene; while a scene
		// is being built it waits for the end of the build.
		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken || mb.gameObject.isAsset)
				return;
			if (loading)
			{
				if (!awakeQueue.Contains(mb))
					awakeQueue.Add(mb);
				return;
			}
			if (!mb.gameObject.activeInHierarchy)
				return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void Step(MonoBehaviour mb, Coroutine c)
		{
			try
			{
				c.Step();
			}
			catch (Exception e)
			{
				LogException(e);
				mb.coroutines.Remove(c);
				return;
			}
			if (c.done)
				mb.coroutines.Remove(c);
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0)
				Invoke(mb, m, null);
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args) is System.Collections.IEnumerator routine)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
		}

		static void LogException(Exception e) { Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		// The most derived method of that name, of any visibility, that takes no parameter or one
		// that fits the value.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							list.Add(m);
				methods[(type, name)] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0 || (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
					return m;
			}
			return null;
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null) && !destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		static void FlushDestroys()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go)
				{
					go.transform.Attach(null);
					Kill(go);
				}
				else if (o is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
		}

		static void Kill(GameObject go)
		{
			foreach (Transform t in go.transform)
				Kill(t.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		// No physics engine: rigidbodies move by their velocity (and fall with useGravity); two
		// rigidbodies whose box colliders start to overlap each get OnCollisionEnter.
		static void StepPhysics()
		{
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body)
					bodies.Add(body);
			foreach (Rigidbody b in bodies)
			{
				if (b.useGravity)
					b.velocity += Physics.gravity * Time.deltaTime;
				b.transform.position += b.velocity * Time.deltaTime;
			}
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					BoxCollider a = bodies[i].GetComponent<BoxCollider>(), b = bodies[j].GetComponent<BoxCollider>();
					if (a == null || b == null || !a.Overlaps(b, out Vector3 point))
					{
						touching.Remove((bodies[i], bodies[j]));
						continue;
					}
					if (!touching.Add((bodies[i], bodies[j])))
						continue;
					a.SendMessage("OnCollisionEnter", new Collision(b.gameObject, point), SendMessageOptions.DontRequireReceiver);
					b.SendMessage("OnCollisionEnter", new Collision(a.gameObject, point), SendMessageOptions.DontRequireReceiver);
				}
		}
	}
}
