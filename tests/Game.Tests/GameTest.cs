using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: no objects, the clock at zero and an empty save folder of
/// its own; Start runs the game's start class as the first scene does.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveDir);
		UnityEngine.Debug.quiet = true;
		Engine.Reset();
		PlayerPrefs.Reload();
		DataManager.Is_Loaded = false;
		Globe.loadName = null;
		Globe.gamemode = GameModeEnum.Chapter;
		UserData.curGeneralsID = -1;
		UserData.CurViceGeneralID = 0;
		BillingService.SetPaysForTest(false);
	}

	/// <summary>Runs the start class for one frame: the data is loaded and "Menu" (or Globe.loadName) is loaded.</summary>
	protected static void StartGame()
	{
		new GameObject("Start").AddComponent<GameLoader>();
		Engine.Step();
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Advances the frames of the given number of seconds.</summary>
	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 30f) Engine.Step();
	}

	/// <summary>A GameObject with the component T, made while the object is inactive so that fields can be set before Awake.</summary>
	protected static T Make<T>(string name = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Builds a screen as its scene would hold it: the script T with every public object field that
	/// setup leaves empty wired to a new object with a collider (lists and arrays get four), down five levels; a
	/// field of a game script type already built points at that one. Then it is activated and run one frame.
	/// </summary>
	protected static T Screen<T>(Action<T> setup = null) where T : MonoBehaviour
	{
		GameObject holder = new GameObject(typeof(T).Name + "Scene");
		holder.SetActive(false);
		T root = Child<T>(holder.transform, typeof(T).Name);
		if (setup != null) setup(root);
		Wire(root, holder.transform, new Dictionary<Type, Component> { { typeof(T), root } }, 0);
		holder.SetActive(true);
		Engine.Step();
		return root;
	}

	/// <summary>Wires the empty object fields of c to new children of its own, as Screen does; fields of the types of known point at those.</summary>
	protected static T Wired<T>(T c, params Component[] known) where T : Component
	{
		Dictionary<Type, Component> built = new Dictionary<Type, Component> { { typeof(T), c } };
		foreach (Component k in known) built[k.GetType()] = k;
		Wire(c, c.transform, built, 0);
		return c;
	}

	static void Wire(Component c, Transform holder, Dictionary<Type, Component> built, int depth)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.IsNotSerialized) continue;
			object value = f.GetValue(c);
			Type t = f.FieldType;
			if (t.IsArray && IsObject(t.GetElementType()) && ((Array)value == null || ((Array)value).Length == 0))
			{
				Array a = Array.CreateInstance(t.GetElementType(), 4);
				for (int i = 0; i < 4; i++) a.SetValue(New(t.GetElementType(), f.Name + i, holder, built, depth, false), i);
				f.SetValue(c, a);
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsObject(t.GetGenericArguments()[0]) && (value == null || ((IList)value).Count == 0))
			{
				IList list = (IList)Activator.CreateInstance(t);
				for (int i = 0; i < 4; i++) list.Add(New(t.GetGenericArguments()[0], f.Name + i, holder, built, depth, false));
				f.SetValue(c, list);
			}
			else if (IsObject(t) && (UnityEngine.Object)value == null)
			{
				f.SetValue(c, New(t, f.Name, holder, built, depth, true));
			}
		}
	}

	static bool IsObject(Type t)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(UnityEngine.Object);
	}

	static object New(Type t, string name, Transform holder, Dictionary<Type, Component> built, int depth, bool reuse)
	{
		// A field typed with one of the game's own scripts points at the one already built, as a
		// scene holds one of each controller; widgets are made anew.
		reuse = reuse && t.Assembly == typeof(DataManager).Assembly;
		if (reuse && built.TryGetValue(t, out Component existing)) return existing;
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return Activator.CreateInstance(t);
		GameObject go = new GameObject(name);
		go.transform.parent = holder;
		// Objects a script holds are mostly NGUI buttons, which carry a collider.
		go.AddComponent<BoxCollider>();
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		Component c = go.AddComponent(t.IsAbstract ? typeof(UIWidget) : t);
		if (reuse && !built.ContainsKey(t)) built[t] = c;
		if (depth < 5) Wire(c, holder, built, depth + 1);
		return c;
	}

	/// <summary>A child object with the component T.</summary>
	protected static T Child<T>(Component parent, string name) where T : Component
	{
		return Child<T>(parent.transform, name);
	}

	protected static T Child<T>(Transform parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	/// <summary>
	/// A template object that is not in the scene, as a prefab is: it sits under an inactive holder,
	/// with its empty object fields wired to children of its own, as Screen does.
	/// </summary>
	protected static T Prefab<T>(string name) where T : Component
	{
		GameObject holder = new GameObject("prefabs");
		holder.SetActive(false);
		T prefab = Child<T>(holder.transform, name);
		if (prefab is Transform) return prefab;
		Wire(prefab, prefab.transform, new Dictionary<Type, Component> { { typeof(T), prefab } }, 0);
		return prefab;
	}

	/// <summary>Clicks a button: calls the onClick delegate that the screen set on it, unless its collider is off.</summary>
	protected static void Click(GameObject button)
	{
		Collider collider = button.GetComponent<Collider>();
		if (collider == null || collider.enabled) UIEventListener.Get(button).onClick(button);
	}

	public void Dispose()
	{
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
