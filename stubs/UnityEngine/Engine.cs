// Stand-in for the Unity player loop. The host (examples/Launcher, the tests) calls Engine.Step to
// advance one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, then the Destroy
// and LoadLevel requests of that frame. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, their components and the destroy queue are static state that Reset clears. Scripts
	/// are called by reflection, by method name and parameter count, with lookups cached, and a
	/// message that returns an IEnumerator is started as a coroutine. Activation and enable changes
	/// compare live behaviours before and after to send Awake, OnEnable and OnDisable. Clone copies
	/// a hierarchy, remaps references to objects inside it, then sends Awake and OnEnable.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Messages that threw while the engine ran them; Unity logs these and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal sealed class Invocation
		{
			public readonly string method;
			public float time;
			public readonly float repeat;
			public Invocation(string method, float time, float repeat) { this.method = method; this.time = time; this.repeat = repeat; }
		}

		/// <summary>Advances one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Step(float dt = 1f / 30f)
		{
			Time.Advance(dt);
			List<MonoBehaviour> all = AllComponents().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in all)
			{
				if (IsLive(b) && !b.started)
				{
					b.started = true;
					Message(b, "Start");
				}
			}
			// FixedUpdate runs exactly once per Step whatever dt is; Unity runs it zero or more
			// times a frame, once for each Time.fixedDeltaTime that has passed.
			Run(all, b => Message(b, "FixedUpdate"));
			Run(all, b => Message(b, "Update"));
			foreach (MonoBehaviour b in all.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
			{
				foreach (Invocation i in b.invokes.ToList())
				{
					if (i.time > Time.time || !b.invokes.Contains(i)) continue;
					if (i.repeat < 0) b.invokes.Remove(i); else i.time += Math.Max(i.repeat, 0.0001f);
					Call(b, i.method, null);
				}
				foreach (Coroutine c in b.coroutines.ToList())
				{
					if (!c.done && c.Ready() && !b.destroyed && b.gameObject.activeInHierarchy) c.MoveNext();
				}
			}
			Run(all, b => Message(b, "LateUpdate"));
			EndOfFrame();
		}

		static void Run(List<MonoBehaviour> all, Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in all)
			{
				if (IsLive(b) && b.started) action(b);
			}
		}

		/// <summary>Removes every object and resets the clock, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			toDestroy.Clear();
			Errors.Clear();
			Time.Reset();
			Application.Reset();
			Resources.Reset();
			Input.Reset();
		}

		internal static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			string level = Application.pendingLevel;
			if (level != null)
			{
				Application.pendingLevel = null;
				foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
				Application.loadedLevelName = level;
			}
		}

		/// <summary>True from the Destroy call until the end of the frame, when the object goes.</summary>
		public static bool IsPendingDestroy(Object o) { return toDestroy.Contains(o) || (o is GameObject g && g.transform.SelfAndAncestors().Any(t => toDestroy.Contains(t.gameObject))); }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<Component> AllComponents() { return Objects().SelectMany(g => g.components.Where(c => !c.destroyed).ToList()); }

		internal static bool IsLive(Behaviour b) { return !b.destroyed && b.enabledValue && b.gameObject != null && b.gameObject.activeInHierarchy; }

		internal static List<Behaviour> LiveBehaviours(GameObject go)
		{
			return go.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<Behaviour>()).Where(IsLive).ToList();
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b && c.gameObject.activeInHierarchy)
			{
				Awake(b);
				if (IsLive(b)) Message(b, "OnEnable");
			}
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Message(b, "Awake");
		}

		internal static void ActivationChanged(GameObject go, List<Behaviour> before)
		{
			foreach (Transform t in go.transform.SelfAndDescendants().ToList())
			{
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.gameObject.activeInHierarchy && !b.destroyed) Awake(b);
				}
			}
			List<Behaviour> after = LiveBehaviours(go);
			foreach (Behaviour b in before.Where(b => !after.Contains(b)))
			{
				if (b is MonoBehaviour m)
				{
					m.StopAllCoroutines();
					Message(m, "OnDisable");
				}
			}
			foreach (Behaviour b in after.Where(b => !before.Contains(b)))
			{
				if (b is MonoBehaviour m) Message(m, "OnEnable");
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasLive)
		{
			if (!(b is MonoBehaviour m) || wasLive == IsLive(b)) return;
			if (wasLive)
			{
				Message(m, "OnDisable");
				return;
			}
			Awake(m);
			Message(m, "OnEnable");
		}

		internal static void QueueDestroy(Object o)
		{
			if (!ReferenceEquals(o, null) && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
					t.gameObject.destroyed = true;
				}
				go.transform.parent?.children.Remove(go.transform);
				objects.RemoveAll(g => g.destroyed);
			}
			else if (o is Transform tr)
			{
				DestroyNow(tr.gameObject);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (IsLive(b)) Message(b, "OnDisable");
				if (b.awoken) Message(b, "OnDestroy");
				b.coroutines.Clear();
				b.invokes.Clear();
			}
			c.destroyed = true;
		}

		internal static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			}
			methods[(type, name, args)] = m;
			return m;
		}

		/// <summary>Runs a message method of a script by name, as SendMessage does; a coroutine method is started.</summary>
		internal static void Call(Component c, string name, object value)
		{
			MethodInfo m = Find(c.GetType(), name, 1);
			object[] args = m == null ? null : new[] { value };
			if (m == null || value == null) m = Find(c.GetType(), name, 0) ?? m;
			if (m == null) return;
			if (m.GetParameters().Length == 0) args = null;
			else if (args == null) args = new object[] { null };
			Invoke(c, m, args);
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name, 0);
			if (m != null) Invoke(b, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator e && c is MonoBehaviour b) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Report(ex.InnerException);
			}
		}

		internal static void Report(Exception ex)
		{
			Errors.Add(ex);
			Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		internal static Object Clone(Object original)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType());
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			foreach (Transform t in source.transform.SelfAndDescendants())
			{
				GameObject s = t.gameObject;
				GameObject g = new GameObject(s.name + (s == source ? "(Clone)" : ""), true);
				g.tag = s.tag;
				g.activeSelfValue = s.activeSelfValue;
				map[s] = g;
				made.Add(g);
				foreach (Component c in s.components.Where(c => !c.destroyed))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType());
					n.go = g;
					if (c is Behaviour cb) ((Behaviour)n).enabledValue = cb.enabledValue;
					g.components.Add(n);
					map[c] = n;
				}
			}
			foreach (Transform t in source.transform.SelfAndDescendants())
			{
				Transform n = (Transform)map[t];
				n.localPosition = t.localPosition;
				n.localRotation = t.localRotation;
				n.localScale = t.localScale;
				if (t != source.transform)
				{
					n.parentT = (Transform)map[t.parent];
					n.parentT.children.Add(n);
				}
				foreach (Component c in t.gameObject.components.Where(c => !c.destroyed && !(c is Transform))) CopyFields(c, (Component)map[c], map);
			}
			if (source.transform.parent == null) ((Transform)map[source.transform]).SetWorld(source.transform.position, source.transform.rotation);
			foreach (GameObject g in made)
			{
				Register(g);
				g.awoken = true;
			}
			foreach (GameObject g in made)
			{
				foreach (Component c in g.components.ToList()) Added(c);
			}
			return (Object)map[original];
		}

		/// <summary>
		/// As Unity's serializer does for a new script: public (or [SerializeField]) arrays, lists,
		/// strings and [Serializable] classes start empty instead of null.
		/// </summary>
		internal static void InitSerializedFields(object o)
		{
			for (Type t = o.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(o, Activator.CreateInstance(ft));
				}
			}
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(GameObject), typeof(Transform) };

		/// <summary>
		/// Copies every writable field, private and unserialized ones too, and leaves plain class
		/// instances shared between original and copy; Unity's Instantiate copies only serialized
		/// fields and gives a [Serializable] class field its own copy. Readonly fields keep the
		/// values the constructor gave.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		float waitUntil = -1;
		int waitFrame = -1;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Ready()
		{
			if (waitFor != null) return waitFor.done;
			return Time.frameCount > waitFrame && Time.time >= waitUntil;
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal void MoveNext()
		{
			waitFor = null;
			waitUntil = -1;
			while (!done)
			{
				if (stack.Count == 0)
				{
					Stop();
					return;
				}
				bool more;
				try
				{
					more = stack.Peek().MoveNext();
				}
				catch (Exception ex)
				{
					Engine.Report(ex);
					Stop();
					return;
				}
				if (!more)
				{
					stack.Pop();
					continue;
				}
				object current = stack.Peek().Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitFrame = Time.frameCount;
				if (current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
				else if (current is Coroutine c) waitFor = c;
				return;
			}
		}
	}
}
