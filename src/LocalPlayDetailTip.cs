/*
 * Builds a player-detail tip in Awake: a hard-clipped UIPanel anchored top-left, a sliced
 * background and three labels, starting inactive. show and hide go through ObjectFading. Its show
 * tweener opens the clip area from 1×1, and its hide tweener closes it again. Just before showing,
 * onPanelShowBefore activates the object and fills the labels. Under Com.isStandaloneEnabled they
 * get placeholder values; otherwise they get the local player's level permission, experience to
 * the next level and honor strings. checkBgSize then sizes the background and both tweeners to the
 * widest text.
 */
using UnityEngine;

public class LocalPlayDetailTip : GameBehaviour
{

    private UISprite m_background;
    private UILabel m_lbLevelPrivilege;
    private UILabel m_lbExpDiffToNextLevel;
    private UILabel m_lbHornor;

    private ObjectFading m_fading;
    private TweenClipping m_showTweener;
    private TweenClipping m_hideTweener;

    protected override void Awake()
    {
        base.Awake();
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.HardClip;
        // A clip centre of y -42.5 with a height later tweened to 85 covers y 0 down to -85. That
        // just encloses the 84-high background drawn from its top-left pivot.
        panel.clipRange = new Vector4(0f, -42.5f, 1f, 1f);

        UIAnchor anchor = gameObject.AddComponent<UIAnchor>();
        anchor.side = UIAnchor.Side.TopLeft;
        anchor.relativeOffset = new Vector2(0.05f, -0.8f);

        m_fading = gameObject.AddComponent<ObjectFading>();
        m_fading.onShowBefore = onPanelShowBefore;
        m_fading.onHideAfter = onPanelHideAfter;

        m_showTweener = gameObject.AddComponent<TweenClipping>();
        m_showTweener.method = UITweener.Method.EaseInOut;
        m_showTweener.duration = 0.5f;
        m_showTweener.from = new Vector3(1f, 1f, 0f);
        // The show tweener's target and the hide tweener's start are only set in checkBgSize,
        // which runs on each show.
        m_fading.addShowTweener(m_showTweener);

        m_hideTweener = gameObject.AddComponent<TweenClipping>();
        m_hideTweener.method = UITweener.Method.EaseInOut;
        m_hideTweener.duration = 0.5f;
        m_hideTweener.to = new Vector3(1f, 1f, 0f);
        m_fading.addHideTweener(m_hideTweener);

        GameObject goBackground = NGUIComponentFactory.createSprite<UISlicedSprite>(
            gameObject, "background", m_atlasManager.getAtlas(SPRITE_ATLAS.PROMPT_WINDOW), "playerDetailsBg", 
            new Vector3(224f, 84f, 1f), new Vector3(0f, 0f, -1f), UIWidget.Pivot.TopLeft, true);
        m_background = goBackground.GetComponent<UISprite>();

        GameObject goPrivilege = NGUIComponentFactory.createLabel(gameObject, "lbLevelPrivilege",
                GlobalFont.font, new Vector3(10f, -11f,  -2f), 0, UIWidget.Pivot.TopLeft, 12,
                0xffffff00, UILabel.Effect.None, 0xff484848, true);
        m_lbLevelPrivilege = goPrivilege.GetComponent<UILabel>();

        GameObject goDiffToNextLevel = NGUIComponentFactory.createLabel(gameObject, "lbExpDiffToNextLevel",
                GlobalFont.font, new Vector3(10f, -36f,  -2f), 0, UIWidget.Pivot.TopLeft, 12,
                0xffffff00, UILabel.Effect.None, 0xff484848, true);
        m_lbExpDiffToNextLevel = goDiffToNextLevel.GetComponent<UILabel>();

        GameObject goHornor = NGUIComponentFactory.createLabel(gameObject, "lbHornor",
                GlobalFont.font, new Vector3(10f, -59f, -2f), 0, UIWidget.Pivot.TopLeft, 12,
                0xffffff00, UILabel.Effect.None, 0xff484848, true);
        m_lbHornor = goHornor.GetComponent<UILabel>();

        // Starts hidden; onPanelShowBefore activates the object and onPanelHideAfter deactivates
        // it again.
        NGUITools.SetActive(gameObject, false);
    }

    public void show()
    {
        m_fading.show();
    }

    public void hide()
    {
        m_fading.hide();
    }

    private void onPanelShowBefore(ObjectFading fading)
    {
        NGUITools.SetActive(gameObject, true);

        if (Com.isStandaloneEnabled)
        {
            m_lbLevelPrivilege.text = "-----------------------------------------------------------------------";
            m_lbExpDiffToNextLevel.text = Random.value.ToString();
            m_lbHornor.text = Random.value.ToString();
        }
        else
        {
            PlayerInfo info = m_gameStatistic.getLocalPlayer();
            m_lbLevelPrivilege.text = getResString((uint)ui_string.STR_LEVEL_PERMISSION, info.levelConstraint.description);
            bool notfound;
            int diff = LevelConstraint.instance.getExpDiffToNextLevel(info.gameExp, out notfound);
            m_lbExpDiffToNextLevel.text = getResString((uint)ui_string.STR_EXP_DIFF_TO_NEXT_LEVEL, diff);
            m_lbHornor.text = getResString((uint)ui_string.STR_HORNOR);
        }
        checkBgSize();
    }

    private void checkBgSize()
    {
        // The widest of the three labels sets the background width. Its printed size is multiplied
        // by 12, the labels' font size, and 20 is added. Example: a widest size of 10 gives
        // bgWidth 140. The clip width becomes 280, which, centred on x 0, reaches x 140, the
        // background's right edge.
        Vector2 size = GlobalFont.font.CalculatePrintedSize(m_lbLevelPrivilege.text, true, UIFont.SymbolStyle.None);
        float maxWidth = size.x;
        size = GlobalFont.font.CalculatePrintedSize(m_lbExpDiffToNextLevel.text, true, UIFont.SymbolStyle.None);
        if (maxWidth < size.x)
        {
            maxWidth = size.x;
        }
        size = GlobalFont.font.CalculatePrintedSize(m_lbHornor.text, true, UIFont.SymbolStyle.None);
        if (maxWidth < size.x)
        {
            maxWidth = size.x;
        }
        float bgWidth = maxWidth * 12f + 20f;
        m_background.gameObject.transform.localScale = new Vector3(
                bgWidth, 84f, 1f);
        m_showTweener.to = new Vector3(bgWidth * 2.0f, 85f, 0f);
        // Hide starts from the size of the most recent show, so the panel closes from the size it
        // opened to.
        m_hideTweener.from = m_showTweener.to;
    }

    private void onPanelHideAfter(ObjectFading fading)
    {
        NGUITools.SetActive(gameObject, false);
    }
}
