/*
 * Builds and drives the Forest Party game screen. It creates top, bottom and center anchored
 * panels and hangs the bet, timer, bonus, result-wheel, history and other sub-panels from them. A
 * State_E value set through ChangeState decides which panels start, stop or record results. Update
 * then ticks the panels that belong to the current state, plus a few that run every frame.
 * ShowResult ends on its own: once the wheel reports it has finished, Update drops the state back
 * to Null. Helper methods add short-lived overlays such as the three-auto-fire number animation,
 * flashing effects, the close tip and the first-run guide.
 */
using UnityEngine;
using System;
public class ForestPartyGUIMgr : MonoBehaviour
{
    public enum State_E
    {
        Null,
        Start,      //开始状态
        Playing,    //押注后
        Stop,       //游戏中
        ShowResult, //显示游戏结果状态
    }

    /// <summary>
    /// Current round phase. ChangeState sets it; Update also resets it to Null when the result
    /// wheel finishes.
    /// </summary>
    State_E m_state;
    /// <summary>
    /// Filled on the first call to setForestPartyVisibility from every UIAnchor under this object,
    /// then reused.
    /// </summary>
    private UIAnchor[] m_anchorArray;

    //几个必须的Panel
    GameObject m_topPanel;
    GameObject m_bottomPanel;
    GameObject m_centerPanel;
    /// <summary>
    /// Holds the current three-auto-fire number animation so ShowTafNumAni and the Stop state can
    /// destroy it before it is replaced or after the round.
    /// </summary>
    GameObject m_tafAnigo;
    GameObject m_waitForGameTips;
    GameObject m_closeTip;

    //必须的基础界面
    FpBetPanel m_betPanel;
    FpZxhPanel m_zxhPanel;
    FpBonusPanel m_bonusPanel;
    FpGameInfoPanel m_gameInfoPanel;
    FpHistoryResultPanel m_historyRetPanel;
    FpGameRetPanel m_gameRetPanel;
    FpStartShowPanel m_startShowPanel;
    FpAutoExitPanel m_autoExitPanel;
    FpHelpPanel m_helpPanel;
    GameObject m_firstTips;

    public FpTimePanel m_timePanel;

    /// <summary>
    /// Re-entering the current state only logs an error, so no panel is restarted twice. gameDelay
    /// is read only by the Start branch, where it goes to the time panel.
    /// </summary>
    public void ChangeState(State_E state,int gameDelay=0)
    {
        if (m_state == state)
        {
            Debug.LogError("Change The Same State.");
            return;
        }

        m_state = state;

        switch (m_state)
        {
            case State_E.Null:
                break;
            case State_E.Start:
                // The waiting tip is created in Awake only when the game data is enabled, and it
                // is removed at the first round start.
                if (m_waitForGameTips != null)
                {
                    UnityEngine.GameObject.Destroy(m_waitForGameTips); 
                }
                
                //游戏刚刚开始，强制结束之前的转盘显示
                if ((m_gameRetPanel != null) && !m_gameRetPanel.IsFinished() )
                {
                    m_gameRetPanel.ForceStop();
                }  

                if (m_timePanel != null)
                {
                        m_timePanel.Start(gameDelay);
                }

                if (m_betPanel != null)
                {
                   
                    m_betPanel.Start();
                }
                if (m_bonusPanel != null)
                {
                    m_bonusPanel.ReStart();
                }


                break;
            case State_E.Playing:
                {
                    //结束后直接开始的化就不倒计时了  
                    if ((m_timePanel != null) && !m_timePanel.IsFinished() )
                    {
                        m_timePanel.ForceStop();
                    }

                    // A three-auto-fire ID of 1 or more skips both the zxh panel and the
                    // start-show panel for this round. The time panel is still force-stopped.
                    if ((m_zxhPanel != null) && (ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID() < 1))
                    {
                        m_zxhPanel.Start();
                    }

                    if ((m_startShowPanel != null) && (ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID() < 1))
                    {
                        m_startShowPanel.Start();
                    }
                   
                }
              
                break;
            case State_E.Stop:
                {
                    // ResultType is stored as a number and cast to FpResult_E. Only Jackpot and
                    // ThreeAutoFire get extra handling here.
                    FpGameRetData.FpResult_E result = (FpGameRetData.FpResult_E)
                        ForestPartyManager.instance.m_data.gameRetData.ResultType;

                    //以后如果有别的游戏结果，则在这里添加
                    if (result == FpGameRetData.FpResult_E.Jackpot)
                    {
                        m_bonusPanel.Stop(ForestPartyManager.instance.m_data.gameRetData.Jackpot);

                        if (m_bonusPanel != null)
                        {
                           m_bonusPanel.activeJackpotTips(true);
                        }
                    }
                    else if (result == FpGameRetData.FpResult_E.ThreeAutoFire)
                    {

                        if (m_historyRetPanel != null)
                        {
                            // Animal and color are looked up by the current three-auto-fire ID,
                            // and that same ID goes into the history entry.
                            int animalType = ForestPartyManager.instance.m_data.gameRetData.GetAniType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID());
                            int colorType = ForestPartyManager.instance.m_data.gameRetData.GetColorType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID());

                            m_historyRetPanel.AddOneTAFRet(m_topPanel, animalType, colorType,
                                ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID());
                        }
                    }

                    // Any three-auto-fire number animation left from ShowTafNumAni is removed once
                    // the round stops.
                    if (m_tafAnigo != null)
                    {
                        GameObject.Destroy(m_tafAnigo);
                    }

                    if (m_betPanel != null)
                    {
                        // Runs for every result type, after the result-specific handling.
                        m_betPanel.highlightCurItem();
                    }
                }

