using UnityEngine;

/// <summary>
/// Several named frame sets on one SpriteRenderer, such as a boss's "idle" and "defendbreak";
/// ChangeAnim starts the named set from its first frame and loops it.
/// </summary>
public class SpriteMultiAnimation : MonoBehaviour
{
	[System.Serializable]
	public class NamedFrames
	{
		public string name;
		public Sprite[] frames = new Sprite[0];
	}

	public NamedFrames[] anims = new NamedFrames[0];
	public float framesPerSecond = 12f;
	public string currentAnim = "idle";
	public int index;

	private Sprite[] frames = new Sprite[0];
	private SpriteRenderer spriteRenderer;
	private float timer;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		ChangeAnim(currentAnim);
	}

	public void ChangeAnim(string animName)
	{
		currentAnim = animName;
		index = 0;
		timer = 0;
		frames = new Sprite[0];
		foreach (NamedFrames each in anims)
		{
			if (each.name == animName)
			{
				frames = each.frames;
			}
		}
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
