using UnityEngine;

/// <summary>
/// Window 1006, the game's help: picture pages "helpPage1".."helpPage4" of the help atlas, turned with the arrow
/// buttons, with "n/4" below. Each show starts on the first page.
/// </summary>
public class HelpWindow_mono : WindowBaseBehaviour_mono
{
	// New: the help pictures' atlas id is named nowhere else.
	private const int HELP_ATLAS = 104;
	private const int PAGE_COUNT = 4;

	private UISprite m_page;
	private UILabel m_lbPage;
	private int m_pageIndex;

	protected override int windowID
	{
		get
		{
			return 1006;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.3f;
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas commonAtlas = SpriteAtlasManager.instance.getAtlas((int)SPRITE_ATLAS_ID.COMMON);
		m_page = NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "helpPage", SpriteAtlasManager.instance.getAtlas(HELP_ATLAS), "helpPage1", new Vector3(0f, 20f, 0f), UIWidget.Pivot.Center, true).GetComponent<UISprite>();
		m_lbPage = NGUIComponentFactory.createLabel(base.gameObject, "lbPage", GlobalFont.font, new Vector3(0f, -230f, -1f), 0, UIWidget.Pivot.Center, 18, (uint)UiColor.white, UILabel.Effect.None, (uint)UiColor.black, true).GetComponent<UILabel>();
		NGUIComponentFactory.createButton(base.gameObject, "leftBtn", commonAtlas, "leftBtn", new Vector3(30f, 30f, 1f), new Vector3(-60f, -230f, -1f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			showPage(m_pageIndex - 1);
		};
		NGUIComponentFactory.createButton(base.gameObject, "rightBtn", commonAtlas, "rightBtn", new Vector3(30f, 30f, 1f), new Vector3(60f, -230f, -1f)).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			showPage(m_pageIndex + 1);
		};
		NGUIComponentFactory.createButton(base.gameObject, "btnClose", commonAtlas, "btnClose", new Vector3(26f, 27f, 1f), new Vector3(300f, 240f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			hide();
		};
	}

	// Out-of-range pages are ignored, so the arrows stop at the first and last page.
	private void showPage(int index)
	{
		if (index < 0 || index >= PAGE_COUNT)
		{
			return;
		}
		m_pageIndex = index;
		m_page.spriteName = "helpPage" + (index + 1);
		m_lbPage.text = string.Format("{0}/{1}", index + 1, PAGE_COUNT);
	}

	protected override void onShow()
	{
		base.onShow();
		showPage(0);
	}
}
