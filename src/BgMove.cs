/*
 * Scrolls one background layer left and, when circle is set, wraps it back once it passes xChange.
 */
using UnityEngine;

public class BgMove : MonoBehaviour
{
    public float speed;
    public float xChange;
    public float xMoveTo;
    public bool circle = true;

    private Transform myTransform;
    private Vector3 oldPosition;

    void Awake()
    {
        myTransform = transform;
        oldPosition = myTransform.position;
    }

    public void Do(float offsetSpeed)
    {
        // Movement is speed times frame time times the manager's multiplier.
        myTransform.Translate(-speed * Time.deltaTime * offsetSpeed, 0, 0);

        if (myTransform.position.x <= xChange)
        {
            if (circle)
            {
                // Overshoot is kept: with xChange -20, xMoveTo 20 and x -20.5, the new x is 19.5.
                // Y and z come from the Awake position.
                oldPosition.x = xMoveTo - xChange + myTransform.position.x;
                myTransform.position = oldPosition;
            }
            else
            {
                // A disabled layer is skipped by BgMoveManager and stays where it stopped.
                enabled = false;
            }
        }
    }
}
