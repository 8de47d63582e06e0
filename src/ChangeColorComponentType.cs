/*
 * Two component kinds with implicit values, gui as zero and uisprite as one.
 */
using UnityEngine;

public enum ChangeColorComponentType
{
    gui,
    uisprite,
}
