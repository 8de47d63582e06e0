// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Plain objects in memory; the lifecycle messages are driven by Engine.Step (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y) { return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child's whole root tree is kept here, whereas Unity only warns when given an
			// object that is not a root and keeps nothing.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.AllComponents().OfType<T>().Where(c => !(c is Component k) || k.gameObject.activeInHierarchy).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool awoken;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.Register(this);
			awoken = true;
		}

		// used by Instantiate: no transform yet, no messages until the tree is built
		internal GameObject(string name, bool bare) { this.name = name; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (!t.gameObject.activeSelfValue) return false;
				}
				return !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			List<Behaviour> before = Engine.LiveBehaviours(this);
			activeSelfValue = value;
			Engine.ActivationChanged(this, before);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			// RequireComponent attributes are not read here, so no required component is added
			// first, unlike Unity, which adds them.
			Component c = (Component)Activator.CreateInstance(componentType);
			Engine.InitSerializedFields(c);
			c.go = this;
			components.Add(c);
			if (awoken) Engine.Added(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
			if (type == null) throw new UnityException("AddComponent: no script class named " + className);
			return AddComponent(type);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour) Engine.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				GameObject root = Engine.Objects().FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
				Transform t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
				return parts.Length == 1 ? root : t == null ? null : t.gameObject;
			}
			return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// Any tag string is accepted here, and an unknown one just finds nothing, unlike Unity,
		/// which throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Objects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		/// <summary>
		/// Any string is stored as the tag here, whereas Unity rejects a tag that is not defined.
		/// </summary>
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				bool wasLive = Engine.IsLive(this);
				enabledValue = value;
				Engine.EnabledChanged(this, wasLive);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine, null);
			coroutines.Add(c);
			// Nothing checks whether the GameObject is active, unlike Unity, which refuses to
			// start a coroutine on an inactive GameObject and logs an error.
			c.MoveNext();
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Find(GetType(), methodName, value == null ? 0 : 1);
			IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
			Coroutine c = StartCoroutine(routine);
			c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList()) c.Stop();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate)); }
	}
}
