// The engine stand-in's own handle (Unity has no such class): the scene's objects, the frame loop that runs the
// lifecycle messages, coroutines, delayed calls and destruction, and level loading. Engine.Frame(seconds)
// advances one frame; the start and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Object> toDestroy = new List<Object>();
		static (int index, string name, AsyncOperation op)? pendingLevel;

		// The build's scene list: a level's index is its place here. The start sets it.
		public static List<string> Levels { get; } = new List<string>();

		// Raised after a level has loaded, with its index and name; scenes are not written, so the start
		// answers it with what the level's scene would hold.
		public static event Action<int, string> LevelLoaded;

		internal static IEnumerable<GameObject> AllObjects() { return objects.ToArray().Where(g => !g.destroyed); }

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			foreach (Transform child in go.transform.children) Register(child.gameObject);
		}

		// Advances one frame of the given length in seconds (scaled by Time.timeScale).
		public static void Frame(float seconds)
		{
			// Time.realtimeSinceStartup moves on by the seconds passed in, not by the wall clock
			// as in Unity, so a test's frames decide real time too.
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Time.frameCount++;
			foreach (Behaviour b in Running())
				if (!b.started && b.enabledNow) { b.started = true; Safe(() => Start(b)); }
			// FixedUpdate runs exactly once per Frame whatever its length, unlike Unity, which
			// runs it once per elapsed fixed timestep (none, one or several times in a frame).
			foreach (Behaviour b in Running()) Safe(() => Call(b, "FixedUpdate", null));
			foreach (Behaviour b in Running()) if (b.started) Safe(() => Call(b, "Update", null));
			foreach (var inv in invokes.ToArray())
			{
				if (inv.due > Time.time || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (inv.owner.destroyed) continue;
				Safe(() => Invoke(inv.owner, inv.method, null));
			}
			foreach (Coroutine c in coroutines.ToArray()) if (!(c.waitFor is WaitForEndOfFrame)) Safe(() => Resume(c), c);
			foreach (Behaviour b in Running()) if (b.started) Safe(() => Call(b, "LateUpdate", null));
			foreach (Coroutine c in coroutines.ToArray()) if (c.waitFor is WaitForEndOfFrame) Safe(() => Resume(c), c);
			foreach (Object d in toDestroy.ToArray()) { toDestroy.Remove(d); DestroyNow(d); }
			Input.EndFrame();
			if (pendingLevel.HasValue) LoadPendingLevel();
		}

		// As the engine does, an exception in a script's message is logged and the frame goes on; a coroutine
		// that throws ends.
		static void Safe(Action call, Coroutine routine = null)
		{
			try { call(); }
			catch (Exception e) { Debug.LogException(e); if (routine != null) Finish(routine); }
		}

		static List<Behaviour> Running()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour b && b.enabledNow && !b.destroyed) list.Add(b);
			return list;
		}

		static void Start(Behaviour b)
		{
			MethodInfo start = Find(b.GetType(), "Start", null);
			if (start != null && Run(b, start, null) is IEnumerator routine && b is MonoBehaviour m) StartCoroutine(m, routine);
		}

		// Clears the scene and the clocks, as a new run of the program has them.
		public static void Reset()
		{
			// As at the end of a run, an exception in a script's OnDestroy is logged and the rest still go.
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.destroyed)
					try { DestroyNow(go); } catch (Exception e) { Debug.LogException(e); }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
			pendingLevel = null;
			Time.time = Time.timeSinceLevelLoad = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = Levels.Count > 0 ? Levels[0] : "";
			Input.Reset();
			Resources.Clear();
			PlayerPrefs.Reload();
		}

		// --- messages found by name, private ones too ---

		static readonly Dictionary<(Type, string), MethodInfo[]> candidates = new Dictionary<(Type, string), MethodInfo[]>();

		// The method of that name nearest the class, taking the argument where one is given.
		static MethodInfo Find(Type type, string name, object arg)
		{
			if (!candidates.TryGetValue((type, name), out MethodInfo[] found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				candidates[(type, name)] = found;
			}
			return found.OrderBy(m => m.GetParameters().Length == 0 ? (arg == null ? 0 : 1) : (arg != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg) ? 0 : arg == null ? 1 : 2)).FirstOrDefault();
		}

		internal static bool Call(Component c, string name, object arg)
		{
			MethodInfo m = Find(c.GetType(), name, arg);
			if (m == null) return false;
			object result = Run(c, m, arg);
			if (result is IEnumerator routine && c is MonoBehaviour mb && name != "Start") StartCoroutine(mb, routine);
			return true;
		}

		internal static object Invoke(Component c, string name, object arg)
		{
			MethodInfo m = Find(c.GetType(), name, arg);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called."); return null; }
			return Run(c, m, arg);
		}

		static object Run(Component c, MethodInfo m, object arg)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		// --- coroutines and delayed calls ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
			switch (c.waitFor)
			{
				case WaitForSeconds _: if (Time.time < c.resumeAt) return; break;
				case Coroutine inner: if (!inner.done) return; break;
				case AsyncOperation op: if (!op.done) return; break;
				default: if (c.steppedFrame == Time.frameCount && !(c.waitFor is WaitForEndOfFrame)) return; break;
			}
			Step(c);
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			if (!c.routine.MoveNext()) { Finish(c); return; }
			object current = c.routine.Current;
			if (current is IEnumerator nested) current = StartCoroutine(c.owner, nested);
			c.waitFor = current;
			if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (c.owner == (object)owner) Finish(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == (object)owner && i.method == method); }

		// --- destruction ---

		internal static void QueueDestroy(Object obj) { toDestroy.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) go.Deactivated();
				DestroyTree(go);
				Transform parent = go.transform.parent;
				if (parent != null) parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently ignored here, whereas Unity logs an error
				// saying the Transform can't be destroyed and the game object should be destroyed
				// instead.
				if (c is Transform) return;
				if (c is Behaviour b) { b.Deactivate(); if (b.awoken) Call(b, "OnDestroy", null); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(c => c.owner.gameObject == (object)go);
			invokes.RemoveAll(i => i.owner.gameObject == (object)go);
		}

		// --- levels ---

		internal static AsyncOperation RequestLevel(int index, string name)
		{
			var op = new AsyncOperation();
			pendingLevel = (index, name, op);
			return op;
		}

		internal static int LevelIndex(string name)
		{
			// A name not yet in the list is appended and given the next index, so loading any name
			// succeeds; Unity instead logs an error and loads nothing for a level that is not in
			// the build settings.
			if (!Levels.Contains(name)) Levels.Add(name);
			return Levels.IndexOf(name);
		}

		internal static string LevelName(int index)
		{
			while (Levels.Count <= index) Levels.Add("Level" + Levels.Count);
			return Levels[index];
		}

		static void LoadPendingLevel()
		{
			var (index, name, op) = pendingLevel.Value;
			pendingLevel = null;
			foreach (GameObject go in AllObjects().ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			op.done = true;
			LevelLoaded?.Invoke(index, name);
			foreach (GameObject go in AllObjects().ToArray())
				if (go.keepOnLoad && go.activeInHierarchy) go.BroadcastMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}

		// --- serialized fields ---

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		// A component added by script has its serialized arrays, lists and strings empty, not null, as the
		// engine's loading leaves them.
		internal static void SetSerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}
	}
}
