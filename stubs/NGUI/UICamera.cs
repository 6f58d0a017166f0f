// Stand-in for the NGUI UI plug-in's UICamera (NGUI 2.x), its static event state, and a stand-in-only API (Click, Hover) through which
// the Player sends NGUI's hover, press, select and click messages to an object, as UICamera does for a mouse pointer.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static GameObject mSel;

	// -1 left, -2 right, -3 middle mouse button.
	public static int currentTouchID = -1;
	public static GameObject hoveredObject;
	// The object that a drag pressed, and where the pointer was when it last dragged it.
	static GameObject s_pressed;
	static Vector3 s_dragFrom;

	static UICamera()
	{
		PlayerLoop.ResetStatics += delegate
		{
			mSel = hoveredObject = s_pressed = null;
			currentTouchID = -1;
			UIInput.selection = null;
		};
	}

	// Setting it sends OnSelect(false) to the previous object and OnSelect(true) to the new one.
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value)
				return;
			GameObject old = mSel;
			mSel = value;
			if (old != null)
				Notify(old, "OnSelect", false);
			if (mSel != null)
				Notify(mSel, "OnSelect", true);
		}
	}

	public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// An object takes pointer events when it is active and its collider, if any, is enabled.
	public static bool IsClickable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
			return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	// Moves the pointer onto go: OnHover(false) to the object left, OnHover(true) to go.
	public static bool Hover(GameObject go)
	{
		if (go != null && !IsClickable(go))
			return false;
		if (hoveredObject != go)
		{
			GameObject old = hoveredObject;
			hoveredObject = go;
			if (old != null)
				Notify(old, "OnHover", false);
			if (go != null)
				Notify(go, "OnHover", true);
		}
		return true;
	}

	// A full click of a mouse button (touchID -1 left, -2 right) on go. False if go takes no events.
	public static bool Click(GameObject go, int touchID = -1)
	{
		if (!IsClickable(go))
			return false;
		Hover(go);
		currentTouchID = touchID;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		if (hoveredObject == go)
			Notify(go, "OnClick", null);
		currentTouchID = -1;
		return true;
	}

	// A left-button drag on go: the button goes down on it (if it is not pressed already) and go is moved by delta. The press is
	// held: each move of the pointer (Input.mousePosition) drags go on, and the button's release ends the press (no click).
	// False if go takes no events.
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!IsClickable(go))
			return false;
		Hover(go);
		currentTouchID = -1;
		if (s_pressed != go)
		{
			Notify(go, "OnPress", true);
			selectedObject = go;
			s_pressed = go;
		}
		Input.SimulateMouse(Input.mousePosition.x, Input.mousePosition.y, true);
		s_dragFrom = Input.mousePosition;
		Notify(go, "OnDrag", delta);
		return true;
	}

	void Update()
	{
		if (s_pressed == null)
			return;
		GameObject pressed = s_pressed;
		if (!Input.GetMouseButton(0))
		{
			s_pressed = null;
			Notify(pressed, "OnPress", false);
		}
		else if (Input.mousePosition != s_dragFrom)
		{
			Vector3 delta = Input.mousePosition - s_dragFrom;
			s_dragFrom = Input.mousePosition;
			Notify(pressed, "OnDrag", new Vector2(delta.x, delta.y));
		}
	}
}
