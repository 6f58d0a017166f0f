// Stand-in for the NGUI UI plug-in's UISprite, UISlicedSprite, UIFilledSprite and UITexture (NGUI 2.x), sprite widgets that hold their state.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	UIAtlas.Sprite mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; mSprite = null; } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mSprite = null; } }
	}

	// The atlas entry of the current name; setting it also sets the name.
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (mSprite == null && mAtlas != null)
				mSprite = mAtlas.GetSprite(mSpriteName);
			return mSprite;
		}
		set
		{
			mSprite = value;
			mSpriteName = value != null ? value.name : null;
		}
	}

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

	// Scales the sprite to its pixel size in the atlas; an entry of unknown size keeps the scale.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite s = sprite;
		if (s != null && s.outer.width > 0f && s.outer.height > 0f)
			transform.localScale = new Vector3(Mathf.Round(s.outer.width), Mathf.Round(s.outer.height), 1f);
		base.MakePixelPerfect();
	}
}

public class UISlicedSprite : UISprite
{
	// A sliced sprite stretches: it keeps its scale, only no smaller than its border.
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite s = sprite;
		if (s != null)
		{
			Vector3 sc = transform.localScale;
			float bw = s.outer.width - s.inner.width, bh = s.outer.height - s.inner.height;
			transform.localScale = new Vector3(Mathf.Max(Mathf.Round(sc.x), bw), Mathf.Max(Mathf.Round(sc.y), bh), 1f);
		}
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UIFilledSprite : UISprite
{
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	[SerializeField] FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] float mFillAmount = 1f;

	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		Texture t = mainTexture;
		if (t != null && t.width > 0 && t.height > 0)
			transform.localScale = new Vector3(t.width, t.height, 1f);
		base.MakePixelPerfect();
	}
}
