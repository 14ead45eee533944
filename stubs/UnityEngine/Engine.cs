// Stand-in for the Unity player loop: frames in virtual time, component messages, coroutines, destroys, Instantiate, scenes and assets.
// The public members of Engine are for the host and the tests only; the game code never calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<LogType, string> LogSink = DefaultSink;
		internal static event Action InputPhase;
		internal static event Action TweenPhase;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		// The texts drawn by GUI.Label in the last frame's OnGUI pass.
		public static readonly List<string> guiTexts = new List<string>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		static string sceneToLoad;
		internal static string currentScene;
		internal static GameObject constructing;
		internal static int building, hold;

		static void DefaultSink(LogType type, string message) => Console.Out.WriteLine("[" + type + "] " + message);

		// ---- host and test surface ----

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		// A GameObject registered here becomes a prefab: kept out of the scene, found by Resources.Load, copied by Instantiate.
		public static void RegisterAsset(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject g && g.tf.parentTf == null) { g.isPrefab = true; g.fromBuilder = false; Refresh(g); }
		}

		// A GameObject kept out of the scene like a prefab asset: it and what is parented under it get no messages and are not
		// found; Instantiate makes live copies. Made inside a scene builder, it goes away with that scene. Parent children
		// under it before adding their components.
		public static GameObject CreatePrefab(string name)
		{
			GameObject g = new GameObject(name);
			g.isPrefab = true;
			return g;
		}

		public static void LoadScene(string name) => DoLoadScene(name);

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / Time.Frame - 1e-3));

		public static void KeyDown(KeyCode key) => Input.Press(key);
		public static void KeyUp(KeyCode key) => Input.Release(key);
		// The host's finger on the screen (Input.touchCount) while a gesture lasts.
		public static void Touch(bool down) => Input.touches = down ? 1 : 0;
		// The device's frame rate: each frame is 1/fps s of game time (30 until set).
		public static void FrameRate(int fps) => Time.fixedDeltaTime = Time.Frame = 1f / fps;

		public static void Focus(bool focus) => Broadcast(m => m.Focus, focus);
		public static void Pause(bool paused) => Broadcast(m => m.Pause, paused);
		public static void Quit()
		{
			Broadcast(m => m.Quit);
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			sceneLoads.Clear();
			sceneToLoad = null;
			hold = building = 0;
			constructing = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tf.parentTf == null) DestroyNow(g);
			objects.Clear();
			guiTexts.Clear();
			behaviours.Clear();
			routines.Clear();
			destroyQueue.Clear();
			sceneLoads.Clear();
			scenes.Clear();
			sceneNames.Clear();
			assets.Clear();
			currentScene = null;
			Input.Reset();
			Time.now = Time.unscaledNow = 0;
			Time.frames = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = Time.Frame = 1f / 30f;
			Application.targetFrameRate = 30;
			Application.backgroundLoadingPriority = ThreadPriority.Normal;
			Application.openedUrls.Clear();
			PlayerPrefs.Reload();
		}

		// ---- frame loop ----

		static void Frame()
		{
			Time.frames++;
			Time.now += Time.deltaTime;
			Time.unscaledNow += Time.Frame;
			Raise(InputPhase);
			RunStarts();
			// FixedUpdate runs exactly once per frame here, and Reset and FrameRate keep
			// fixedDeltaTime equal to the frame length; Unity instead runs it zero or more times
			// per frame, as steps of fixed time come due.
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb)) Call(mb, For(mb).FixedUpdate);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb)) Call(mb, For(mb).Update);
			RunRoutines(false);
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb)) Call(mb, For(mb).LateUpdate);
			guiTexts.Clear();
			// OnGUI is called once per frame here; Unity can call it several times in one frame,
			// once for each GUI event such as layout, repaint and input.
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Running(mb)) Call(mb, For(mb).OnGUI);
			Raise(TweenPhase);
			RunRoutines(true);
			RunDestroys();
			RunSceneLoads();
			routines.RemoveAll(c => c.done);
			Input.EndFrame();
		}

		static bool Running(MonoBehaviour mb) => mb.enableSent && mb.started && !mb.destroyed;

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.enableSent || mb.started || mb.destroyed) continue;
					any = true;
					mb.started = true;
					Call(mb, For(mb).Start);
				}
				if (!any) break;
			}
		}

		static void Raise(Action phase)
		{
			if (phase == null) return;
			foreach (Action a in phase.GetInvocationList())
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void Broadcast(Func<Messages, MethodInfo> pick, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && !mb.destroyed && mb.go.IsLive) Call(mb, pick(For(mb)), args);
		}

		// ---- messages and activation ----

		sealed class Messages
		{
			public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, Focus, Pause, Quit, OnGUI;
		}
		static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();

		static Messages For(MonoBehaviour mb)
		{
			Type type = mb.GetType();
			if (messageCache.TryGetValue(type, out Messages m)) return m;
			Type[] none = Type.EmptyTypes, flag = { typeof(bool) };
			m = new Messages
			{
				Awake = Find(type, "Awake", none), Start = Find(type, "Start", none), Update = Find(type, "Update", none),
				LateUpdate = Find(type, "LateUpdate", none), FixedUpdate = Find(type, "FixedUpdate", none),
				OnEnable = Find(type, "OnEnable", none), OnDisable = Find(type, "OnDisable", none), OnDestroy = Find(type, "OnDestroy", none),
				Focus = Find(type, "OnApplicationFocus", flag), Pause = Find(type, "OnApplicationPause", flag), Quit = Find(type, "OnApplicationQuit", none),
				OnGUI = Find(type, "OnGUI", none),
			};
			messageCache[type] = m;
			return m;
		}

		static MethodInfo Find(Type type, string name, Type[] args)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, all, null, args, null);
				if (m != null) return m;
			}
			return null;
		}

		static void Call(MonoBehaviour mb, MethodInfo m, params object[] args)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
				// Any message method that returns an IEnumerator is started as a coroutine here,
				// while Unity does this only for messages allowed to be coroutines, such as Start,
				// and reports an error for Update or Awake written as one.
				if (r is IEnumerator e && mb.go.IsLive) mb.StartCoroutine(e);
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		// Brings a component's messages in line with its state: Awake once its object is live, then OnEnable/OnDisable.
		internal static void RefreshComponent(Component c)
		{
			if (hold > 0 || !(c is MonoBehaviour mb) || !mb.attached || mb.destroyed) return;
			bool live = mb.go.IsLive && !mb.dying;
			if (live && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, For(mb).Awake);
				live = mb.go.IsLive && !mb.dying && !mb.destroyed;
			}
			bool want = live && mb.enabledFlag;
			if (want && !mb.enableSent) { mb.enableSent = true; Call(mb, For(mb).OnEnable); }
			else if (!want && mb.enableSent) { mb.enableSent = false; Call(mb, For(mb).OnDisable); }
			if (!mb.go.IsLive) StopRoutines(mb, r => true);
		}

		internal static void Refresh(GameObject g)
		{
			if (hold > 0 || g is null || g.destroyed) return;
			foreach (Component c in g.components.ToArray()) RefreshComponent(c);
			foreach (Transform ch in g.tf.children.ToArray()) Refresh(ch.go);
		}

		static void RefreshAll()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tf.parentTf == null) Refresh(g);
		}

		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.IsLive) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				else foreach (Component c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, delay)));

		static void RunDestroys()
		{
			for (int pass = 0; pass < 4; pass++)
			{
				List<Object> due = new List<Object>();
				destroyQueue.RemoveAll(d => { bool isDue = d.Value <= Time.now + 1e-6; if (isDue) due.Add(d.Key); return isDue; });
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g) DestroyTree(g);
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Gather(root, all);
			foreach (GameObject g in all) g.dying = true;
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.enableSent) { mb.enableSent = false; Call(mb, For(mb).OnDisable); }
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, For(mb).OnDestroy);
			if (root.tf.parentTf != null) root.tf.parentTf.children.Remove(root.tf);
			root.tf.parentTf = null;
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb) StopRoutines(mb, r => true);
				}
			}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void Gather(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform ch in g.tf.children.ToArray()) Gather(ch.go, list);
		}

		static void DestroyComponent(Component c)
		{
			c.dying = true;
			if (c is MonoBehaviour mb)
			{
				if (mb.enableSent) { mb.enableSent = false; Call(mb, For(mb).OnDisable); }
				if (mb.awoken) Call(mb, For(mb).OnDestroy);
				StopRoutines(mb, r => true);
				behaviours.Remove(mb);
			}
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.attached)   // Unity refuses a coroutine started from a component's constructor
			{
				Debug.LogError("Coroutine couldn't be started from the constructor of " + mb.GetType().Name + "; start it in Awake or Start");
				return null;
			}
			if (mb.destroyed || !mb.go.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine, methodName);
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in routines.ToArray())
				if (ReferenceEquals(c.owner, mb) && !c.done && match(c)) c.Stop();
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && IsDue(c, endOfFrame)) Advance(c);
		}

		static bool IsDue(Coroutine c, bool endOfFrame)
		{
			if (c.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.stepFrame == Time.frames) return false;
			if (c.wait is WaitForSeconds) return Time.now >= c.resumeAt - 1e-6;
			if (c.wait is Coroutine other) return other.done;
			if (c.wait is AsyncOperation op) return op.isDone;
			if (c.wait is WWW www) return www.isDone;
			return true;
		}

		// Runs the coroutine until its next yield; a yielded IEnumerator runs nested, its first step at once.
		internal static void Advance(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.go.IsLive) { c.Stop(); return; }
			c.stepFrame = Time.frames;
			c.wait = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (y is Coroutine other)
				{
					if (other.done) continue;
					(other.waiters ?? (other.waiters = new List<Coroutine>())).Add(c);
				}
				if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
				c.wait = y;
				return;
			}
		}

		// ---- scenes ----

		internal static string SceneName(int index) => index >= 0 && index < sceneNames.Count ? sceneNames[index] : "#" + index;

		internal static AsyncOperation QueueSceneLoad(string name, bool atEndOfFrame)
		{
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return null;
			}
			if (atEndOfFrame) { sceneToLoad = name; return null; }
			AsyncOperation op = new AsyncOperation { sceneName = name };
			sceneLoads.Add(op);
			return op;
		}

		// A direct load happens now; an asynchronous one reaches 0.9 over two frames and then waits for allowSceneActivation.
		static void RunSceneLoads()
		{
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				DoLoadScene(name);
				return;
			}
			if (sceneLoads.Count == 0) return;
			AsyncOperation op = sceneLoads[0];
			if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.45f); return; }
			if (!op.allowSceneActivation) return;
			sceneLoads.RemoveAt(0);
			DoLoadScene(op.sceneName);
			op.progress = 1f;
			op.isDone = true;
		}

		// Destroys the previous scene's objects (not DontDestroyOnLoad ones, not registered prefabs), then runs the builder with
		// messages held back, so every Awake/OnEnable of the new scene runs after all its objects and fields are set up.
		static void DoLoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tf.parentTf == null && !g.dontDestroy && (!g.isPrefab || g.fromBuilder)) DestroyNow(g);
			currentScene = name;
			building++;
			hold++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building--; hold--; }
			RefreshAll();
		}

		// ---- Instantiate ----

		static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 position, Quaternion rotation)? pose)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.objName = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			hold++;
			try
			{
				root = CopyTree(src, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
				root.objName = src.objName + "(Clone)";
				if (worldPositionStays && src.tf.parentTf != null)
				{
					root.tf.position = src.tf.position;
					root.tf.rotation = src.tf.rotation;
					root.tf.localScale = src.tf.lossyScale;
				}
				if (pose != null)
				{
					if (parent) root.tf.SetParent(parent, false);
					root.tf.position = pose.Value.position;
					root.tf.rotation = pose.Value.rotation;
				}
				else if (parent) root.tf.SetParent(parent, worldPositionStays);
			}
			finally { hold--; }
			Refresh(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.objName, src.tf is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			g.tf.CopyPoseFrom(src.tf);
			g.tag = src.tag;
			g.layer = src.layer;
			g.active = src.active;
			map[src] = g;
			map[src.tf] = g.tf;
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform) continue;
				Component d = g.CreateComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)d).enabledFlag = b.enabledFlag;
				map[c] = d;
			}
			foreach (Transform ch in src.tf.children)
			{
				GameObject cg = CopyTree(ch.go, map);
				cg.tf.parentTf = g.tf;
				g.tf.children.Add(cg.tf);
			}
			return g;
		}

		// Copies every instance field declared below the engine's own base types.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// Every instance field is copied here, private ones and delegates included; Unity's
			// Instantiate copies only serialized fields (public or marked [SerializeField], and
			// not [NonSerialized]), so in Unity the others keep the values the new component's
			// field initializers and constructor gave it.
			for (Type t = src.GetType(); t != null && !engineTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(all))
					f.SetValue(dst, CopyValue(f.GetValue(src), f.GetValue(dst), map));
		}

		// References into the copied tree are remapped; arrays, lists and [Serializable] classes are copied; other objects keep
		// the copy's own constructed value when it has one (like Unity, which does not serialize them), else are shared.
		static object CopyValue(object v, object fresh, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Delegate d) return Rebind(d, map);
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				map[v] = na;
				Type et = t.GetElementType();
				if (a.Rank == 1 && !et.IsValueType && et != typeof(string))
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), null, map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v) nl.Add(CopyValue(e, null, map));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
			{
				object c = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = c;
				CopyFields(v, c, map);
				return c;
			}
			return fresh ?? v;
		}

		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Delegate p = part;
				if (part.Target is Object o && map.TryGetValue(o, out object m))
				{
					try { p = Delegate.CreateDelegate(part.GetType(), m, part.Method); }
					catch (ArgumentException) { }
				}
				result = Delegate.Combine(result, p);
			}
			return result;
		}
	}
}
