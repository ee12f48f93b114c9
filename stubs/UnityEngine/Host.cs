// Host side of the Unity engine stand-in (not Unity API; used by example/ and tests/ only). It does what the editor
// and the phone do: builds scenes and prefabs, runs frames, calls each MonoBehaviour's Awake, Start, Update and
// message methods, and gives pointer presses and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static string levelName = "";
		internal static string pendingLevel;
		static bool building;
		internal static int frameCount;
		internal static float deltaTime;
		static double time;

		internal static Vector3 pointer;
		internal static bool pointerHeld;
		internal static int pressFrame;
		internal static int releaseFrame;
		internal static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();

		/// <summary>Every Debug line, "log: ..." or "error: ...".</summary>
		public static readonly List<string> Logs = new List<string>();
		/// <summary>Debug.LogError lines and exceptions thrown by the scripts (logged, as the engine does).</summary>
		public static readonly List<string> Errors = new List<string>();

		static Host() { Screen.width = 800; Screen.height = 600; }

		/// <summary>Seconds of play so far.</summary>
		public static double Time { get { return time; } }

		/// <summary>Registers the code that builds the scene's objects when the scene loads; their Awake and OnEnable
		/// run once it has built them all.</summary>
		public static void Scene(string name, Action build)
		{
			builders[name] = build;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		/// <summary>Registers a built GameObject as the prefab at a Resources path; it leaves the scene and is kept
		/// active, and its scripts run only in its copies.</summary>
		public static void Prefab(string path, GameObject prefab)
		{
			prefab.prefabRoot = true;
			prefab.activeSelfFlag = true;
			prefabs[path] = prefab;
		}

		public static void Press(Vector2 screenPoint) { pointer = screenPoint; pointerHeld = true; pressFrame = frameCount + 1; }
		public static void Move(Vector2 screenPoint) { pointer = screenPoint; }
		public static void Release(Vector2 screenPoint) { pointer = screenPoint; pointerHeld = false; releaseFrame = frameCount + 1; }
		/// <summary>The key is down for the next frame.</summary>
		public static void Key(KeyCode key) { keyFrames[key] = frameCount + 1; }

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void Focus(bool focused) { Broadcast("OnApplicationFocus", focused); }
		public static void Quit() { Broadcast("OnApplicationQuit", null); }

		static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour mb in Running()) Call(mb, method, value);
		}

		public static void Run(float seconds) { for (double end = time + seconds - 1e-6; time < end; ) Frame(); }

		/// <summary>One frame: pending scene load; Start for new behaviours; Update; due invokes; coroutines;
		/// rigidbodies moved and animators advanced; LateUpdate; OnGUI; destroyed objects removed; messages from the
		/// Android side delivered.</summary>
		public static void Frame(float seconds = 0.02f)
		{
			frameCount++;
			deltaTime = seconds;
			time += seconds;
			if (pendingLevel != null) LoadPending();
			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			Each("Update");
			RunInvokes();
			RunCoroutines();
			foreach (GameObject go in Live())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body) go.transform.position += (Vector3)(body.velocity * seconds);
				foreach (Component c in go.components)
					if (c is Animator && ((Animator)c).enabled) ((Animator)c).normalizedTime += seconds;
			}
			Each("LateUpdate");
			Each("OnGUI");
			while (doomed.Count > 0)
			{
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) Remove(o, true);
			}
			DeliverAndroidMessages();
		}

		/// <summary>Clears everything but DontDestroyOnLoad objects and PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Remove(go, false);
			prefabs.Clear();
			builders.Clear();
			sceneNames.Clear();
			levelName = "";
			pendingLevel = null;
			doomed.Clear();
			invokes.RemoveAll(i => !Object.Alive(i.target));
			coroutines.RemoveAll(c => !Object.Alive(c.owner));
			pointerHeld = false;
			keyFrames.Clear();
			Logs.Clear();
			Errors.Clear();
			Screen.width = 800;
			Screen.height = 600;
			global::UICamera.hoveredObject = null;
			Physics2D.Clear();
			global::Umeng.Analytics.Calls.Clear();
			ResetAndroid();
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.inScene && !go.kept) Remove(go, true);
			doomed.RemoveAll(o => !Object.Alive(o));
			levelName = name;
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (MonoBehaviour mb in Running())
				if (!mb.awoken) Wake(mb);
		}

		internal static bool IsLive(GameObject go) { return Object.Alive(go) && go.inScene && go.activeInHierarchy; }

		/// <summary>The active objects of the scene, in the order they were made.</summary>
		internal static List<GameObject> Live() { return objects.FindAll(IsLive); }

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && Object.Alive(c) && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && Object.Alive(mb) && mb.enabled && IsLive(mb.gameObject)) Call(mb, method);
		}

		/// <summary>The live MonoBehaviours of the object and its children.</summary>
		internal static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			if (!IsLive(go)) return list;
			foreach (Component c in go.components)
				if (c is MonoBehaviour && Object.Alive(c)) list.Add((MonoBehaviour)c);
			foreach (Transform child in go.transform.children)
				list.AddRange(Behaviours(child.gameObject));
			return list;
		}

		internal static void Attach(GameObject go, Component c, bool wake)
		{
			c.owner = go;
			go.components.Add(c);
			FillStrings(c);
			if (wake && c is MonoBehaviour && IsLive(go)) Wake((MonoBehaviour)c);
		}

		/// <summary>Unity's serializer gives every public string field "".</summary>
		static void FillStrings(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(string) && !f.IsInitOnly && f.GetValue(c) == null) f.SetValue(c, "");
		}

		/// <summary>While a scene is built, Awake and OnEnable wait until every object of it is there.</summary>
		internal static void Wake(MonoBehaviour mb)
		{
			if (building) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && Object.Alive(mb) && IsLive(mb.gameObject)) Call(mb, "OnEnable");
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("No component type " + name);
		}

		/// <summary>Calls the named method (any access, 0 or 1 argument) if the object has it; false if not.
		/// What the method throws is logged, as the engine does.</summary>
		internal static bool Call(object target, string method, object value = null)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(target.GetType(), method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Write("error", e.InnerException);
			}
			return true;
		}

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			Logs.Add(line);
			if (kind != "error") return;
			Errors.Add(line);
			Console.Error.WriteLine(line);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			Invocation i = new Invocation();
			i.target = target;
			i.method = method;
			i.due = time + delay;
			i.repeat = repeat;
			invokes.Add(i);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(x => x.due <= time + 1e-6).OrderBy(x => x.due).ToList())
			{
				if (!Object.Alive(i.target)) continue;
				if (i.repeat > 0) i.due += i.repeat;
				else invokes.Remove(i);
				Call(i.target, i.method);
			}
			invokes.RemoveAll(i => !Object.Alive(i.target));
		}

		/// <summary>Runs to the first yield at once; any yielded value resumes next frame, a yielded WWW once it is
		/// done.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.frame = frameCount;
			if (Step(c)) coroutines.Add(c);
			return c;
		}

		static bool Step(Coroutine c)
		{
			try
			{
				return c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Write("error", e);
				return false;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!Object.Alive(c.owner)) { coroutines.Remove(c); continue; }
				WWW www = c.routine.Current as WWW;
				if (c.frame >= frameCount || !IsLive(c.owner.gameObject) || (www != null && !www.isDone)) continue;
				c.frame = frameCount;
				if (!Step(c)) coroutines.Remove(c);
			}
		}

		/// <summary>Acts at the end of the frame; Destroy(null) does nothing.</summary>
		internal static void Destroy(Object obj)
		{
			if (Object.Alive(obj) && !(obj is Transform) && !doomed.Contains(obj)) doomed.Add(obj);
		}

		static void Remove(Object o, bool notify)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (notify && c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject, notify);
			foreach (Component c in go.components.ToArray()) Remove(c, notify);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Copies the hierarchy with every component and its settings (public and [SerializeField] fields);
		/// references that point inside the copied hierarchy point at the copies.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (MonoBehaviour mb in Behaviours(copy)) Wake(mb);
			return map[original];
		}

		static GameObject Copy(GameObject source, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || !Object.Alive(c)) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, n, false);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go, map);
			return go;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object value = f.GetValue(source);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
					f.SetValue(copy, value);
				}
			FillStrings(copy);
		}
	}
}
