using UnityEngine;

public class ShowSkill : MonoBehaviour {

	Vector3 vel;
	Transform myTransform;
	public SpriteAnimation anim;
	bool init;
	Vector3 start;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		start = myTransform.localPosition;
		vel = new Vector3(3, 0, 0);
		rigidbody.velocity = vel;
		init = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Returns the object to its start once each time the animation reaches frame 1, so it
		// loops along with the animation.
		if (anim.index == 1)
		{
			if (!init)
			{
				init = true;
				myTransform.localPosition = start;
			}
		}
		else
		{
			init = false;
		}
	}
}
