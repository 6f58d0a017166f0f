using UnityEngine;

/// <summary>
/// A text label drawn with GUI.Label in its box (width x height, scaled), with an optional one-pixel
/// outline; alpha fades both colours and a label that is fully transparent is not drawn.
/// </summary>
public class AUILabel : AUIDisplayObject
{
	public string text = "";
	public Color textColor = Color.white;
	public Color outlineColor = new Color(0f, 0f, 0f, 0f);
	public TextAnchor alignment = TextAnchor.UpperLeft;
	public TextClipping textClipping = TextClipping.Clip;
	public Font font;
	public FontStyle fontStyle = FontStyle.Normal;
	public int fontSize;

	private GUIStyle m_style = new GUIStyle();

	public override void render(float parentStageX, float parentStageY)
	{
		float a = worldAlpha;
		if (!visible || string.IsNullOrEmpty(text) || a <= 0f)
		{
			return;
		}
		float sx, sy;
		toStage(parentStageX, parentStageY, out sx, out sy);
		float s = worldScale;
		Rect rect = new Rect(sx, sy, width * s, height * s);

		m_style.font = font;
		m_style.fontStyle = fontStyle;
		m_style.fontSize = Mathf.RoundToInt(fontSize * s);
		m_style.alignment = alignment;
		m_style.clipping = textClipping;
		m_style.wordWrap = false;

		if (outlineColor.a > 0f)
		{
			m_style.normal.textColor = new Color(outlineColor.r, outlineColor.g, outlineColor.b, outlineColor.a * a);
			for (int i = 0; i < 4; i++)
			{
				GUI.Label(new Rect(rect.x + (i < 2 ? -1 : 1), rect.y + (i % 2 == 0 ? -1 : 1), rect.width, rect.height), text, m_style);
			}
		}
		m_style.normal.textColor = new Color(textColor.r, textColor.g, textColor.b, textColor.a * a);
		GUI.Label(rect, text, m_style);
	}
}
