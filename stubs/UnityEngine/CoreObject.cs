// Stand-in for UnityEngine: Object, GameObject, Component, Behaviour and MonoBehaviour over the stand-in engine loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed, dying;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull == bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals here is plain reference identity, unlike Unity, whose Equals treats a destroyed
		/// object as equal to null, as == does.
		/// </summary>
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, true, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, (position, rotation));

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// The stub marks the root of the target's hierarchy, so passing a child keeps its
			// whole tree alive; Unity accepts only root objects (or their components) and warns
			// for a child.
			if (go) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindLive(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.FindLive(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, dontDestroy, isPrefab, fromBuilder;
		internal Transform tf;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			objName = name;
			fromBuilder = Engine.building > 0;
			tf = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			tf.go = this;
			this.components.Add(tf);
			Engine.objects.Add(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform => tf;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => active;
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = tf; t != null; t = t.parentTf) if (!t.go.active) return false;
				return true;
			}
		}
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			active = value;
			Engine.Refresh(this);
		}

		// True when the object takes part in the running scene: alive, active up the chain, not a prefab asset.
		internal bool IsLive
		{
			get
			{
				for (Transform t = tf; t != null; t = t.parentTf)
				{
					GameObject g = t.go;
					if (!g.active || g.dying || g.destroyed) return false;
					if (t.parentTf == null && g.isPrefab) return false;
				}
				return true;
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (destroyed) return null;
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(tf is RectTransform)) ReplaceTransform(new RectTransform());
				return tf;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = CreateComponent(type);
			Engine.RefreshComponent(c);
			return c;
		}

		// Builds the component object and attaches it without running any message.
		internal Component CreateComponent(Type type)
		{
			GameObject saved = Engine.constructing;
			Engine.constructing = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Engine.constructing = saved; }
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) { mb.attached = true; Engine.behaviours.Add(mb); }
			return c;
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = tf;
			t.go = this;
			t.CopyPoseFrom(old);
			t.parentTf = old.parentTf;
			t.children.AddRange(old.children);
			foreach (Transform ch in t.children) ch.parentTf = t;
			if (old.parentTf != null) old.parentTf.children[old.parentTf.children.IndexOf(old)] = t;
			components[0] = t;
			tf = t;
			old.destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(tf, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			foreach (Component c in t.go.components) if (c is T x) list.Add(x);
			foreach (Transform ch in t.children)
				if (includeInactive || ch.go.active) Collect(ch, includeInactive, list);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.IsLive) continue;
				if (name.IndexOf('/') < 0) { if (g.name == name) return g; continue; }
				if (g.tf.parentTf != null) continue;
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				if (slash < 0) { if (g.name == path) return g; continue; }
				if (g.name != path.Substring(0, slash)) continue;
				Transform found = g.tf.Find(path.Substring(slash + 1));
				if (found != null && found.go.IsLive) return found.go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public Component() { go = Engine.constructing; }

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get { return go != null ? go.name : objName; } set { if (go != null) go.name = value; else objName = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) => go.tag == t;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; if (go != null) Engine.RefreshComponent(this); }
		}
		public bool isActiveAndEnabled => enabledFlag && go != null && go.IsLive;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool attached, awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
					int n = m.GetParameters().Length;
					if (n > 1 || (n == 0 && value != null)) continue;
					IEnumerator e = (IEnumerator)m.Invoke(this, n == 0 ? null : new[] { value });
					return Engine.StartRoutine(this, e, methodName);
				}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
			return null;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, c => c.methodName == methodName);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type form exists here; Unity's RequireComponent also has constructors for
		/// two or three required types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are discarded here, whereas Unity keeps them in the attribute's min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
