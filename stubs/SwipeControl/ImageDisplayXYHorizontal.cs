// Replacement for the SwipeControl package's ImageDisplayXYHorizontal script, written from the game's
// callers (ShieldMenu, RampMenu, PurchaseMenu): own working code, not the original package.
using UnityEngine;

/// <summary>
/// Shows the image a SwipeControlXY points at, with a row of dots (one per image, the current one
/// active), in a GUI matrix moved to matrixPosition. Everything is laid out around that origin.
/// </summary>
public class ImageDisplayXYHorizontal : MonoBehaviour
{
	public SwipeControlXY swipeCtrl;
	public Texture2D[] img;
	public Texture2D[] dot;
	public Rect imgRect;
	public Vector3 matrixPosition;
	// Set in the scene as an offset from the image's bottom centre; Awake makes it a position in
	// the matrix (from its origin, the image centre), which is how the menus set it afterwards.
	public Vector2 dotRelativeCenterPos;

	public virtual void Awake()
	{
		if(swipeCtrl == null) swipeCtrl = GetComponent<SwipeControlXY>();

		imgRect = new Rect(-img[0].width * 0.5f, -img[0].height * 0.5f, img[0].width, img[0].height);

		// The area and the edges span the image's height; the edges sit just outside it, half
		// an image wide.
		float edge = imgRect.width * 0.5f;
		swipeCtrl.maxValue.x = img.Length - 1;
		swipeCtrl.pxDistBetweenValues.x = imgRect.width;
		swipeCtrl.activeArea = imgRect;
		swipeCtrl.leftEdgeRectForClickSwitch = new Rect(imgRect.x - edge, imgRect.y, edge, imgRect.height);
		swipeCtrl.rightEdgeRectForClickSwitch = new Rect(imgRect.x + imgRect.width, imgRect.y, edge, imgRect.height);

		dotRelativeCenterPos = new Vector2(imgRect.x + imgRect.width * 0.5f + dotRelativeCenterPos.x,
		                                   imgRect.y + imgRect.height + dotRelativeCenterPos.y);
	}

	public virtual void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(matrixPosition, Quaternion.identity, Vector3.one);
		swipeCtrl.matrix = GUI.matrix;

		// The images can be replaced (PurchaseMenu does), so the range follows them.
		int count = img.Length;
		swipeCtrl.maxValue.x = count - 1;
		swipeCtrl.currentValue.x = Mathf.Clamp(swipeCtrl.currentValue.x, 0, count - 1);
		int current = (int)swipeCtrl.currentValue.x;

		GUI.DrawTexture(imgRect, img[current]);

		float step = dot[0].width;
		float left = dotRelativeCenterPos.x - count * step * 0.5f;
		for(int i = 0; i < count; i++)
		{
			Texture2D d = dot[i == current ? 1 : 0];
			GUI.DrawTexture(new Rect(left + i * step, dotRelativeCenterPos.y - d.height * 0.5f, d.width, d.height), d);
		}
	}
}
