// Stand-in for the SwipeControl add-on, not its code: the members SwipeMenu01 calls. A mouse drag
// inside the mouse rect moves the value by the dragged distance over partWidth (dragging left
// goes to higher pages); on release currentValue snaps to the nearest page within
// startValue..maxValue. With clickEdgeToSwitch a click without drag near the rect's left or right
// edge steps one page back or forward. smoothValue follows the value smoothly each frame.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	const float edge = 0.15f, clickMove = 10;

	Rect mouseRect;
	float dragStartX;
	bool dragging;

	public bool skipAutoSetup, clickEdgeToSwitch;
	public int currentValue, startValue, maxValue;
	public float partWidth, smoothValue;

	public void SetMouseRect(Rect rect) { mouseRect = rect; }

	public void Setup() { smoothValue = currentValue; }

	void Awake()
	{
		if (!skipAutoSetup)
			Setup();
	}

	void Update()
	{
		float x = Input.mousePosition.x;
		if (Input.GetMouseButtonDown(0) && mouseRect.Contains(Input.mousePosition))
		{
			dragging = true;
			dragStartX = x;
		}
		float value = dragging ? currentValue + (dragStartX - x) / partWidth : currentValue;
		if (dragging && !Input.GetMouseButton(0))
		{
			dragging = false;
			if (clickEdgeToSwitch && Mathf.Abs(dragStartX - x) < clickMove)
			{
				if (x < mouseRect.x + mouseRect.width * edge)
					value = currentValue - 1;
				else if (x > mouseRect.x + mouseRect.width * (1 - edge))
					value = currentValue + 1;
			}
			currentValue = (int)Mathf.Clamp(Mathf.Round(value), startValue, maxValue);
			value = currentValue;
		}
		smoothValue = Mathf.Abs(value - smoothValue) < 0.001f ? value : Mathf.Lerp(smoothValue, value, 0.2f);
	}
}
