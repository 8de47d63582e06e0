/*
 * Sets a constant spin around the Z axis at angularSpeed when started.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour {
    public float angularSpeed;

	// Use this for initialization
	void Start () {
        rigidbody.angularVelocity = new Vector3(0f, 0f, 1f) * angularSpeed;
	}
}
