// Stand-in for iTween and its iTweenPath add-on: MoveTo, ScaleTo and ColorTo move their value over
// "time" seconds each frame, then send "oncomplete" to the target. iTweenPath keeps named node lists.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each MoveTo, ScaleTo or ColorTo adds a component that replaces any running one of the same kind
/// and removes itself when its time is up; only linear and easeInQuart easing exist, and delay is
/// not read.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuart }

	enum Kind { Move, Scale, Color }

	Kind kind;
	Hashtable args;
	float duration, elapsed;
	EaseType ease = EaseType.linear;
	Vector3[] points;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLower()] = args[i + 1];
		return h;
	}

	public static void Init(GameObject target) { }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind)) Destroy(old);
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
		if (args.ContainsKey("easetype")) tw.ease = (EaseType)args["easetype"];
		Transform t = target.transform;
		if (kind == Kind.Move)
		{
			Vector3 end = t.position;
			if (args.ContainsKey("x")) end.x = System.Convert.ToSingle(args["x"]);
			if (args.ContainsKey("y")) end.y = System.Convert.ToSingle(args["y"]);
			if (args.ContainsKey("position")) end = (Vector3)args["position"];
			tw.points = args.ContainsKey("path") ? new[] { t.position }.Concat((Vector3[])args["path"]).ToArray() : new[] { t.position, end };
		}
		else if (kind == Kind.Scale)
		{
			tw.points = new[] { t.localScale, (Vector3)args["scale"] };
		}
		else
		{
			tw.fromAlpha = Alphas(target).Select(c => c.a).DefaultIfEmpty(1).First();
			tw.toAlpha = args.ContainsKey("a") ? System.Convert.ToSingle(args["a"]) : tw.fromAlpha;
		}
	}

	static IEnumerable<Color> Alphas(GameObject go)
	{
		GUITexture g = go.GetComponent<GUITexture>();
		if (g != null) yield return g.color;
		GUIText text = go.GetComponent<GUIText>();
		if (text != null) yield return text.color;
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		if (s != null) yield return s.color;
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && s == null) yield return r.material.color;
	}

	static void SetAlpha(GameObject go, float a)
	{
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
		{
			GUITexture g = t.GetComponent<GUITexture>();
			if (g != null) g.color = new Color(g.color.r, g.color.g, g.color.b, a);
			GUIText text = t.GetComponent<GUIText>();
			if (text != null) text.color = new Color(text.color.r, text.color.g, text.color.b, a);
			SpriteRenderer s = t.GetComponent<SpriteRenderer>();
			if (s != null) s.color = new Color(s.color.r, s.color.g, s.color.b, a);
			Renderer r = t.GetComponent<Renderer>();
			if (r != null && s == null) { Color c = r.material.color; c.a = a; r.material.color = c; }
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = ease == EaseType.easeInQuart ? p * p * p * p : p;
		// Only alpha changes, on the object and all its children; iTween's ColorTo changes the
		// whole colour.
		if (kind == Kind.Color) SetAlpha(gameObject, fromAlpha + (toAlpha - fromAlpha) * e);
		else
		{
			// A path is split into equal-time straight segments: with three points at 75%, f is
			// 1.5, so the object sits halfway between the second and third point. iTween runs
			// paths along a curve instead.
			float f = e * (points.Length - 1);
			int i = Mathf.Min((int)f, points.Length - 2);
			Vector3 v = Vector3.LerpUnclamped(points[i], points[i + 1], f - i);
			if (kind == Kind.Move) transform.position = v; else transform.localScale = v;
		}
		if (p < 1) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() { paths[pathName.ToLower()] = this; }
	void OnDisable() { paths.Remove(pathName.ToLower()); }

	public static Vector3[] GetPath(string requestedName)
	{
		return paths.TryGetValue(requestedName.ToLower(), out iTweenPath p) ? p.nodes.ToArray() : null;
	}

	public static Vector3[] GetPathFromTo(string requestedName, int from, int to)
	{
		Vector3[] all = GetPath(requestedName);
		return all == null ? null : all.Skip(from).Take(to - from + 1).ToArray();
	}
}
