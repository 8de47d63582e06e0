// Stand-in for Unity's engine and device components. Plain data holders: nothing renders, no
// physics runs, no sound plays (an AudioSource records what it is asked to play).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Engine and device components hold state for the host loop; a few members compute, such as
	/// orthographic screen and world mapping, BoxCollider closest points and GUITexture hit tests.
	/// </summary>
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float f) ? f : 0; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Returns the same Material as material, so a change through either shows in both; in
		/// Unity, material gives a per-renderer copy and sharedMaterial the shared asset.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { mat = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { return Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && Engine.IsLive(c)); }
		}

		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } set { } }

		float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

		/// <summary>
		/// Treats the camera as orthographic and unrotated whatever orthographic says; Unity also
		/// maps perspective and rotated cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			Rect p = pixelRect;
			return new Vector3(c.x + (position.x - p.x - p.width / 2) * UnitsPerPixel, c.y + (position.y - p.y - p.height / 2) * UnitsPerPixel, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			Rect p = pixelRect;
			return new Vector3(p.x + p.width / 2 + (position.x - c.x) / UnitsPerPixel, p.y + p.height / 2 + (position.y - c.y) / UnitsPerPixel, position.z - c.z);
		}
	}

	public class GUIElement : Behaviour
	{
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
		public override bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class GUIText : GUIElement
	{
		public Color color = Color.white;
		public string text = "";
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void StopPlayback() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip this source was asked to play, in order (nothing is heard).</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null) played.Add(clip);
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) played.Add(clip); }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// Ignores mass and never moves the body; in Unity the force is divided by mass and the
		/// physics step moves the body.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Vector3 ClosestPointOnBounds(Vector3 position) { return transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale));
			Vector3 min = b.min, max = b.max;
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}
	}
}
