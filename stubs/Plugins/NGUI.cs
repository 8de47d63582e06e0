// Stand-in for NGUI 3.x (global namespace): widgets hold their values, UIEventListener keeps the
// click delegates (a click is a call of onClick), UIGrid lists its children, the tweens move their
// value over their duration each frame and then run onFinished. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Widgets, panels and sliders only hold values, and listeners, scroll views and the centring
/// component fire their delegates when called; tweens ease from their start value to the target in
/// Update and run onFinished when a Once tween ends.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public bool Execute()
	{
		if (callback == null) return false;
		callback();
		return true;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToList()) d.Execute();
	}
}

public static class RealTime
{
	/// <summary>
	/// Returns the scaled Time.deltaTime, so it stops when Time.timeScale is 0; NGUI's
	/// RealTime.deltaTime is unscaled.
	/// </summary>
	public static float deltaTime { get { return Time.deltaTime; } }
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None }
}

public class UIWidget : UIWidgetContainer
{
	public enum Pivot { Center }

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
}

public class UIPanel : MonoBehaviour
{
	public int depth;
	public float alpha = 1;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Rect rect;

	public void SetRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }

	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		if (clipping == UIDrawCall.Clipping.None) return Vector3.zero;
		float dx = min.x < rect.x ? rect.x - min.x : max.x > rect.x + rect.width ? rect.x + rect.width - max.x : 0;
		float dy = min.y < rect.y ? rect.y - min.y : max.y > rect.y + rect.height ? rect.y + rect.height - max.y : 0;
		return new Vector3(dx, dy, 0);
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200;
	public float cellHeight = 200;

	/// <summary>The children in hierarchy order, leaving out those that Destroy was called on.</summary>
	public List<Transform> GetChildList()
	{
		return transform.Cast<Transform>().Where(t => !Engine.IsPendingDestroy(t.gameObject)).ToList();
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public void Reposition()
	{
		List<Transform> list = GetChildList();
		// Lays every child in one row along x and ignores cellHeight; NGUI's UIGrid can also wrap
		// rows, sort children and animate the move.
		for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(i * cellWidth, 0, 0);
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public enum DragEffect { MomentumAndSpring }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool iOSDragEmulation = true;
	public Vector2 customMovement = new Vector2(1, 0);
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public bool pressed;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	public Bounds bounds
	{
		get
		{
			Bounds b = new Bounds(transform.position, Vector3.zero);
			foreach (Transform t in transform) b.SetMinMax(Min(b.min, t.position), Max(b.max, t.position));
			return b;
		}
	}

	static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
	static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }

	public void MoveAbsolute(Vector3 absolute)
	{
		transform.localPosition += transform.InverseTransformDirection(absolute);
		if (onMomentumMove != null) onMomentumMove();
	}

	public void Press(bool pressed)
	{
		this.pressed = pressed;
		OnDragNotification n = pressed ? onDragStarted : onDragFinished;
		if (n != null) n();
	}

	/// <summary>
	/// Never moves anything and always returns false; NGUI pulls the panel back inside its bounds
	/// and returns true when it had to.
	/// </summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical) { return false; }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }

	void Start() { Recenter(); }

	public void CenterOn(Transform target)
	{
		centeredObject = target == null ? null : target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}

	/// <summary>Centres the first active child (no positions are measured here).</summary>
	public void Recenter()
	{
		Transform first = transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf);
		// Keeps the current child while it is still a child, else takes the first active one, and
		// moves nothing; NGUI picks the child nearest the panel centre and springs the panel to
		// it.
		CenterOn(centeredObject != null && centeredObject.transform.parent == transform ? centeredObject.transform : first);
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;
	float current = 1;

	public float value
	{
		get { return current; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == current) return;
			current = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, CircEaseIn, CircEaseOut, CubicEaseIn, CubicEaseOut }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected float factor;
	int direction = 1;

	protected void Restart(float duration)
	{
		this.duration = duration;
		factor = 0;
		direction = 1;
		enabled = true;
		if (duration <= 0)
		{
			Sample(1);
			enabled = false;
		}
	}

	void Update()
	{
		// Uses the scaled Time.deltaTime and has no start delay; NGUI tweens have a delay and by
		// default ignore Time.timeScale.
		factor += direction * Time.deltaTime / duration;
		if (style == Style.Once && factor >= 1)
		{
			Sample(1);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		if (style == Style.PingPong && (factor > 1 || factor < 0))
		{
			factor = Mathf.Clamp01(factor);
			direction = -direction;
		}
		Sample(factor);
	}

	static float Ease(Method m, float t)
	{
		switch (m)
		{
			case Method.CircEaseIn: return 1 - Mathf.Sqrt(1 - t * t);
			case Method.CircEaseOut: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			case Method.CubicEaseIn: return t * t * t;
			case Method.CubicEaseOut: return (t - 1) * (t - 1) * (t - 1) + 1;
			default: return t;
		}
	}

	void Sample(float t) { OnUpdate(Ease(method, Mathf.Clamp01(t))); }

	protected virtual void OnUpdate(float eased) { }

	protected static T Prepare<T>(GameObject go) where T : UITweener
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Prepare<TweenPosition>(go);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.Restart(duration);
		return tw;
	}

	protected override void OnUpdate(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Prepare<TweenScale>(go);
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.Restart(duration);
		return tw;
	}

	protected override void OnUpdate(float t) { transform.localScale = from + (to - from) * t; }
}

public class TweenAlpha : UITweener
{
	public float from, to;

	float Alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); return w != null ? w.alpha : p != null ? p.alpha : to; }
		set { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); if (w != null) w.alpha = value; else if (p != null) p.alpha = value; }
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Prepare<TweenAlpha>(go);
		tw.from = tw.Alpha;
		tw.to = alpha;
		tw.Restart(duration);
		return tw;
	}

	protected override void OnUpdate(float t) { Alpha = from + (to - from) * t; }
}