                break;
            case State_E.ShowResult:
                {
                    FpGameRetData.FpResult_E result = (FpGameRetData.FpResult_E)
                        ForestPartyManager.instance.m_data.gameRetData.ResultType;

                    // Undoes what the Stop state showed: the three-auto-fire history panel or the
                    // jackpot tip.
                    if (result == FpGameRetData.FpResult_E.ThreeAutoFire)
                    {
                        if (m_historyRetPanel != null)
                        {
                            m_historyRetPanel.DestroyTafRetPanel();
                        }
                    }
                    else if(result==FpGameRetData.FpResult_E.Jackpot)
                    {
                        if (m_bonusPanel != null)
                        {
                            m_bonusPanel.activeJackpotTips(false);
                        }
                    }

                    //开始转动动画
                    if (m_gameRetPanel != null)
                    {
                        // Starting the wheel here lets Update tick it until IsFinished turns true.
                        // The result is recorded in the history only inside this block, together
                        // with the wheel start.
                        m_gameRetPanel.Start();

                        m_historyRetPanel.Add(ForestPartyManager.instance.m_data.gameRetData.AnimalType,
                            ForestPartyManager.instance.m_data.gameRetData.ColorType,
                            ForestPartyManager.instance.m_data.gameRetData.BookMakerState);
                    }

                }
                break;

        }
    }

    /// <summary>
    /// Ids 0, 1 and 2 pick atlases 243, 242 and 241. Any id of 3 or more removes the old animation
    /// and shows nothing.
    /// </summary>
    public void ShowTafNumAni(int id)
    {
        if (m_tafAnigo != null)
        {
            GameObject.Destroy(m_tafAnigo);
        }

        if (id >= 3 )
            return;

        UIAtlas atlas = null;
        switch (id)
        {
            case 0:
                atlas = SpriteAtlasManager.instance.getAtlas(243);
                break;
            case 1:
                atlas = SpriteAtlasManager.instance.getAtlas(242);
                break;
            case 2:
                atlas = SpriteAtlasManager.instance.getAtlas(241);
                break;
        }

        m_tafAnigo = NGUIComponentFactory.createSpriteAni(m_centerPanel, "01", new Vector3(102, 107, 1f),
            new Vector3(-113.7240f, 174.748f, 3), atlas, 6, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);

    }

    /// <summary>
    /// Plays three copies of the atlas-244 animation at fixed spots on the center panel. Each copy
    /// is destroyed after one second, so no reference is kept.
    /// </summary>
    public void ShowFlashingAni()
    {
        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(244);
        GameObject go = NGUIComponentFactory.createSpriteAni(m_centerPanel, "01", new Vector3(171.2f, 336, 1f),
            new Vector3(-212.9282f, 228.1101f, 3), atlas, 7, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
        GameObject.Destroy(go, 1f);
        go = NGUIComponentFactory.createSpriteAni(m_centerPanel, "01", new Vector3(214, 420, 1f), 
            new Vector3(-103.1800f, 150.6879f, 3), atlas, 7, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
        GameObject.Destroy(go, 1f);
        go = NGUIComponentFactory.createSpriteAni(m_centerPanel, "01", new Vector3(171.2f, 336, 1f),
            new Vector3(12.52602f, 235.3701f, 3), atlas, 7, true, UIWidget.Pivot.Center, false, UISpriteAnimation.AniMode.Sequence);
        GameObject.Destroy(go, 1f);

    }

    /// <summary>
    /// All anchors are turned off first so they cannot reposition the object. Showing resets the
    /// local position to the origin and turns the anchors back on. Hiding moves the object to z =
    /// 1000 with the anchors left off.
    /// </summary>
    public void setForestPartyVisibility(bool visible)
    {
        if (m_anchorArray == null)
        {
            m_anchorArray = this.gameObject.GetComponentsInChildren<UIAnchor>();
        }

        UnityUtils.SetAnchorArrayEnable(m_anchorArray, false);
      
        if (visible)
        {
            this.gameObject.transform.localPosition=new Vector3(0, 0, 0);
            UnityUtils.SetAnchorArrayEnable(m_anchorArray, true);
        }
        else
        {
            this.gameObject.transform.localPosition = new Vector3(0, 0, 1000f);
        }
    }

    /// <summary>
    /// Returns early while a close tip exists, so only one is built at a time.
    /// </summary>
    public void ShowCloseTips()
    {
        if (m_closeTip != null)
        {
            return;
        }

        m_closeTip = NGUIComponentFactory.createPanel(m_centerPanel, "closePanel", new Vector3(-110.916f, 61.77597f, 0f),
            false);

        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
        NGUIComponentFactory.createSprite<UISprite>(m_closeTip,
          "updateWin", atlas, "updateWin", new Vector3(320, 178, 1f),
          new Vector3(0, 0, 0f),
          UIWidget.Pivot.Center, false);
        NGUIComponentFactory.createSprite<UISprite>(m_closeTip,
            "tips", atlas, "tips", new Vector3(57, 26, 1f),
            new Vector3(0, 71.96777f, -1f),
            UIWidget.Pivot.Center, false);


        GameObject labelObj = NGUIComponentFactory.createLabel(m_closeTip, "text",
                                   GlobalFont.font, new Vector3(0, 0, -1f), 0,
                                   UIWidget.Pivot.Center, 22, 0xffffff00, UILabel.Effect.None,
                                   0xff484848, true);
        // The label text comes from resource string 93.
        labelObj.GetComponent<UILabel>().text = I18NReposite.instance.getResString(93);

    }

    public void hideCloseTips()
    {
        if (m_closeTip != null)
        {
            GameObject.Destroy(m_closeTip);
        }
    }

    /// <summary>
    /// Only one guide is built; Update destroys it on the first key press.
    /// </summary>
    public void ShowFirstTips()
    {
        if (m_firstTips == null)
        {
            m_firstTips = NGUIComponentFactory.createPanel(m_bottomPanel, "firstTipsPanel", new Vector3(0, 0, -10), false);
            UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(107);

            // The background is 1024x702 by default, or 1024x1024 in the FULL_SCREEN_1024_768
            // screen mode.
            Vector3 size = new Vector3(1024, 702, 1f);
            if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
            {
                size = new Vector3(1024, 1024, 1f);
            }

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
               "bg", atlas, "getbg", size,
                new Vector3(0, 351, 0f),
                UIWidget.Pivot.Center, false);

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
                "betFrame", atlas, "betFrame", new Vector3(615, 159, 1f),
                new Vector3(-206.3881f, 77.22046f, 0F),
                UIWidget.Pivot.Center, false);

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
                "clickStartGame", atlas, "clickStartGame", new Vector3(226, 33, 1f),
                new Vector3(-119.34f, 459.1078f, 0F),
                UIWidget.Pivot.Center, false);

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
                "choseChip", atlas, "choseChip", new Vector3(329, 147, 1f),
                new Vector3(-276.5881f, 247.105f, 0f),
                UIWidget.Pivot.Center, false);

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
                "chipFrame", atlas, "chipFrame", new Vector3(251, 63, 1f),
                new Vector3(-178.308f,176.9048f, 0f),
                UIWidget.Pivot.Center, false);

            NGUIComponentFactory.createSprite<UISprite>(m_firstTips,
                "betArea", atlas, "betArea", new Vector3(436, 227, 1f),
                new Vector3(247.1042f, 174.097f, 0F),
                UIWidget.Pivot.Center, false);

        }



    }

    /// <summary>
    /// The three anchored panels must exist before the tips and sub-panels are created, because
    /// those take them as parents. The waiting tip goes on m_centerPanel, the first-run guide on
    /// m_bottomPanel.
    /// </summary>
    void Awake()
    {
        m_state = State_E.Null;

        CreateTopPanel();
        CreateBottomPanel();
        CreateCenterPanel();
        createWaitForGameTips(); //"正在等待游戏开始"

        // The first-run guide appears only while this config flag is set. Update clears it once
        // the player dismisses the guide.
        if (TipsConfig.instance.mFpFirstTips)
        {
            ShowFirstTips();
        }

        m_zxhPanel = new FpZxhPanel(m_topPanel);
        m_betPanel = new FpBetPanel(m_bottomPanel,this);
        m_timePanel = new FpTimePanel(m_centerPanel);
        m_bonusPanel = new FpBonusPanel(m_topPanel);
        m_gameRetPanel = new FpGameRetPanel(m_centerPanel);
        m_gameInfoPanel = new FpGameInfoPanel(m_centerPanel);
        m_autoExitPanel = new FpAutoExitPanel(m_centerPanel);
        m_startShowPanel = new FpStartShowPanel(m_centerPanel);
        m_historyRetPanel = new FpHistoryResultPanel(m_topPanel);

        // The help panel is parented to whatever object named "gameInfoPanel" is found in the
        // scene, not to one of the panels built here.
        GameObject centerPanel = GameObject.Find("gameInfoPanel");
        m_helpPanel = new FpHelpPanel(centerPanel);
    }

    /// <summary>
    /// Each Create*Panel method builds a panel under this object and anchors it to a side of the
    /// NGUI camera: top, bottom or center.
    /// </summary>
    void CreateTopPanel()
    {
        m_topPanel = NGUIComponentFactory.createPanel(this.gameObject, "topPanel", new Vector3(0, 0, 0), true);
        UIAnchor componet = m_topPanel.AddComponent<UIAnchor>();
        componet.uiCamera = GameKernalObjects.s_nguiCamera;
        componet.side = UIAnchor.Side.Top;
    }

    void CreateBottomPanel()
    {
        m_bottomPanel = NGUIComponentFactory.createPanel(this.gameObject, "bottomPanel", new Vector3(0, 0, 0), true);
        UIAnchor componet = m_bottomPanel.AddComponent<UIAnchor>();
        componet.uiCamera = GameKernalObjects.s_nguiCamera;
        componet.side = UIAnchor.Side.Bottom;
    }

    void CreateCenterPanel()
    {

        m_centerPanel = NGUIComponentFactory.createPanel(this.gameObject, "centerPanel", new Vector3(0, 0, 0), true);
        UIAnchor componet = m_centerPanel.AddComponent<UIAnchor>();
        componet.uiCamera = GameKernalObjects.s_nguiCamera;
        componet.side = UIAnchor.Side.Center;
    }
    
    // Update is called once per frame
    void Update()
    {

        // Any key press dismisses the first-run guide and clears the config flag so later Awake
        // calls skip it.
        if (Input.anyKey&&m_firstTips!=null)
        {
            TipsConfig.instance.mFpFirstTips = false;

            UnityEngine.GameObject.Destroy(m_firstTips);
        }

        // Per-state ticking: Start runs the countdown, Playing runs the zxh and start-show panels,
        // ShowResult runs the wheel.
        if (m_state == State_E.Start)
        {
            if (m_timePanel != null)
            {
                m_timePanel.Update();
            }
        }
        else if (m_state == State_E.Playing)
        {
            if (m_zxhPanel != null)
            {
                m_zxhPanel.Update();
            }

            if (m_startShowPanel != null)
            {
                m_startShowPanel.Update();
            }
        }
        else if (m_state == State_E.ShowResult)
        {
            //转轴是否停止了
            if (!m_gameRetPanel.IsFinished())
            {
                m_gameRetPanel.Update();
            }
            else
            {
                //不再进行任何更新做任何更新了
                m_state = State_E.Null;
            }
        }

        // The panels below are updated every frame, whatever the state.
        if (m_gameInfoPanel != null)
        {
            m_gameInfoPanel.UpdateSelfAdaptingSR();
        }

        if (m_gameRetPanel != null)
        {
            m_gameRetPanel.UpdateSelfAdaptingSR();
        }

        if (m_bonusPanel != null)
        {
            m_bonusPanel.Update();
        }

        if (m_autoExitPanel != null)
        {
            m_autoExitPanel.Update();
        }

        if (m_betPanel != null)
        {
            m_betPanel.Update();
        }

    }

    /// <summary>
    /// Does nothing when the game data is not enabled, which leaves m_waitForGameTips null.
    /// </summary>
    private void createWaitForGameTips()
    {
        if (ForestPartyManager.instance.m_data.isEnable)
        {
            UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(107);
            m_waitForGameTips = NGUIComponentFactory.createSprite<UISprite>(m_centerPanel,
              "waitforGameTips", atlas, "waitforGameTips", new Vector3(-101.088f, 63.17996f, 0f),
              UIWidget.Pivot.Center, true);

        }
    }

    private void showGameTimeTips()
    {
        if (ForestPartyManager.instance.m_data.isEnable)
        {
            GameObject sth = NGUIComponentFactory.createLabel(m_centerPanel, "gameTimeLab",
                                  GlobalFont.font, new Vector3(-112.32f, -5.615957f, 0), 0,
                                  UIWidget.Pivot.Center, 24, 0xffffff00, UILabel.Effect.None,
                                  0xff484848, true);
            UILabel sa = sth.GetComponent<UILabel>();

            DateTime dt1 = DateTime.Now;
            string hour = dt1.Hour.ToString();
            // Builds an HHMM integer with the minute zero-padded and the hour not. For example,
            // 16:55 gives "16"+"55" = 1655, and 9:05 gives "9"+"05" = 905.
            string min = dt1.Minute >= 10 ? dt1.Minute.ToString() :
                                            string.Format("0{0}", dt1.Minute);
            int time = int.Parse(string.Format("{0}{1}", hour, min));
      
            // Only times from 16:51 to 17:00 inclusive (1651 to 1700) pick resource string 92; all
            // other times pick 91.
            if ((1650 < time) && (time <= 1700))
            {
                sa.text = I18NReposite.instance.getResString(92);
            }
            else
            {
                sa.text = I18NReposite.instance.getResString(91);
            }
        
            // Destroys the UILabel component, not its GameObject, after 8 seconds.
            GameObject.Destroy(sa, 8);
        }
    }
}
