/*
 * Every 0.1 seconds turns the object toward the player found at start, then mirrors it with the
 * sign of its X scale and a quarter turn so it faces left or right.
 */
using UnityEngine;

public class EnemyLookAt : MonoBehaviour 
{
    private Transform playerTransform;
    private float lookTime;

    private Transform myTransform;

    private void Start()
    {
        // Needs an object tagged GameController; if curPlayerTransform is null at this point, the
        // enemy never turns.
        playerTransform = GameObject.FindWithTag("GameController").GetComponent<GameController>().curPlayerTransform;
        lookTime = 0.1f;
        myTransform = transform;
    }

    private void Update()
    {
        if (playerTransform != null)
        {
            lookTime -= Time.deltaTime;
            if (lookTime <= 0f)
            {
                myTransform.LookAt(playerTransform.position);

                // LookAt aims the local Z axis at the player; the ±90° yaw then turns it side-on,
                // with a negative X scale when the player is to the right.
                if (playerTransform.position.x > myTransform.position.x)
                {
                    myTransform.localScale = new Vector3(-Mathf.Abs(myTransform.localScale.x), 
                        myTransform.localScale.y, myTransform.localScale.z);

                    myTransform.Rotate(0f, -90f, 0f);
                }
                else
                {
                    myTransform.localScale = new Vector3(Mathf.Abs(myTransform.localScale.x), 
                        myTransform.localScale.y, myTransform.localScale.z);

                    myTransform.Rotate(0f, 90f, 0f);
                }

                lookTime = 0.1f;
            }
        }
    }
}
