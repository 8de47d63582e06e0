using UnityEngine;

/// <summary>
/// Loops the frames of a wingman's laser on its SpriteRenderer. init starts each wingman at a
/// different frame, so two lasers side by side do not flicker in step.
/// </summary>
public class FrameAnimation2 : MonoBehaviour
{
	public Sprite[] frames = new Sprite[0];
	public float framesPerSecond = 20f;
	public int index;

	private SpriteRenderer spriteRenderer;
	private float timer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void init(int wingmanIndex)
	{
		index = frames.Length == 0 ? 0 : wingmanIndex % frames.Length;
		timer = 0;
		ShowFrame();
	}

	void Update()
	{
		if (frames.Length == 0)
		{
			return;
		}
		timer += Time.deltaTime;
		while (timer >= 1f / framesPerSecond)
		{
			timer -= 1f / framesPerSecond;
			index = (index + 1) % frames.Length;
			ShowFrame();
		}
	}

	void ShowFrame()
	{
		if (spriteRenderer != null && index < frames.Length)
		{
			spriteRenderer.sprite = frames[index];
		}
	}
}
