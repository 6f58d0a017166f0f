using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers over engine and NGUI objects.
/// </summary>
public static class UnityUtils
{
	public static void OutputSystemInfo()
	{
		Debug.Log("OS: " + System.Environment.OSVersion + ", CPUs: " + System.Environment.ProcessorCount
			+ ", .NET: " + System.Environment.Version);
		Debug.Log("screen: " + Screen.width + "x" + Screen.height + ", data: " + Application.dataPath
			+ ", streaming assets: " + Application.streamingAssetsPath);
	}

	/// <summary>
	/// Greys the button out: every state shows the pressed sprite (first replaced by
	/// invalidSprite when given) and its collider stops clicks.
	/// </summary>
	public static void SetImageButtonInvalid(UIImageButton btn, string invalidSprite = null)
	{
		if (btn == null)
		{
			Debug.LogError("SetImageButtonInvalid: no button");
			return;
		}
		if (invalidSprite != null)
		{
			btn.pressedSprite = invalidSprite;
		}
		btn.normalSprite = btn.pressedSprite;
		btn.hoverSprite = btn.pressedSprite;
		setButtonLook(btn, btn.pressedSprite, false);
	}

	public static void SetImageButtonValid(UIImageButton btn, string normalSprite, string hoverSprite, string pressedSprite)
	{
		if (btn == null)
		{
			Debug.LogError("SetImageButtonValid: no button");
			return;
		}
		btn.normalSprite = normalSprite;
		btn.hoverSprite = hoverSprite;
		btn.pressedSprite = pressedSprite;
		setButtonLook(btn, normalSprite, true);
	}

	private static void setButtonLook(UIImageButton btn, string sprite, bool clickable)
	{
		if (btn.target != null)
		{
			btn.target.spriteName = sprite;
		}
		BoxCollider box = btn.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.enabled = clickable;
		}
	}

	public static void SetAnchorArrayEnable(UIAnchor[] anchors, bool enable)
	{
		if (anchors == null)
		{
			return;
		}
		foreach (UIAnchor anchor in anchors)
		{
			if (anchor != null)
			{
				anchor.enabled = enable;
			}
		}
	}

	/// <summary>
	/// Freezes (or frees) every rigidbody under the object, inactive ones included.
	/// </summary>
	public static void SetRigidBodyIsKinematic(GameObject obj, bool isKinematic)
	{
		if (obj == null)
		{
			return;
		}
		foreach (Rigidbody body in obj.GetComponentsInChildren<Rigidbody>(true))
		{
			body.isKinematic = isKinematic;
		}
	}

	/// <summary>
	/// Turns the colliders of the object and its children on or off.
	/// </summary>
	public static void SetCollider(GameObject obj, bool enable)
	{
		if (obj == null)
		{
			return;
		}
		foreach (Collider c in obj.GetComponentsInChildren<Collider>(true))
		{
			c.enabled = enable;
		}
	}

	/// <summary>
	/// Shows or hides the object and its children by their renderers; objects stay active.
	/// </summary>
	public static void setVisibility(GameObject obj, bool visible)
	{
		if (obj == null)
		{
			return;
		}
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
		{
			r.enabled = visible;
		}
	}

	/// <summary>
	/// 0xAARRGGBB to a colour.
	/// </summary>
	public static Color parseColor(uint argb)
	{
		return new Color(((argb >> 16) & 0xff) / 255f, ((argb >> 8) & 0xff) / 255f, (argb & 0xff) / 255f, (argb >> 24) / 255f);
	}

	/// <summary>
	/// Reads "x,y,z", with or without the parentheses of Vector3.ToString.
	/// </summary>
	public static bool ParseVector3(string text, out Vector3 v)
	{
		v = Vector3.zero;
		if (text == null)
		{
			return false;
		}
		string[] parts = text.Trim().Trim('(', ')').Split(',');
		float x, y, z;
		if (parts.Length != 3
			|| !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
			|| !float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
		{
			return false;
		}
		v = new Vector3(x, y, z);
		return true;
	}
}
