/*
 * Sends a background object across the screen again and again after random waits. reset picks a y
 * position and a wait in seconds from the two ranges and notes the start time. Update waits out
 * that delay, moves the object to startX, then slides it left until it reaches endX and calls
 * reset.
 */
using UnityEngine;

public class BgRandomMove : MonoBehaviour
{
    public float speed;
    public float startX;
    public float endX;
    public Vector2 randomY;
    public Vector2 visibleTime;

    private float posY;
    private float showTime;
    private float startTime;
    private Transform myTransform;
    private bool Showing;

    void Start()
    {
        myTransform = transform;

        // The transform is cached before reset, because Update uses it from the first frame.
        reset();
    }

    void reset()
    {
        posY = Random.Range(randomY.x, randomY.y);
        showTime = Random.Range(visibleTime.x, visibleTime.y);
        startTime = Time.time;
        Showing = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Showing)
        {
            myTransform.Translate(-speed * Time.deltaTime, 0, 0);

            if (myTransform.position.x <= endX)
            {
                reset();
            }
        }
        else
        {
            if (Time.time - startTime >= showTime)
            {
                // The object is placed only once the wait has passed, so it stays where it was
                // until then.
                myTransform.position = new Vector3(startX, posY, 0);

                Showing = true;
            }
        }
    }
}
