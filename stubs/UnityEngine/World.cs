// Part of the engine stand-in (internal): the one global world of live objects, the frame loop,
// script messages by method name, coroutines, Invoke, Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> methodCache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();
		static List<GameObject> deferred;          // set while a scene builder runs
		static HashSet<GameObject> deferredSet;
		internal static string pendingLoad;
		internal static int frame;
		const double Eps = 1e-5;

		class InvokeEntry { internal MonoBehaviour owner; internal string method; internal double due; internal bool cancelled; }

		// ---- registry and activity ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			foreach (Component c in go.components) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
		}

		internal static void AddedComponent(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (deferred != null) Touch(c.gameObject, false); else Sync(c.gameObject);
		}

		// The activity of go's subtree may have changed (SetActive, SetParent, creation).
		internal static void Activated(GameObject go)
		{
			if (deferred != null) Touch(go, true); else SyncTree(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject == null || mb.destroyed) return;
			if (deferred != null) Touch(mb.gameObject, false); else Sync(mb.gameObject);
		}

		static void Touch(GameObject go, bool tree)
		{
			if (deferredSet.Add(go)) deferred.Add(go);
			if (tree) foreach (Transform t in go.transform.children) Touch(t.gameObject, true);
		}

		static void SyncTree(GameObject go)
		{
			Sync(go);
			foreach (Transform t in go.transform.children.ToArray()) SyncTree(t.gameObject);
		}

		// Brings go's behaviours in line with its activity: Awake once, OnEnable/OnDisable on changes.
		static void Sync(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || go.destroyed) continue;
				if (go.activeInHierarchy)
				{
					if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
					if (mb.destroyed || !go.activeInHierarchy) continue;
					if (mb.enabledSelf && !mb.enableSent) { mb.enableSent = true; Call(mb, "OnEnable", null, false); }
					else if (!mb.enabledSelf && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, false); }
				}
				else
				{
					StopCoroutines(mb, null, null);
					if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, false); }
				}
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.enableSent || mb.pendingDestroy) return false;
			for (Transform t = mb.transform; t != null; t = t.parent) if (t.gameObject.pendingDestroy) return false;
			return true;
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f) { destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeValue + t)); return; }
			if (obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			destroys.Add(new KeyValuePair<Object, double>(obj, -1));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Subtree(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, false); }
					}
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null, false);
					}
				if (go.destroyed) return;
				go.transform.AttachTo(null);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) Forget(c);
				}
				objects.RemoveAll(g => g.destroyed);
			}
			else if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, false); }
				if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null, false);
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
				Forget(comp);
			}
			else obj.destroyed = true;
		}

		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.transform.children) Subtree(t.gameObject, list);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null) return;
			behaviours.Remove(mb);
			StopCoroutines(mb, null, null);
			CancelInvokes(mb, null);
		}

		// ---- messages ----

		static List<MethodInfo> Methods(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, List<MethodInfo>>();
			List<MethodInfo> list;
			if (byName.TryGetValue(name, out list)) return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			byName[name] = list;
			return list;
		}

		// Calls mb's method of that name (zero or one parameter); exceptions are logged.
		// An IEnumerator result is started as a coroutine. Returns whether a method was found.
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo best = null;
			int bestScore = -1;
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				int score = ps.Length == 0 ? (hasArg ? 1 : 3)
					: (!hasArg ? 0 : (arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? 3 : 2));
				if (score > bestScore) { best = m; bestScore = score; }
			}
			if (best == null) return false;
			object[] args = null;
			if (best.GetParameters().Length == 1) args = new object[] { ConvertArg(arg, best.GetParameters()[0].ParameterType) };
			object result;
			try { result = best.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, mb, name); return true; }
			catch (Exception e) { LogException(e, mb, name); return true; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, name);
			return true;
		}

		static object ConvertArg(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			if (arg is IConvertible && (type.IsPrimitive || type == typeof(string)))
			{
				try { return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture); } catch (Exception) { }
			}
			return arg;
		}

		internal static void LogException(Exception e, MonoBehaviour mb, string where)
		{
			// Logs only the exception type and message with the behaviour and method, where Unity
			// logs the exception with its stack trace.
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + where + ")");
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options, bool broadcast)
		{
			List<GameObject> targets = new List<GameObject>();
			if (broadcast) Subtree(go, targets);
			else targets.Add(go);
			bool found = false;
			foreach (GameObject g in targets)
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && Call(mb, name, arg, hasArg)) found = true;
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines and invokes ----

		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object arg)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] ps = m.GetParameters();
				try { return (IEnumerator)m.Invoke(mb, ps.Length == 0 ? null : new object[] { ConvertArg(arg, ps[0].ParameterType) }); }
				catch (TargetInvocationException e) { LogException(e.InnerException ?? e, mb, name); return null; }
			}
			Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.routine = routine;
			c.owner = owner;
			c.methodName = name;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastStepFrame = frame;
			c.waitUntil = 0;
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e, c.owner, c.methodName ?? RoutineName(c.routine)); more = false; }
			if (c.done) return;
			if (!more) { Finish(c); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.waitUntil = Time.timeValue + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is IEnumerator) c.waitFor = StartCoroutine(c.owner, (IEnumerator)y, null);
		}

		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;   // compiler names iterators "<Method>d__N"
			int end = n.IndexOf('>');
			return n.StartsWith("<") && end > 1 ? n.Substring(1, end - 1) : n;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine w in coroutines.ToArray())
				if (w.waitFor == c && !w.done && w.lastStepFrame != frame) Step(w);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
		{
			for (int i = coroutines.Count - 1; i >= 0; i--)
			{
				Coroutine c = coroutines[i];
				if (ReferenceEquals(c.owner, owner) && (name == null || c.methodName == name) && (routine == null || ReferenceEquals(c.routine, routine)))
				{
					c.done = true;
					coroutines.RemoveAt(i);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			if (Methods(owner.GetType(), method).Count == 0)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.due = Time.timeValue + delay;
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- frame loop ----

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Live(mb)) Call(mb, name, null, false);
		}

		internal static void Frame(float dt)
		{
			frame++;
			DestroyDue(true);
			Input.NextFrame();
			Time.BeginFrame(dt);
			if (pendingLoad != null) { string scene = pendingLoad; pendingLoad = null; LoadNow(scene); }

			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null, false); }

			Time.fixedAccum += Time.deltaTime;
			// Runs as many fixed steps as the accumulated time allows, with no upper limit per
			// frame, unlike Unity, whose Time.maximumDeltaTime caps the time one frame may add.
			while (Time.fixedDeltaTime > 0f && Time.fixedAccum + Eps >= Time.fixedDeltaTime)
			{
				float step = Time.fixedDeltaTime;
				Time.fixedAccum -= step;
				Time.inFixed = true;
				CallAll("FixedUpdate");
				Physics.Simulate(step);
				Time.inFixed = false;
			}

			CallAll("Update");

			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.due > Time.timeValue + Eps) continue;
				e.cancelled = true;
				invokes.Remove(e);
				if (!e.owner.destroyed) Call(e.owner, e.method, null, false);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.lastStepFrame == frame) continue;
				if (c.waitFor != null ? !c.waitFor.done : c.waitUntil > Time.timeValue + Eps) continue;
				Step(c);
			}

			CallAll("LateUpdate");

			DestroyDue(false);
		}

		// Destroy runs at the end of the frame (one asked for between frames: at the start of the next).
		static void DestroyDue(bool immediateOnly)
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
			{
				if (immediateOnly ? d.Value >= 0 : d.Value > Time.timeValue + Eps) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		// ---- scene load ----

		static void LoadNow(string scene)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.levelName = scene;
			Application.level = EngineHost.SceneIndex(scene);
			deferred = new List<GameObject>();
			deferredSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
			try { EngineHost.SceneBuilder(scene)(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (scene " + scene + ")"); }
			List<GameObject> built = deferred;
			deferred = null;
			deferredSet = null;
			foreach (GameObject go in built) if (!go.destroyed) Sync(go);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Live(mb)) Call(mb, "OnLevelWasLoaded", Application.level, true);
		}

		internal static void Reset()
		{
			deferred = null;
			deferredSet = null;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			frame = 0;
		}
	}
}
