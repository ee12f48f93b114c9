/*
 * Sizes and places its own camera so that its viewport matches the screen rectangle between two
 * world-space anchors, as seen by a source camera that defaults to the main camera.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;

	public Camera sourceCamera;

	private Camera mCam;

	public Transform topLeft;

	public Transform bottomRight;

	private void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// For example, anchors projected to (100,500) and (300,100) on an 800x600 screen give
			// x=0.125, y≈0.167, w=0.25, h≈0.667.
			Rect rect = new Rect(topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height, (bottomRightPos.x - topLeftPos.x) / Screen.width, (topLeftPos.y - bottomRightPos.y) / Screen.height);
			float size = fullSize * rect.height;
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}
			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}

	private void Start()
	{
		mCam = camera;
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
}
