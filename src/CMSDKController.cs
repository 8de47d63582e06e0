/*
 * Declares an empty Unity component whose constructor does nothing.
 */
using UnityEngine;

public class CMSDKController : MonoBehaviour
{
    public CMSDKController()
    {

    }
}
