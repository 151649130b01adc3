// Stand-in for the Unity engine's player loop: what Unity does between the scripts (awakening
// objects, the frame's message order, Invoke, coroutines, Destroy at the frame's end, level loads).
// The host (example/) registers a builder per level, sets the input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 30f;
		public static TextWriter output = Console.Out;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static int building;
		internal static int frameCount;
		static string pendingLevel;
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<string> levelOrder = new List<string>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		public static void log(string message) { output.WriteLine(message); }

		public static void register(string level, Action builder)
		{
			levels[level] = builder;
			if (!levelOrder.Contains(level)) levelOrder.Add(level);
		}

		/// <summary>
		/// Destroys everything, forgets the levels and restarts the clock and the input.
		/// </summary>
		public static void reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) destroyNow(go);
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			routines.Clear();
			levels.Clear();
			levelOrder.Clear();
			pendingLevel = null;
			building = 0;
			frameCount = 0;
			quit = false;
			Time.reset();
			Input.reset();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}

		/// <summary>
		/// Runs a builder: what it creates wakes only once it has finished, the fields it sets
		/// being then in place, as a scene's are when Unity loads it.
		/// </summary>
		public static void build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null) awaken(go, true);
		}

		/// <summary>
		/// Takes an object out of the scene: it gets no messages and Find does not see it, until
		/// Instantiate clones it into the scene.
		/// </summary>
		public static GameObject prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Component c in go.components)
				if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			foreach (Transform child in go.transform.children) prefab(child.gameObject);
			return go;
		}

		public static void loadLevel(string level)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroy) destroyNow(go);
			Application.loadedLevelName = level;
			Application.loadedLevel = levelOrder.IndexOf(level);
			log("level " + level);
			Action builder;
			if (levels.TryGetValue(level, out builder)) build(builder);
			else Debug.LogError("Level '" + level + "' is not registered");
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
					send(b, "OnLevelWasLoaded", Application.loadedLevel, true);
		}

		internal static AsyncOperation queueLevel(string level)
		{
			pendingLevel = level;
			return new AsyncOperation();
		}

		static bool running(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		static void start(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			send(b, "Start", null, false);
		}

		/// <summary>
		/// One frame: Start for new behaviours, Update, Invoke, coroutines, physics, LateUpdate,
		/// then the frame's destroys and a level load that was asked for.
		/// </summary>
		public static void frame()
		{
			frameCount++;
			Time.step();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (running(b)) start(b);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (running(b))
				{
					start(b);
					send(b, "Update", null, false);
				}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) send(i.owner, i.method, null, false);
			}
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.frame < frameCount && c.resumeAt <= Time.time) step(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (running(b) && b.started) send(b, "LateUpdate", null, false);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				if (d.Key is GameObject) destroyNow((GameObject)d.Key);
				else if (d.Key is Component) destroyComponent((Component)d.Key);
				else d.Key.destroyed = true;
			}
			if (pendingLevel != null) loadLevel(pendingLevel);
			Input.endFrame();
		}

		internal static void step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				logException(e);
				c.done = true;
				return;
			}
			c.frame = frameCount;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next frame, including a nested
			// IEnumerator or an AsyncOperation; Unity instead waits for a yielded coroutine or
			// operation to finish.
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal static void awakenComponent(Component c, bool onlyNew)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) send(c, "Awake", null, false);
				if (c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) send(c, "OnEnable", null, false);
			}
			else if (!onlyNew && c is Behaviour && ((Behaviour)c).enabled) send(c, "OnEnable", null, false);
		}

		/// <summary>
		/// Awake, then OnEnable, for each component of an object that has become active, and so
		/// down its active children.
		/// </summary>
		internal static void awaken(GameObject go, bool onlyNew)
		{
			if (go.destroyed || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) awakenComponent(c, onlyNew);
			foreach (Transform child in go.transform.children.ToArray()) awaken(child.gameObject, onlyNew);
		}

		internal static void deactivate(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && c.awoken && ((Behaviour)c).enabled) send(c, "OnDisable", null, false);
			foreach (Coroutine r in routines)
				if (r.owner.gameObject == (object)go) r.done = true;
			foreach (Transform child in go.transform.children.ToArray()) deactivate(child.gameObject);
		}

		internal static void destroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy && go.inScene) deactivate(go);
			foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c.awoken && c is MonoBehaviour) send(c, "OnDestroy", null, false);
			go.transform.detach();
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			behaviours.RemoveAll(b => b.gameObject == (object)go);
		}

		static void destroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour && c.awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) send(c, "OnDisable", null, false);
			if (c.awoken) send(c, "OnDestroy", null, false);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
		}

		#region messages
		internal static MethodInfo method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				found = list.ToArray();
				methods[key] = found;
			}
			foreach (MethodInfo m in found)
				if (m.GetParameters().Length == parameters) return m;
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Calls a message by name, private or not, with or without its one argument. An exception
		/// is logged and the frame goes on, as in Unity.
		/// </summary>
		internal static bool send(Component target, string name, object arg, bool hasArg)
		{
			MethodInfo m = method(target.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { hasArg ? arg : null };
			if (ps.Length == 1 && args[0] == null && ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { logException(e.InnerException); }
			catch (ArgumentException e) { logException(e); }
			return true;
		}

		static void logException(Exception e)
		{
			// Only the first line of the stack trace is kept, while Unity's console shows the
			// whole trace.
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			log(e.GetType().Name + ": " + e.Message + " " + where);
		}
		#endregion

		#region instantiate
		/// <summary>
		/// Clones a whole hierarchy with its components and their fields; references that point
		/// inside the original point inside the clone.
		/// </summary>
		internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject clone;
			try
			{
				clone = cloneTree(source, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component) copyFields((Component)pair.Key, (Component)pair.Value, map);
				clone.name = source.name + "(Clone)";
				if (position.HasValue) clone.transform.localPosition = position.Value;
				if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
			}
			finally { building--; }
			if (building == 0) awaken(clone, true);
			return (Object)map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				((GameObject)cloneTree(child.gameObject, map)).transform.attach(go.transform);
			return go;
		}

		static bool isStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

		/// <summary>
		/// Game scripts keep their public and [SerializeField] fields, as Unity serializes them;
		/// the stand-in's own components keep all but their [NonSerialized] state.
		/// </summary>
		static void copyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!isStub(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
		}

		static object remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(remap(item, map));
				return list;
			}
			// Any other value, such as a dictionary or a class instance, is shared by reference
			// between the original and the clone; Unity instead gives the clone its own copy of a
			// serializable class and leaves an unserialized field to its initializer.
			return value;
		}
		#endregion
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;

		internal static void step()
		{
			// deltaTime is always frameTime times timeScale, so 1/30 of a second at a scale of 1,
			// whereas Unity measures each frame's real duration; timed code here advances by the
			// same step every frame.
			deltaTime = Engine.frameTime * timeScale;
			time += deltaTime;
		}

		internal static void reset()
		{
			time = deltaTime = 0;
			timeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.log("Warning: " + message); }
		public static void LogError(object message) { Engine.log("Error: " + message); }
	}
}
