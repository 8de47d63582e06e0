/*
 * Forwards a click on this object's collider to GameController.ToDead.
 */
using UnityEngine;


public class DeadControl : MonoBehaviour
{
    public GameController control;

    void OnMouseUpAsButton()
    {
        control.ToDead();
    }
}
