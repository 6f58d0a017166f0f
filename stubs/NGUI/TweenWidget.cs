// Stand-in for the NGUI UI plug-in's TweenAlpha and TweenColor (NGUI 2.x), tweens of widget and panel values.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// The alpha of the object's widget, else of its panel, else of every widget below it, else of its renderer's material.
	public float alpha
	{
		get
		{
			UIWidget w = NGUITools.Own<UIWidget>(gameObject);
			if (w != null) return w.alpha;
			UIPanel p = NGUITools.Own<UIPanel>(gameObject);
			if (p != null) return p.alpha;
			w = GetComponentInChildren<UIWidget>();
			if (w != null) return w.alpha;
			Renderer r = NGUITools.Own<Renderer>(gameObject);
			return r != null && r.material != null ? r.material.color.a : 1f;
		}
		set
		{
			UIWidget w = NGUITools.Own<UIWidget>(gameObject);
			if (w != null) { w.alpha = value; return; }
			UIPanel p = NGUITools.Own<UIPanel>(gameObject);
			if (p != null) { p.alpha = value; return; }
			UIWidget[] ws = GetComponentsInChildren<UIWidget>(true);
			foreach (UIWidget cw in ws)
				cw.alpha = value;
			Renderer r = NGUITools.Own<Renderer>(gameObject);
			if (ws.Length == 0 && r != null && r.material != null)
			{
				Color c = r.material.color;
				c.a = value;
				r.material.color = c;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { alpha = from + (to - from) * factor; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	// The colour of the object's widget, else of every widget below it.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		Color c = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
		UIWidget w = NGUITools.Own<UIWidget>(gameObject);
		if (w != null)
		{
			w.color = c;
			return;
		}
		foreach (UIWidget cw in GetComponentsInChildren<UIWidget>(true))
			cw.color = c;
	}
}
