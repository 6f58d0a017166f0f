using UnityEngine;

// The game's message box: drawn from the common atlas, a 300x180 panel with its buttons along the bottom.
public class NGUIMessageBoxImpl_mono : NGUIMessageBox_mono
{
	protected override UIAtlas assetAtlas
	{
		get { return SpriteAtlasManager.instance.getAtlas((int)SPRITE_ATLAS_ID.COMMON); }
	}

	protected override string backgroundSpriteName
	{
		get { return "messageBoxBg"; }
	}

	protected override Vector3 backgroundSpriteScale
	{
		get { return new Vector3(300f, 180f, 1f); }
	}

	// Image buttons: the name is the normal sprite, with "_1" hovered and "_2" pressed.
	protected override string okButtonSpriteName
	{
		get { return "messageBoxBtnOK"; }
	}

	protected override Vector3 okButtonScale
	{
		get { return new Vector3(89f, 37f, 1f); }
	}

	protected override Vector3 okButtonPosition
	{
		get { return new Vector3(-60f, -55f, -1f); }
	}

	protected override string cancelButtonSpriteName
	{
		get { return "messageBoxBtnCancel"; }
	}

	protected override Vector3 cancelButtonScale
	{
		get { return new Vector3(89f, 37f, 1f); }
	}

	protected override Vector3 cancelButtonPosition
	{
		get { return new Vector3(60f, -55f, -1f); }
	}
}
