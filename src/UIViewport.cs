/*
 * Each frame after updates, projects topLeft and bottomRight through sourceCamera, sets this
 * camera's normalized viewport rect to the box between them, and scales orthographicSize by the
 * box's height fraction.
 */
using UnityEngine;

[UnityEngine.AddComponentMenu("NGUI/UI/Viewport Camera")]
[UnityEngine.ExecuteInEditMode]
[UnityEngine.RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour 
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;

	private Camera mCam;

	// Use this for initialization
	void Start () 
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate () 
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the bottom; on a 1000x800 screen,
			// corners at (100,600) and (500,200) give rect (0.1, 0.25, 0.4, 0.5) and size
			// fullSize*0.5.
			Rect camRect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			float newSize = fullSize * camRect.height;

			if (camRect != mCam.rect) mCam.rect = camRect;
			if (mCam.orthographicSize != newSize) mCam.orthographicSize = newSize;
		}
	}
}
