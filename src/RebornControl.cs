/*
 * Forwards a click on this object's collider to GameController.ToReborn.
 */
using UnityEngine;

public class RebornControl : MonoBehaviour
{

    public GameController control;

    void OnMouseUpAsButton()
    {
        control.ToReborn();
    }
}
