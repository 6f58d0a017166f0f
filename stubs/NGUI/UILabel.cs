// Stand-in for the NGUI UI plug-in's UILabel (NGUI 2.x), a text widget; it keeps the text and its wrapped form, nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineWidth = 0;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mMultiline = true;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;

	public UIFont font { get { return mFont; } set { mFont = value; } }
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }
	public bool multiLine { get { return mMultiline; } set { mMultiline = value; } }
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public UIFont.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }

	// The text broken into lines by lineWidth (pixels; the label's x scale is its font size).
	public string processedText
	{
		get
		{
			if (mFont == null)
				return mText;
			float scale = transform.localScale.x;
			float width = mMaxLineWidth > 0 && scale > 0f ? mMaxLineWidth / scale : 0f;
			return mFont.WrapText(mText, width, mMultiline, mMaxLineCount);
		}
	}

	// Printed size in font-size units.
	public override Vector2 relativeSize
	{
		get
		{
			if (mFont == null)
				return Vector2.one;
			Vector2 s = mFont.CalculatePrintedSize(processedText, mEncoding, mSymbols);
			return new Vector2(Mathf.Max(s.x, 0.001f), Mathf.Max(s.y, 0.001f));
		}
	}

	// A label is pixel perfect at a scale equal to its font's size.
	public override void MakePixelPerfect()
	{
		if (mFont != null && mFont.size > 0)
			transform.localScale = new Vector3(mFont.size, mFont.size, 1f);
		base.MakePixelPerfect();
	}
}
