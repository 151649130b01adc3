using UnityEngine;

/// <summary>
/// Attaching this script to your UI camera will let you specify a source camera (for example, the main camera),
/// and 2 transforms locating the top left and bottom right corners of the viewport.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft, bottomRight;
    public float fullSize = 1f;

    Camera mCam;
	
    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen points have their origin at the bottom left, so br.y is the bottom edge and
            // tl.y the top.
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Normalized viewport: on a 1000x500 screen with tl at (100,400) and br at (600,100)
            // this gives (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(
                tl.x / Screen.width,
                br.y / Screen.height,
                (br.x - tl.x) / Screen.width,
                (tl.y - br.y) / Screen.height);

            // Scaling with the viewport height keeps content the same on-screen size.
            float size = fullSize * rect.height;
            // Assigning only on change avoids touching the camera every frame.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size)  mCam.orthographicSize = size;
        }
    }
}
