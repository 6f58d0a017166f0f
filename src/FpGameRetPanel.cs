/*
 * Shows the round-result popup for a fixed ten seconds. Start destroys any earlier popup and
 * builds a new one: a background and a celebration animation, then one tile layout chosen by the
 * result type. Each layout ends by adding a bookmaker tile one tile-step to the right of its last
 * tile, and showBonus then draws the bonus amount as digit sprites. After Start, the owner calls
 * Update every frame and polls IsFinished. Once the time runs out, or ForceStop is called,
 * finished destroys the popup and plays the camera animation.
 */
using UnityEngine;

public class FpGameRetPanel 
{
    /// <summary>
    /// Seconds the popup stays up before Update closes it.
    /// </summary>
    const float DurationTime = 10.0f;
    GameObject m_parentPanel;

    GameObject m_retPanel;

    UIAtlas m_fpAtlas;
    UIAtlas m_fpCongAniAtlas;
    float m_runTime;
    /// <summary>
    /// Cleared by the constructor and by Start, set only by finished; the owner reads it through
    /// IsFinished.
    /// </summary>
    bool m_isFinished;
	
	public FpGameRetPanel(GameObject parent)
	{
        m_isFinished = false;

        m_parentPanel = parent;
        m_fpAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.ForestParty);
        m_fpCongAniAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.ForestPartyCongAni);
	}

    public void Start()
    {
        m_isFinished = false;
        m_runTime = 0;
        // Lets Start be called again while a popup is still open without leaving two popups
        // stacked.
        if (m_retPanel != null)
        {
            GameObject.Destroy(m_retPanel);
        }
        m_retPanel = NGUIComponentFactory.createPanel(m_parentPanel, "GameRetPanel", new Vector3(-115.248f, 92.22391f, -3f), false);
        NGUIComponentFactory.createSprite<UISprite>(m_retPanel, "Background", m_fpAtlas,
            "getbg", new Vector3(794.3f, 505.6f, 1), new Vector3(0f, 2.808006f, 0), UIWidget.Pivot.Center, false);

        NGUIComponentFactory.createSpriteAni(m_retPanel, "01", new Vector3(363f, 139f, 1), new Vector3(0f, 134.7361f, 0f),
            m_fpCongAniAtlas, 5, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);

        // Normal and Jackpot share the single-tile layout. A result type outside these cases gets
        // no tiles and no bookmaker tile, but showBonus still runs.
        switch ((FpGameRetData.FpResult_E)ForestPartyManager.instance.m_data.gameRetData.ResultType)
        {
            case FpGameRetData.FpResult_E.Normal:
            case FpGameRetData.FpResult_E.Jackpot:
                showNormalRet();
                break;
            case FpGameRetData.FpResult_E.ThreeAutoFire:
                showTafRet();
                break;
            case FpGameRetData.FpResult_E.ColorfulLotus:
                showColorfulLotusRet();
                break;
            case FpGameRetData.FpResult_E.CaptureAllInOneNet:
                showCaptureAllInOneNetRet();
                break;
        }
        showBonus();
    }

    void showNormalRet()
    {
        GameObject retPanel = NGUIComponentFactory.createPanel(m_retPanel, "panel",
            new Vector3(-53.64383f, -10.88805f, -1), false);

        string spriteName = ForestPartyMisc.GetRetColorSpriteById(ForestPartyManager.instance.m_data.gameRetData.ColorType);
        NGUIComponentFactory.createSprite<UISprite>(retPanel, "ColorType", m_fpAtlas, spriteName,
            new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        spriteName = ForestPartyMisc.GetRetAnimalHeadSprName(ForestPartyManager.instance.m_data.gameRetData.AnimalType);
        NGUIComponentFactory.createSprite<UISprite>(retPanel, "AnimalType", m_fpAtlas, spriteName,
            new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        GameObject lossRatioLab = NGUIComponentFactory.createLabel(retPanel, "lossRatioLab", GlobalFont.font,
            new Vector3(35.10017f, -36.50396f, -1), 0, UIWidget.Pivot.Center, 40, 0xffffff00, UILabel.Effect.None, 0xff484848, true);

        UILabel lab = lossRatioLab.GetComponent<UILabel>();
        lab.text = string.Format("X{0}", ForestPartyManager.instance.m_data.gameRetData.LossRatio);

        // Tiles are 115.7 units apart, so the bookmaker tile sits about one step to the right of
        // the single tile at -53.64.
        showZhxRet(new Vector3(62.04016f, -10.88805f, -1f));
    }

    void showTafRet()
    {
        int lossRatio;
        int aniType;
        int colorType;

        // Each of the three indexes reads its own sub-result's ratio, animal and colour. The
        // bookmaker tile at 177.76 is exactly one step past the third tile at 62.06.
        for (int i = 0; i < 3; ++i)
        {
            lossRatio = ForestPartyManager.instance.m_data.gameRetData.GetLossRatio(i);
            aniType = ForestPartyManager.instance.m_data.gameRetData.GetAniType(i);
            colorType = ForestPartyManager.instance.m_data.gameRetData.GetColorType(i);

            GameObject retPanel = NGUIComponentFactory.createPanel(m_retPanel, "panel" + i.ToString(),
                new Vector3(-169.34383f + i * 115.7f, -10.88805f, -1), false);

            string spriteName = ForestPartyMisc.GetRetColorSpriteById(colorType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "ColorType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            spriteName = ForestPartyMisc.GetRetAnimalHeadSprName(aniType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "AnimalType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            GameObject lossRatioLab = NGUIComponentFactory.createLabel(retPanel, "lossRatioLab", GlobalFont.font,
                new Vector3(35.10017f, -36.50396f, -1), 0, UIWidget.Pivot.Center, 40, 0xffffff00, UILabel.Effect.None, 0xff484848,
                true);

            UILabel lab = lossRatioLab.GetComponent<UILabel>();
            lab.text = string.Format("X{0}", lossRatio);
        }
        showZhxRet(new Vector3(177.75616f, -10.88805f, -1f));
    }

    void showColorfulLotusRet()
    {
        int colorType = ForestPartyManager.instance.m_data.gameRetData.ColorType;
        for (int i = 0; i < 4; ++i)
        {
            int aniType = i + 1;
            // Bet items are laid out four animals per colour, so the index is
            // (colorType-1)*4+(aniType-1). With colorType 2, the four tiles read items 4 to 7.
            int lossRatio = ForestPartyManager.instance.m_data.GetLossRatio((ForestPartyData.BetItem_E)((colorType - 1) * 4 + (aniType - 1)));

            GameObject retPanel = NGUIComponentFactory.createPanel(m_retPanel, "panel" + i.ToString(),
                new Vector3(-227.19383f + i * 115.7f, -10.88805f, -1), false);

            string spriteName = ForestPartyMisc.GetRetColorSpriteById(colorType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "ColorType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            spriteName = ForestPartyMisc.GetRetAnimalHeadSprName(aniType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "AnimalType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            GameObject lossRatioLab = NGUIComponentFactory.createLabel(retPanel, "lossRatioLab", GlobalFont.font,
                new Vector3(35.10017f, -36.50396f, -1), 0, UIWidget.Pivot.Center, 40, 0xffffff00, UILabel.Effect.None, 0xff484848,
                true);

            UILabel lab = lossRatioLab.GetComponent<UILabel>();
            lab.text = string.Format("X{0}", lossRatio);
        }

        showZhxRet(new Vector3(235.60617f, -10.88805f, -1f));
    }

    void showCaptureAllInOneNetRet()
    {
        int animalType = ForestPartyManager.instance.m_data.gameRetData.AnimalType;
        // Values above 4 are clamped because the index formula gives each colour only four animal
        // slots. Without the clamp, animalType 5 with colour 1 would give index 4, which is colour
        // 2's first animal.
        if (animalType > 4)
        {
            animalType = 4;
            Debug.LogError("wrong animal id.");
        }
        for (int i = 0; i < 3; ++i)
        {
            int colorType = i + 1;
            int lossRatio = ForestPartyManager.instance.m_data.GetLossRatio((ForestPartyData.BetItem_E)((colorType - 1)
                * 4 + (animalType - 1)));

            GameObject retPanel = NGUIComponentFactory.createPanel(m_retPanel, "panel" + i.ToString(),
                new Vector3(-169.34383f + i * 115.7f, -10.88805f, -1), false);

            string spriteName = ForestPartyMisc.GetRetColorSpriteById(colorType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "ColorType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            spriteName = ForestPartyMisc.GetRetAnimalHeadSprName(animalType);
            NGUIComponentFactory.createSprite<UISprite>(retPanel, "AnimalType", m_fpAtlas, spriteName,
                new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

            GameObject lossRatioLab = NGUIComponentFactory.createLabel(retPanel, "lossRatioLab", GlobalFont.font,
                new Vector3(35.10017f, -36.50396f, -1), 0, UIWidget.Pivot.Center, 40, 0xffffff00, UILabel.Effect.None, 0xff484848,
                true);

            UILabel lab = lossRatioLab.GetComponent<UILabel>();
            lab.text = string.Format("X{0}", lossRatio);
        }

        showZhxRet(new Vector3(177.75616f, -10.88805f, -1f));
    }

    void showZhxRet(Vector3 panelPos)
    {
        GameObject badPanel = NGUIComponentFactory.createPanel(m_retPanel, "zhxPanel",
                panelPos, false);
        // These defaults apply when BookMakerState matches none of the three cases, so the tile
        // then shows the BookmakerWin ratio.
        ForestPartyData.BetItem_E bopeiType = ForestPartyData.BetItem_E.BookmakerWin;
        string spriteName = string.Empty;
        switch (ForestPartyManager.instance.m_data.gameRetData.BookMakerState)
        {
            case (int)FpGameRetData.BookMakerState_E.Win:
                spriteName = "retRed";
                bopeiType = ForestPartyData.BetItem_E.BookmakerWin;
                break;
            case (int)FpGameRetData.BookMakerState_E.DeadHeat:
                spriteName = "retGreen";
                bopeiType = ForestPartyData.BetItem_E.DeadHeat;
                break;
            case (int)FpGameRetData.BookMakerState_E.Lost:
                spriteName = "retYellow";
                bopeiType = ForestPartyData.BetItem_E.BookmakerLost;
                break;
        }
        NGUIComponentFactory.createSprite<UISprite>(badPanel, "ColorType", m_fpAtlas, spriteName,
            new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        spriteName = ForestPartyMisc.GetBookMakerStateSpriteName(ForestPartyManager.instance.m_data.gameRetData.BookMakerState);
        NGUIComponentFactory.createSprite<UISprite>(badPanel, "BmsType", m_fpAtlas, spriteName,
            new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        int lossRatio = ForestPartyManager.instance.m_data.GetLossRatio(bopeiType);
        GameObject lossRatioLab = NGUIComponentFactory.createLabel(badPanel, "BmslossRatioLab", GlobalFont.font,
            new Vector3(35.10017f, -36.50396f, -1), 0, UIWidget.Pivot.Center, 40, 0xffffff00, UILabel.Effect.None, 0xff484848,
            true);

        UILabel lab = lossRatioLab.GetComponent<UILabel>();
        lab.text = string.Format("X{0}", lossRatio);
    }

    void showBonus()
    {
        NGUIComponentFactory.createSprite<UISprite>(m_retPanel, "scorelab", m_fpAtlas,
            "scoreText", new Vector3(-103.8002f, -149.4722f, 0), UIWidget.Pivot.Center, true);

        int fpBonus = ForestPartyManager.instance.m_data.gameRetData.fpBonus;
        // Digits are drawn least significant first, from the right. Digit i goes at startPosX
        // minus 30*i, so the leftmost digit always lands at -25. For 472: three digits, startPosX
        // is 35, so 2 is drawn at 35, 7 at 5 and 4 at -25.
        int bonusWidth = MathUtils.GetNumDigits(fpBonus);
        int numWidth = 30;
        float startPosX = -25.0f + numWidth * (bonusWidth - 1);
        for (int i = 0; i < bonusWidth; ++i)
        {
            int num = fpBonus % 10;
            NGUIComponentFactory.createSprite<UISprite>(m_retPanel, "num" + i.ToString(), m_fpAtlas,
                "get" + num.ToString(), new Vector3(37f, 50, 1), new Vector3(startPosX - numWidth * i, -149.4722f, 0),
                UIWidget.Pivot.Center, false);
            fpBonus /= 10;
        }
    }

    public void Update()
    {
        m_runTime += Time.deltaTime;
        // After the time passes, this keeps calling finished every frame. The null check inside
        // finished keeps the camera animation and the Destroy from repeating.
        if (m_runTime >= DurationTime)
        {
            finished();
        }
    }

    public void UpdateSelfAdaptingSR()
    {
        // Scaling may be requested before Start or after finished, when there is no popup to
        // scale.
        if (m_retPanel == null) return;
        if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
        {
            m_retPanel.transform.localScale = new Vector3(1, 1.0940171f, 1);
        }
        else
        {
            m_retPanel.transform.localScale = Vector3.one;
        }
    }

    public bool IsFinished()
    {
        return m_isFinished;
    }

    public void ForceStop()
    {
        finished();
    }

    void finished()
    {
        m_isFinished = true;
        if (m_retPanel != null)
        {
            // Runs only while a popup exists, so a ForceStop after a timed finish does not replay
            // the camera animation.
            GameKernalObjects.s_forestPartyCamera.animation.Play("ForestParty_camera_c", PlayMode.StopAll);
            GameObject.Destroy(m_retPanel);
            m_retPanel = null;
        }
    }
}
