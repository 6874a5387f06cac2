// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, calls the
// scripts' lifecycle methods by name through reflection as Unity does, runs Invoke and
// coroutines on game time, the fixed steps with physics, and end-of-frame destruction.
// Frames run on simulated time, 60 a second, so a run is repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		/// <summary>Raised at the start of every Update frame, after the frame's input is set.</summary>
		public static event Action frameStarted;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int loadingDepth;
		static float fixedAccumulator;

		class Invocation { public MonoBehaviour target; public string method; public float due; }

		/// <summary>A fresh engine: no objects, time at zero, input cleared, prefs read again.</summary>
		public static void Reset()
		{
			// The old engine's objects are gone, disabled first as when Unity quits (a script
			// unhooks its static event handlers in OnDisable); references kept in statics compare
			// equal to null.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) Sleep(b);
			// Unlike Unity at quit, no OnApplicationQuit or OnDestroy is called. Each object and
			// component is only marked destroyed.
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); invokes.Clear(); destroyQueue.Clear();
			loadingDepth = 0; fixedAccumulator = 0f;
			Time.Reset(); Coroutine.Clear(); Input.Clear(); Application.hasQuit = false; Physics.Reset(); SceneManager.Reset(); PlayerPrefs.Load();
			Social.Active = null;
		}

		// ----- registry -----
		internal static void Register(GameObject go) { objects.Add(go); }
		/// <summary>Every live object of the scene (and those kept across scenes), in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
		internal static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }
		internal static IEnumerable<Object> ActiveObjects(Type t)
		{
			if (t == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy).Cast<Object>();
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => t.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)).Cast<Object>();
		}
		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject g in Subtree(c.gameObject)) yield return g;
		}

		// ----- lifecycle -----
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			methods[key] = m;
			return m;
		}

		static object Call(MonoBehaviour b, string name, object[] args = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return null;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void CallLifecycle(MonoBehaviour b, string name)
		{
			object r = Call(b, name);
			if (r is IEnumerator && !b.destroyed) StartCoroutine(b, (IEnumerator)r);
		}

		internal static bool CallWithArg(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 1);
			object[] args = null;
			if (m != null) args = new[] { value };
			else m = FindMethod(b.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return true;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) Physics.Add((Collider)c);
			if (loadingDepth > 0) { pendingAwake.Add(c); return; }
			if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; CallLifecycle(b, "Awake"); }
			if (b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy && !b.destroyed) { b.enableCalled = true; CallLifecycle(b, "OnEnable"); }
		}

		static void Sleep(MonoBehaviour b)
		{
			if (b.enableCalled) { b.enableCalled = false; CallLifecycle(b, "OnDisable"); }
		}

		internal static void Activated(GameObject g)
		{
			if (loadingDepth > 0) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && g.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		internal static void Deactivated(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour) { var b = (MonoBehaviour)c; foreach (Coroutine co in b.coroutines.ToArray()) co.Stop(); Sleep(b); }
		}

		internal static void ParentChanged(GameObject g, bool wasActive)
		{
			if (wasActive == g.activeInHierarchy) return;
			foreach (GameObject s in Subtree(g).ToList())
				if (wasActive) Deactivated(s); else if (s.activeInHierarchy) Activated(s);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (loadingDepth > 0 || !b.awoken) return;
			if (b.enabled && b.gameObject.activeInHierarchy) Wake(b);
			else if (!b.enabled) Sleep(b);
		}

		/// <summary>Runs a scene builder: the objects get their fields set first, then Awake and OnEnable in creation order.</summary>
		public static void Load(Action build)
		{
			loadingDepth++;
			try { build(); }
			finally { loadingDepth--; }
			if (loadingDepth > 0) return;
			var pending = pendingAwake.ToList();
			pendingAwake.Clear();
			foreach (Component c in pending)
				if (c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					CallLifecycle(b, "Start");
				}
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, name);
		}

		internal static void SendToObject(GameObject g, string name, object arg)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, name, new[] { arg });
		}

		// ----- frames -----
		/// <summary>One Update frame of 1/60 s (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			Time.BeginFrame(FrameTime);
			frameStarted?.Invoke();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step();
				Time.inFixedStep = false;
			}
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			Coroutine.RunAll();
			Animator.Step();
			Broadcast("LateUpdate");
			RunDestroys();
			SceneManager.EndOfFrame();
			Input.EndFrame();
			// The prefs are written out every frame. Unity keeps them in memory until
			// PlayerPrefs.Save or quit.
			PlayerPrefs.Flush();
		}

		/// <summary>Runs frames for the given seconds of frame time (they run even while timeScale is 0).</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
			for (int i = 0; i < frames && !Application.hasQuit; i++) Frame();
		}

		// ----- invoke -----
		internal static void AddInvoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add(new Invocation { target = b, method = method, due = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.target == (object)b && i.method == method); }
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(x => x.due).ToArray())
			{
				if (!invokes.Contains(i) || i.due > Time.time + 1e-5f) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				invokes.Remove(i);
				if (FindMethod(i.target.GetType(), i.method, 0) == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
				else CallLifecycle(i.target, i.method);
			}
		}

		// ----- coroutines -----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(b, routine);
			b.coroutines.Add(c);
			c.Step();
			return c;
		}

		// ----- destroy -----
		internal static void ScheduleDestroy(Object obj, float t) { destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }
		static void RunDestroys()
		{
			foreach (var e in destroyQueue.ToArray())
				if (e.Key <= Time.time + 1e-5f) { destroyQueue.Remove(e); DestroyNow(e.Value); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject)
			{
				var go = (GameObject)obj;
				var all = Subtree(go).ToList();
				foreach (GameObject g in all) if (g.activeInHierarchy) Deactivated(g);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
					g.destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (obj is Component)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Sleep((MonoBehaviour)c);
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour)
			{
				var b = (MonoBehaviour)c;
				foreach (Coroutine co in b.coroutines.ToArray()) co.Stop();
				if (b.awoken) Call(b, "OnDestroy");
				invokes.RemoveAll(i => i.target == (object)b);
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		/// <summary>Destroys every object that is not kept by DontDestroyOnLoad.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject root in Roots().ToList()) if (!root.keepOnLoad) DestroyNow(root);
			destroyQueue.RemoveAll(e => e.Value.destroyed);
		}

		// ----- instantiate -----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.ShallowCopy();
			var map = new Dictionary<Object, Object>();
			loadingDepth++;
			GameObject copy;
			try { copy = CloneTree(src, map); }
			finally { loadingDepth--; }
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values) if (o is Component) Remap((Component)o, map);
			if (parent != null) copy.transform.SetParent(parent, worldStays);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (loadingDepth == 0)
			{
				var woken = map.Values.OfType<MonoBehaviour>().ToList();
				pendingAwake.RemoveAll(c => woken.Contains(c as MonoBehaviour));
				foreach (MonoBehaviour b in woken) if (b.gameObject.activeInHierarchy) Wake(b);
			}
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, src.transform);
			dst.tag = src.tag; dst.SetActiveRaw(src.activeSelf);
			map[src] = dst; map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// ShallowCopy copies every instance field. Unity's Instantiate copies only
				// serialized fields, so a private or non-serialized field keeps the original's
				// value here but starts from its initializer in Unity.
				var k = (Component)c.ShallowCopy();
				k.go = dst;
				if (k is MonoBehaviour)
				{
					var b = (MonoBehaviour)k;
					b.awoken = b.started = b.enableCalled = false;
					b.coroutines = new List<Coroutine>();
				}
				if (k is ICloneState) ((ICloneState)k).AfterClone();
				dst.components.Add(k);
				map[c] = k;
				ComponentAdded(k);
			}
			foreach (Transform ch in src.transform.children)
			{
				GameObject cc = CloneTree(ch.gameObject, map);
				cc.transform.SetParentRaw(dst.transform);
			}
			return dst;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					Object o = v as Object;
					Object mapped;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					else if (v is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							var e = a.GetValue(i) as Object;
							if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
						}
						f.SetValue(c, a);
					}
				}
		}
	}

	/// <summary>Components with engine state of their own reset it after Instantiate copies them.</summary>
	internal interface ICloneState { void AfterClone(); }
}
