/*
 * Adds a sprite animation to aniObject at start and plays it at ten frames per second.
 */
using UnityEngine;

public class LightAnimation : MonoBehaviour {
	public GameObject aniObject;
	// Use this for initialization
	void Start () {
		aniObject.AddComponent("UISpriteAnimation");
		UISpriteAnimation sprAnimation = aniObject.GetComponent<UISpriteAnimation>();
		sprAnimation.framesPerSecond = 10;
	}
}
