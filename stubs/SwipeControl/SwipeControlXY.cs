// Replacement for the SwipeControl package's SwipeControlXY script, written from the game's callers
// (ShieldMenu, RampMenu, PurchaseMenu): own working code, not the original package.
using UnityEngine;

/// <summary>
/// Turns mouse clicks and horizontal drags into a current index (currentValue.x, 0..maxValue.x).
/// All rects are in the space of `matrix` (the display's GUI matrix), y from the top.
/// </summary>
public class SwipeControlXY : MonoBehaviour
{
	public Vector2 currentValue;
	public Vector2 maxValue;
	public Vector2 pxDistBetweenValues;
	public bool controlEnabled = true;
	public Rect activeArea;
	public Rect leftEdgeRectForClickSwitch;
	public Rect rightEdgeRectForClickSwitch;
	public Matrix4x4 matrix = Matrix4x4.identity;
	public event OnTileClicked OnTileClickedEvent;

	// A press that moves further than this (matrix pixels) is a drag, not a click.
	const float clickSlop = 10f;

	bool pressed;
	bool pressInArea;
	bool moved;
	Vector2 pressPos;
	float pressValue;

	void Update()
	{
		if(!controlEnabled)
		{
			pressed = false;
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			pressed = true;
			moved = false;
			pressPos = MouseInMatrix();
			pressInArea = activeArea.Contains(pressPos);
			pressValue = currentValue.x;
		}

		if(!pressed) return;

		bool released = Input.GetMouseButtonUp(0);

		Vector2 pos = MouseInMatrix();
		float dx = pressPos.x - pos.x;
		if(Mathf.Abs(dx) > clickSlop || Mathf.Abs(pos.y - pressPos.y) > clickSlop) moved = true;

		// Dragging left shows the next image, as a swipe does.
		if(moved && pressInArea)
			currentValue.x = Clamp(Mathf.Round(pressValue + dx / pxDistBetweenValues.x));

		if(!released) return;
		pressed = false;
		if(moved) return;

		if(leftEdgeRectForClickSwitch.Contains(pressPos))
			currentValue.x = Clamp(currentValue.x - 1);
		else if(rightEdgeRectForClickSwitch.Contains(pressPos))
			currentValue.x = Clamp(currentValue.x + 1);
		else if(pressInArea && OnTileClickedEvent != null)
			OnTileClickedEvent((int)currentValue.x);
	}

	float Clamp(float value)
	{
		return Mathf.Clamp(value, 0, maxValue.x);
	}

	// The mouse in GUI coordinates (y from the top), taken back through the display's matrix.
	Vector2 MouseInMatrix()
	{
		Vector3 mouse = Input.mousePosition;
		Vector3 gui = new Vector3(mouse.x, Screen.height - mouse.y, 0);
		Vector3 local = matrix.inverse.MultiplyPoint3x4(gui);
		return new Vector2(local.x, local.y);
	}
}
