/*
 * Every LateUpdate, fits this camera's viewport to the screen area between the two marker
 * transforms as seen by sourceCamera. It also scales the orthographic size by that area's height.
 */
using UnityEngine;

/// <summary>
/// Attach to a camera. Everything rendered by this camera will be contained within the specified start and end points.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the bottom edge. For example, markers at
			// (100,400) and (300,100) on an 800x600 screen give x 0.125, y 0.1667, width 0.25 and
			// height 0.5.
			Rect rect = new Rect(topLeftPos.x / Screen.width,
								  bottomRightPos.y / Screen.height,
								 (bottomRightPos.x - topLeftPos.x) / Screen.width,
								 (topLeftPos.y - bottomRightPos.y) / Screen.height);

			// fullSize is the size for full screen height, so a height of 0.5 gives half of it.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
