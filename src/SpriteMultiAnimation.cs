using UnityEngine;

/// <summary>
/// Several named frame sets on one SpriteRenderer, such as a boss's "idle" and "defendbreak";
/// ChangeAnim starts the named set from its first frame and loops it.
/// </summary>
public class SpriteMultiAnimation : SpriteAnimation
{
	[System.Serializable]
	public class NamedFrames
	{
		public string name;
		public Sprite[] frames = new Sprite[0];
	}

	public NamedFrames[] anims = new NamedFrames[0];
	public string currentAnim = "idle";

	void Start()
	{
		ChangeAnim(currentAnim);
	}

	public void ChangeAnim(string animName)
	{
		currentAnim = animName;
		frames = new Sprite[0];
		foreach (NamedFrames each in anims)
		{
			if (each.name == animName)
			{
				frames = each.frames;
			}
		}
		Restart(0);
	}
}
