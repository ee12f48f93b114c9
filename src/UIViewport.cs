using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;

	public Camera sourceCamera;

	private Camera mCam;

	public Transform topLeft;

	public Transform bottomRight;

	public UIViewport()
	{
	}

	private void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 vector3 = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			Vector3 vector31 = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			// Normalized viewport rect between the two markers. On 800x600, topLeft (100,500) and
			// bottomRight (300,200) give x 0.125, y 0.333, w 0.25, h 0.5.
			Rect rect = new Rect(vector3.x / (float)Screen.width, vector31.y / (float)Screen.height, (vector31.x - vector3.x) / (float)Screen.width, (vector3.y - vector31.y) / (float)Screen.height);
			// Scales ortho size by the height fraction, so world scale matches fullSize.
			float single = this.fullSize * rect.height;
			if (rect != this.mCam.rect)
			{
				this.mCam.rect = rect;
			}
			if (this.mCam.orthographicSize != single)
			{
				this.mCam.orthographicSize = single;
			}
		}
	}

	private void Start()
	{
		this.mCam = base.camera;
		if (this.sourceCamera == null)
		{
			this.sourceCamera = Camera.main;
		}
	}
}
