/*
 * Shows an activity window built on the shared window base. Once its resources finish loading, it
 * draws a background from the activity atlas and adds a close button and a button that opens an
 * external web page; the show and hide hooks are empty.
 */
using UnityEngine;

public class ActivityWindowBehaviour_mono : WindowBaseBehaviour_mono {

    private UIAtlas m_activityAtlas;

    protected override int windowID
    {
        get
        {
            return 1009;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // After the base setup, the window's UIAnchor depth offset is set to -0.25.
        base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.25f;
    }

    protected override void windowResLoadComplete()
    {
        base.windowResLoadComplete();

        // The atlas is fetched before building, since both create methods draw from it.
        m_activityAtlas = SpriteAtlasManager.instance.getAtlas(GUIAtlasType.GUIAtlasType_Activity);

        createBackground();
        createBtnGroup();
    }

    void createBackground()
    {
        NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "activityBg", m_activityAtlas, "activityBg",
                                                    new Vector3(0, 23.80403f, 3), UIWidget.Pivot.Center, true);
    }

    void createBtnGroup()
    {
        // The close button uses the common UI atlas and only hides this window.
        GameObject closeBtn = NGUIComponentFactory.createButton(base.gameObject, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose", new Vector3(26, 24 + 3, 1f), new Vector3(213.462f, 304.5794f, -2.5f), true);

        ButtonBaseBehaviour_mono closeBase = closeBtn.AddComponent<ButtonBaseBehaviour_mono>();
        closeBase.clickHander = delegate(GameObject target)
                                        {
                                            hide();
                                        };

        GameObject checkBtn = NGUIComponentFactory.createButton(base.gameObject, "btnCheck", m_activityAtlas, "checkBtn", new Vector3(31 * 2f, 16 + 30 - 16f, 1f), new Vector3(8.424001f, -304.8366f, -2.5f), true);

        ButtonBaseBehaviour_mono checkBtnBase = checkBtn.AddComponent<ButtonBaseBehaviour_mono>();
            checkBtnBase.clickHander = delegate(GameObject target)
            {
                // Opens a fixed external page in the system browser.
                Application.OpenURL("http://www.arcade-events.example/activities/CoinPusher/ForestTest/index.html");
            };
    }

    protected override void onFirstShow()
    {
    }

    protected override void onShow()
    {
    }

    protected override void onHide()
    {
    }
}
