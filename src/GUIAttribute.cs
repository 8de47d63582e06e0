using UnityEngine;

/// <summary>
/// The full size of a GUITexture bar, set by DeviceDetection for the screen; the HP, guard-break
/// and wakan bars scale their pixelInset against it.
/// </summary>
public class GUIAttribute : MonoBehaviour
{
	public float width;
	public float height;
}
