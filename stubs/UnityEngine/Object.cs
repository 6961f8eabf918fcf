// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour with
// Unity's lifecycle (Awake, OnEnable, Start, Update..., OnDisable, OnDestroy), Invoke, coroutines,
// Instantiate and Destroy. Nothing is drawn; EngineLoop runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static int nextId = 1;
		readonly int instanceId = nextId++;

		public string name { get; set; } = "";
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays, null, null); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	[Flags]
	public enum HideFlags { HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		bool activeFlag = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			// Every GameObject gets a RectTransform here, unlike Unity, where a new GameObject has
			// a plain Transform.
			trans = new RectTransform();
			trans.gameObject = this;
			components.Add(trans);
			EngineLoop.Register(this);
		}

		public Transform transform { get { return trans; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy { get { return activeFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value || destroyed) return;
			activeFlag = value;
			EngineLoop.RefreshActive(this);
		}

		internal void SetActiveSilently(bool value) { activeFlag = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return trans;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// Null serialized references of engine types get blank objects here, unlike Unity,
			// where an unassigned reference stays unassigned after AddComponent.
			SceneFields.Fill(c);
			EngineLoop.RefreshActive(this);
			return c;
		}

		internal void AttachWithoutWaking(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (var c in go.components)
				if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			foreach (var child in go.trans.children.ToArray()) Collect(child.gameObject, type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) received |= Messages.Send(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split('/');
			foreach (var go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				var t = go.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == path[i];
				}
				if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }

		public Transform transform { get { return owner.transform; } }

		public new string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken, onEnableCalled, started;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (gameObject != null) EngineLoop.RefreshActive(gameObject);
			}
		}

		public bool isActiveAndEnabled { get { return enabledFlag && !destroyed && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			var co = new Coroutine(this, routine, null);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	/// <summary>Finds and calls the messages (Awake, Update, Invoke targets...) that Unity calls by name, private ones included.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (cache.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethodDefinition);
			cache[key] = m;
			return m;
		}

		/// <summary>Calls a message with no arguments; an exception is logged as Unity logs it and the caller goes on.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			var m = Find(mb.GetType(), name, 0);
			if (m == null) return;
			try
			{
				var result = m.Invoke(m.IsStatic ? null : mb, null);
				// Any message that returns an IEnumerator is run as a coroutine here, unlike
				// Unity, which allows that for Start and some event messages but not for Awake or
				// Update.
				if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, name); }
		}

		static readonly HashSet<string> reported = new HashSet<string>();

		/// <summary>
		/// Logs an exception that a message threw, as Unity does. The same behaviour failing the same way again (e.g. every frame)
		/// is logged once.
		/// A null reference names the behaviour's scene references to the game's own objects that no scene wired here.
		/// </summary>
		static void Report(Exception e, MonoBehaviour mb, string message)
		{
			// Unity itself logs every throw, so a failure that repeats each frame shows here as
			// one entry where Unity would show many.
			if (!reported.Add(System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(mb) + mb.GetType().Name + message + e.GetType().Name + e.StackTrace)) return;
			var unwired = e is NullReferenceException ? string.Join(", ", SceneFields.Unwired(mb)) : "";
			Debug.LogException(e, mb);
			if (unwired.Length > 0) Debug.LogWarning(mb.GetType().Name + "." + message + ": scene references not wired here: " + unwired);
		}

		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			var m = Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, name); }
			return true;
		}
	}

	/// <summary>
	/// Scenes are not shipped: a component's serialized fields (public or [SerializeField]) of an engine type that are still null
	/// get a blank object of that type, as a scene whose references point at empty objects would.
	/// </summary>
	static class SceneFields
	{
		internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;

		internal static IEnumerable<FieldInfo> Serialized(Type type)
		{
			for (var t = type; t != null && t.Assembly != EngineAssembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
						yield return f;
		}

		internal static void Fill(Component c)
		{
			foreach (var f in Serialized(c.GetType()))
			{
				var type = f.FieldType;
				if (f.GetValue(c) != null) continue;
				// Unity's serializer never leaves a serialized array or list null: unwired, it is empty.
				if (type.IsArray && type.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(type));
				else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == EngineAssembly) f.SetValue(c, Blank(type, f.Name, c.transform));
			}
		}

		/// <summary>The serialized references to the game's own behaviours that no scene has wired (still null).</summary>
		internal static IEnumerable<string> Unwired(Component c)
		{
			foreach (var f in Serialized(c.GetType()))
				if (typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != EngineAssembly && f.GetValue(c) == null)
					yield return f.Name;
		}

		internal static Object Blank(Type type, string name, Transform parent)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name);
				go.transform.SetParent(parent, false);
				if (type == typeof(GameObject)) return go;
				return go.AddComponent(type);
			}
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}
	}

	/// <summary>Instantiate: copies a GameObject with its children and components; references inside the copy point at the copy.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				// Every field except readonly ones is copied, serialized or not, unlike Unity,
				// whose Instantiate copies only serialized state and leaves other fields as a
				// fresh instance has them.
				CopyFields(original, copy, original.GetType(), null, true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			var root = CopyTree(source, map, made);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Object)pair.Value, from.GetType(), map, false);
			if (parent != null) root.transform.SetParent(parent, worldPositionStays);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			EngineLoop.RefreshActive(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var to = new GameObject(from.name, true);
			to.SetActiveSilently(from.activeSelf);
			to.tag = from.tag;
			to.layer = from.layer;
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.CopyLocal(from.transform);
			made.Add(to);
			foreach (var c in from.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				to.AttachWithoutWaking(copy);
				map[c] = copy;
			}
			foreach (var child in from.transform.children.ToArray())
			{
				var childCopy = CopyTree(child.gameObject, map, made);
				childCopy.transform.SetParentRaw(to.transform);
			}
			return to;
		}

		static void CopyFields(Object from, Object to, Type type, Dictionary<Object, Object> map, bool all)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == SceneFields.EngineAssembly;
				if (engine && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))) continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !engine) continue;
					if (!engine && !all && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map != null && map.TryGetValue(o, out var copy) ? copy : o;
			if (value is Array a && !a.GetType().GetElementType().IsValueType)
			{
				var arr = (Array)a.Clone();
				for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
				return arr;
			}
			if (value is Array va) return va.Clone();
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Other values, such as instances of plain serializable classes, are shared between
			// original and copy here, unlike Unity, whose serialization gives the copy its own
			// instances.
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// <summary>
	/// The type is ignored, so AddComponent adds no required component, unlike Unity, which adds it
	/// first.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
