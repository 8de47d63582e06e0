using UnityEngine;

/// <summary>
/// Loops a UISprite through the atlas sprites spriteNamePrex + 0 .. frameCount - 1, such as
/// "Blue_0", "Blue_1"; HeroHeadSimple sets the prefix from the general's nation.
/// </summary>
public class SpriteAnimationNGUI : MonoBehaviour
{
	public string spriteNamePrex = "";
	public int frameCount = 8;
	public float framesPerSecond = 12f;
	public int index;

	private UISprite sprite;
	private float timer;

	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		timer += Time.deltaTime;
		while (timer >= 1f / framesPerSecond)
		{
			timer -= 1f / framesPerSecond;
			index = (index + 1) % frameCount;
		}
		if (sprite != null)
		{
			sprite.spriteName = spriteNamePrex + index;
		}
	}
}
