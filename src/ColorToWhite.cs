using UnityEngine;

/// <summary>
/// While enabled, makes a bar's GUITexture glow: its colour swings from the colour given to
/// setColor towards white and back. Disabling puts the given colour back.
/// </summary>
public class ColorToWhite : MonoBehaviour
{
	public float period = 0.5f;

	private GUITexture texture;
	private Color baseColor = Color.green;

	void Awake()
	{
		texture = GetComponent<GUITexture>();
	}

	public void setColor(Color c)
	{
		baseColor = c;
		if (texture != null)
		{
			texture.color = c;
		}
	}

	void Update()
	{
		if (texture == null)
		{
			return;
		}
		float t = Time.time % (2 * period) / period;
		texture.color = Color.Lerp(baseColor, Color.white, t > 1 ? 2 - t : t);
	}

	void OnDisable()
	{
		if (texture != null)
		{
			texture.color = baseColor;
		}
	}
}
