using UnityEngine;

public class BulletRotation : MonoBehaviour
{
    public float speed;

    private Transform myTransform;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about z at speed degrees per second, independent of frame rate.
        myTransform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
