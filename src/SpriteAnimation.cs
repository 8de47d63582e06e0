using UnityEngine;

/// <summary>
/// Plays the frames on this object's SpriteRenderer in a loop; index is the frame shown.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
	public Sprite[] frames = new Sprite[0];
	public float framesPerSecond = 12f;
	public int index;

	// The frame each enable starts from.
	protected int firstFrame;

	private SpriteRenderer spriteRenderer;
	private float timer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void OnEnable()
	{
		Restart(firstFrame);
	}

	protected void Restart(int frame)
	{
		index = frame;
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
