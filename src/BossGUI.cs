/*
 * Declares BossGUI, an empty component that adds no fields or behaviour.
 */
using UnityEngine;

public class BossGUI : MonoBehaviour
{
}
