/*
 * Shows the local player's name, gold and crystal, and a grid of bet totals, in a side panel. The
 * constructor builds every label first and only then registers as a game-info subscriber and hooks
 * onBetChanged, because both handlers write into those labels. gameInfoChanged refreshes the
 * player labels, but only for the local chair. OnBetInfoChanged ignores its arguments and rereads
 * every total, so any single bet change redraws the whole grid. UpdateSelfAdaptingSR stretches the
 * panel for one screen mode and resets it otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class FpGameInfoPanel : IGameInfoSubscriber
{
    UILabel m_playerName;
    UILabel m_crystalLab;
    UILabel m_goldCoinLab;
    GameObject m_gameInfoPanel;

    UIAtlas m_forestPartyAtlas;
    UIAtlas m_foundationAtlas;

    /// <summary>
    /// Holds the grid's numeric labels in creation order, row loop outer and column loop inner, so
    /// label r*4+c sits at list index r*4+c. OnBetInfoChanged depends on this order to match totals
    /// to labels.
    /// </summary>
    List<UILabel> m_labList;

    public FpGameInfoPanel(GameObject parentPanel)
    {
        m_labList = new List<UILabel>();
        m_foundationAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.Foundation);
        m_forestPartyAtlas = SpriteAtlasManager.instance.getAtlas((int)SpriteAtlasID_E.ForestParty);

        m_gameInfoPanel = NGUIComponentFactory.createPanel(parentPanel, "gameInfoPanel", new Vector3(400.4207f, -7.581598f, 3), false);
        CreateGameInfoPanel();
        CreateBetInfoPanel();
        GameStatics.instance.addGameInfoSubscriber(this);
        ForestPartyManager.instance.m_data.onBetChanged += OnBetInfoChanged;
    }

    public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param)
    {
        switch (typCode)
        {
            case GameInfoChangeTypeCode.PlayerCome:
                // The cast happens before the chair check, so param must be a tagUserData for
                // every PlayerCome, not only the local player's.
                GlobalDef.tagUserData data = (GlobalDef.tagUserData)param;
                if (chairID == GameStatics.instance.mechairID)
                {
                    m_goldCoinLab.text = data.lGoldCoin.ToString();
                    m_crystalLab.text = data.lCrystal.ToString();
                    m_playerName.text = data.szNickName.ToString();
                }
                break;
            case GameInfoChangeTypeCode.PlayerScoreChanged:
                if (chairID == GameStatics.instance.mechairID)
                {
                    // This branch also refreshes gold and crystal but leaves the name unchanged.
                    GlobalDef.tagUserScore score = (GlobalDef.tagUserScore)param;
                    m_goldCoinLab.text = score.lGoldCoin.ToString();
                    m_crystalLab.text = score.lCrystal.ToString();
                }
                break;
        }
    }

    public void OnBetInfoChanged(ForestPartyData.BetItem_E type,int val)
    {
        // The loop runs to 15, but the break stops it at the label count, which is 12. Totals at
        // indexes 12 to 14 are never shown. Integer division by 10000 drops the remainder: a total
        // of 25000 shows as 2, and 9999 shows as 0.
        int[] infoList = ForestPartyManager.instance.m_data.GetBetsTotal();
        
        for (int i = 0; i < 15; ++i)
        {
            if (i >= m_labList.Count)
                break;
            int num = infoList[i] / 10000;
            m_labList[i].text = num.ToString();
        }
    }

    public void UpdateSelfAdaptingSR()
    {
        // Only the vertical axis is stretched in this mode. Every other mode resets the scale to
        // one, which undoes the stretch when the mode is switched back.
        if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
        {
            m_gameInfoPanel.transform.localScale = new Vector3(1, 1.0940171f, 1);
        }
        else
        {
            m_gameInfoPanel.transform.localScale = Vector3.one;
        }
    }

    void CreateGameInfoPanel()
    {
        GameObject obj = null;
        NGUIComponentFactory.createSprite<UISprite>(m_gameInfoPanel, "historyLine", m_forestPartyAtlas, 
            "historyLine", new Vector3(7, 403, 1), new Vector3(-910.205f, 63.14494f, 3), UIWidget.Pivot.Center, false);
        NGUIComponentFactory.createSprite<UISprite>(m_gameInfoPanel, "InfoLine", m_forestPartyAtlas,
            "infoLine", new Vector3(9, 406, 1), new Vector3(-123.2714f, 62.3377f, 3), UIWidget.Pivot.Center, false);
        NGUIComponentFactory.createSprite<UISprite>(m_gameInfoPanel, "infoBg", m_forestPartyAtlas,
            "infoBg", new Vector3(230, 702, 1), new Vector3(-5.615936f, 6.777588f, 3), UIWidget.Pivot.Center, false);
        NGUIComponentFactory.createSprite<UISprite>(m_gameInfoPanel, "header", m_foundationAtlas,
            "coon", new Vector3(-82.59598f, 287.6317f, 1), UIWidget.Pivot.Center, true);
        obj = NGUIComponentFactory.createImageButton(m_gameInfoPanel, "backToCpBtn",
            m_forestPartyAtlas, "backToCpBtn1", "backToCpBtn2", "backToCpBtn3",
            new Vector3(80, 23, 1), new Vector3(44.76822f, 337.4097f, 0), null, null, true);
        // Clicking the back button calls ForestPartyManager.Exit directly; the panel does no
        // cleanup of its own.
        ButtonBaseBehaviour_mono btn = obj.AddComponent<ButtonBaseBehaviour_mono>();
        btn.clickHander = delegate(GameObject target)
            {
                ForestPartyManager.instance.Exit();
            };

        m_playerName = NGUIComponentFactory.createLabel(m_gameInfoPanel, "playerName", GlobalFont.font,
            new Vector3(45.67112f, 309.6545f, 1), 0, UIWidget.Pivot.Center, 17, 0xffffffff, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();

        // The local player or its userData may be missing. In that case the three labels keep
        // their default text until a PlayerCome or PlayerScoreChanged event arrives for the local
        // chair.
        PlayerInfo local = GameStatics.instance.getLocalPlayer();
        if (local != null && local.userData != null)
        {
            m_playerName.text = local.userData.szNickName;
        }

        m_goldCoinLab = NGUIComponentFactory.createLabel(m_gameInfoPanel, "goldCoin", GlobalFont.font,
            new Vector3(45.6712f, 287.1905f, 1), 0, UIWidget.Pivot.Center,
            17, 0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        if (local != null && local.userData != null)
        {
            m_goldCoinLab.text = local.userData.lGoldCoin.ToString();
        }

        m_crystalLab = NGUIComponentFactory.createLabel(m_gameInfoPanel, "crystalLab", GlobalFont.font,
            new Vector3(45.6712f, 265.3663f, 1), 0, UIWidget.Pivot.Center,
            17, 0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        if (local != null && local.userData != null)
        {
            m_crystalLab.text = local.userData.lCrystal.ToString();
        }
    }

    void CreateBetInfoPanel()
    {
        GameObject betInfoPanel = NGUIComponentFactory.createPanel(m_gameInfoPanel, "betInfo", new Vector3(-0f, -81.43152f, 0), false);

        // Builds a 3 by 4 grid of cells. r moves a cell 74 units along x and picks the background
        // and frame sprites with id r+1. c moves it 79 units along y and picks the animal head
        // with id c+1. For example, r=1 and c=2 puts the cell at (-4.6, 179) and makes its label
        // list index 6.
        for (int r = 0; r < 3; ++r)
        {
            for (int c = 0; c < 4; ++c)
            {
                GameObject itemPanel = NGUIComponentFactory.createPanel(betInfoPanel, "panel", new Vector3(-78.6f + r * 74, 21 + c * 79, 0), false);

                string underFrameSpriteName = ForestPartyMisc.GetAniBgSpriteById(r + 1);
                NGUIComponentFactory.createSprite<UISprite>(itemPanel, underFrameSpriteName, m_forestPartyAtlas, 
                    underFrameSpriteName, new Vector3(63, 62, 1), new Vector3(0, 0, 1), UIWidget.Pivot.Center, false);

                underFrameSpriteName = ForestPartyMisc.GetUnderFrameSpriteName(r+1);
                NGUIComponentFactory.createSprite<UISprite>(itemPanel, underFrameSpriteName, m_forestPartyAtlas,
                    underFrameSpriteName, new Vector3(74, 29, 0), new Vector3(0, -35.5999f, 1), UIWidget.Pivot.Center, false);

                underFrameSpriteName = ForestPartyMisc.GetAnimalHeadSpriteName(c+1);
                NGUIComponentFactory.createSprite<UISprite>(itemPanel, underFrameSpriteName, m_foundationAtlas,
                    underFrameSpriteName, new Vector3(40, 41, 1), new Vector3(0, 0, 0), UIWidget.Pivot.Center, false);

                GameObject numLabel = NGUIComponentFactory.createLabel(itemPanel, "numLab", GlobalFont.font,
                    new Vector3(0, -35.5999f, 0), 0, UIWidget.Pivot.Center, 20, 0xffffffff, UILabel.Effect.None, 0xff484848,
                    true);

                UILabel lab = numLabel.GetComponent<UILabel>();
                // Each cell shows 0 until the first onBetChanged event redraws the grid.
                lab.text = "0";
                m_labList.Add(lab);
            }
        }
    }
}
