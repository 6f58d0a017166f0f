// Stand-in for the NGUI UI plug-in's NGUITools (NGUI 2.x for Unity 4), helpers to add children and widgets, depth, colliders, activation.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null)
			return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// One more than the deepest widget under go (0 if none).
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			depth = System.Math.Max(depth, w.depth);
		return depth + 1;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		GameObject child = AddChild(go);
		// As NGUI names a new widget: its type without the "UI" prefix ("Label", "Sprite").
		child.name = typeof(T).Name.StartsWith("UI") ? typeof(T).Name.Substring(2) : typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		child.transform.localScale = new Vector3(100f, 100f, 1f);
		return widget;
	}

	// A trigger BoxCollider on go that covers the widgets under it (rotation is not taken into account).
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null)
			return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
			box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
		{
			Vector2 off = w.pivotOffset, rs = w.relativeSize;
			Vector3 a = ToLocal(go.transform, w.transform, new Vector3(off.x * rs.x, (off.y - 1f) * rs.y, 0f));
			Vector3 b = ToLocal(go.transform, w.transform, new Vector3((off.x + 1f) * rs.x, off.y * rs.y, 0f));
			Vector3 lo = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
			Vector3 hi = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
			min = any ? new Vector3(Mathf.Min(min.x, lo.x), Mathf.Min(min.y, lo.y), Mathf.Min(min.z, lo.z)) : lo;
			max = any ? new Vector3(Mathf.Max(max.x, hi.x), Mathf.Max(max.y, hi.y), Mathf.Max(max.z, hi.z)) : hi;
			any = true;
		}
		box.center = (min + max) * 0.5f;
		box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
		return box;
	}

	// A point of t's local space in root's local space, through the chain of scales and positions.
	static Vector3 ToLocal(Transform root, Transform t, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
			p = Vector3.Scale(p, t.localScale) + t.localPosition;
		return p;
	}

	// As NGUI does for Unity 4: activating an object whose children are all inactive activates them too.
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null)
			return;
		if (!state)
		{
			go.SetActive(false);
			return;
		}
		go.SetActive(true);
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			if (t.GetChild(i).gameObject.activeSelf)
				return;
		}
		for (int i = 0; i < t.childCount; ++i)
			SetActive(t.GetChild(i).gameObject, true);
	}

	// The object's own component of type T, without the placeholder answer that GetComponent gives.
	internal static T Own<T>(GameObject go) where T : Component
	{
		foreach (T c in go.GetComponentsInChildren<T>(true))
		{
			if (c.gameObject == go)
				return c;
		}
		return null;
	}
}
