/*
 * After each frame's updates, fits this camera's viewport to the screen area between two
 * transforms as seen by sourceCamera, which defaults to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Add this to cameras that you want to use as sub-views behind the UI. Example: 3D models, shadows.
/// </summary>
 
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
 
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{ 
			// Only topLeft's active state is checked; while it is hidden, the camera is switched
			// off.
			if(topLeft.gameObject.activeInHierarchy){				
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position); 
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
				// Screen y grows upward, so bottomRight gives the lower edge; on a 1000x500
				// screen, tl (100,400) and br (600,150) give (0.1, 0.3, 0.5, 0.5).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				
				float size = fullSize * rect.height;
				
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}else{
				mCam.enabled = false;
			}
		}
	}
}
