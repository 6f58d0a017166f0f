/*
 * Shows and removes the game-wide HUD pop-ups that sit outside any one window: a stop-firing
 * banner that also sets WeaponManager.StopFire, level-up effects, jackpot highlights, the quit and
 * buy-coin dialogs, rank-unlock windows, cursor textures and a blinking chat button. Awake
 * registers the single instance and builds the stop-firing sprite in advance. Start sets the
 * cursor and starts the chat blink. Most other pop-ups are built on demand through
 * NGUIComponentFactory and removed by timed Destroy calls, tween finish callbacks or button click
 * delegates, and dialogs pair GameLogicUtil.AddMouse with ReleaseMouse. ShowLevelUp can wait for
 * its atlas: if resource 2019 is not loaded yet, it starts a load with this object as subscriber,
 * and onLoadEnd calls it again.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 这些功能非特殊的功能 不属于任何GUI 或者 这些功能在游戏中始终存在
/// </summary>
public class MiscGUITips : MonoBehaviour, IResourceLoadSubscriber
{
    /// <summary>
    /// Assigned in Awake, so the instance property returns null until then and afterwards returns
    /// whichever instance woke last.
    /// </summary>
    static MiscGUITips s_instance = null;

    /// <summary>
    /// Built once in Awake and kept inactive until ShowStopFire. Its activeSelf flag is the only
    /// record of whether the banner is showing.
    /// </summary>
    GameObject m_stopFire = null;
    /// <summary>
    /// One tween is reused for both directions: ShowStopFire sets it to 0→1 and HideStopFire sets
    /// it to 1→0, each time before calling Reset and Play.
    /// </summary>
    TweenAlpha m_stopFireTween = null;

    /// <summary>
    /// Set again on every ShowDesktopInit call. The waitToStopDesktopInit coroutine reads the field
    /// when its wait ends, not when it starts.
    /// </summary>
    private GameObject m_desktopInit = null;

    private GameObject m_levelUpText = null;
    private GameObject m_levelUpBg = null;

    /// <summary>
    /// Both atlases are fetched by id in Awake. The foundation atlas supplies most of the sprites
    /// created here, and the misc atlas supplies the rank-unlock window.
    /// </summary>
    private UIAtlas m_foundationUIAtlas;
    private UIAtlas m_miscUIAtlas;

    /// <summary>
    /// Loaded on the first SetGameCursor call and reused after that. SetNormalCursor reads it
    /// without loading it.
    /// </summary>
    private Texture2D m_cursorTex;
    /// <summary>
    /// Loaded on the first SetLotteryCursor call and cached in the same way as m_cursorTex.
    /// </summary>
    private Texture2D m_lotteryCursorTex;

    /// <summary>
    /// Non-null means the quit dialog is open. The button handlers destroy the panel without
    /// clearing this field, but Unity's overloaded null comparison makes a destroyed object compare
    /// equal to null, so the checks still read it correctly.
    /// </summary>
    private GameObject m_exitGamePanel = null;
    /// <summary>
    /// Holds only the latest rank-unlock window. Building a new one destroys the old one first, and
    /// its confirm button destroys it.
    /// </summary>
    private GameObject m_rankLimitWindow = null;
    /// <summary>
    /// Created each time SetLayCoinTipsVisibility(true) is called and destroyed when it is called
    /// with false.
    /// </summary>
    private GameObject m_layCoinTips = null;
    /// <summary>
    /// Prevents a second synthesis tip panel while one is still open.
    /// </summary>
    private GameObject m_syntheEnableTipPanel = null;
    private GameObject m_enterFpTips = null;
    private GameObject m_curEventTips = null;

    private GameObject m_inviteLetterPanel;
    /// <summary>
    /// ShowBuyCoinTips returns at once while this panel exists, so only one buy-coin dialog is ever
    /// open.
    /// </summary>
    private GameObject m_buyCoinTipsPanel = null;

    /// <summary>
    /// Cleared in Awake. OnApplicationQuit cancels the application quit only while this is false,
    /// so setting it to true lets the next quit go through.
    /// </summary>
    public static bool s_isQuit = false;

    public static MiscGUITips instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// The order matters here: the atlases must be fetched before the stop-firing sprite is created
    /// from the foundation atlas.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
        m_foundationUIAtlas = SpriteAtlasManager.instance.getAtlas(200);
        m_miscUIAtlas = SpriteAtlasManager.instance.getAtlas(105);
        // The sprite is parented to the shared bottom panel at y=160, not to this object. For that
        // reason OnDestroy has to destroy it explicitly.
        m_stopFire = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_bottomPanel, "stop firing", m_foundationUIAtlas, "stop firing",
            new Vector3(0.0f, 160.0f, 1.0f), UIWidget.Pivot.Center, true);

        // The tween is added disabled and the sprite is deactivated, so nothing shows or animates
        // until ShowStopFire resets and plays the tween.
        m_stopFireTween = m_stopFire.AddComponent<TweenAlpha>();
        m_stopFireTween.enabled = false;
        m_stopFire.SetActive(false);

        // A null texture makes the SetGameCursor call in Start load the cursor from resource 112.
        m_cursorTex = null;

        //is quit
        s_isQuit = false;
    }

    // Use this for initialization
    void Start()
    {
        // Called in Start, after every Awake has run, so the resource manager it reads from can be
        // used at this point.
        SetGameCursor();
        //聊天按钮动画
        StartCoroutine("chatBtnAni");
    }

    void Update()
    {
        //退出游戏
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pressing Escape calls QuitGame with false, while the quit dialog's button calls it
            // with true.
            GameLogicUtil.QuitGame(false);
        }
    }

    /// <summary>
    /// Runs when the application is asked to quit. Unless s_isQuit is set or the forest party view
    /// is showing, the quit is cancelled and the dialog is toggled. A second quit request while the
    /// dialog is open therefore closes it. If the player has turned the tip off or has no bullets
    /// left, the toggle calls QuitGame(true) directly instead.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (!s_isQuit && !ForestPartyManager.instance.IsShow)
        {
            Application.CancelQuit();
            toggleExitGameMsgBox();
        }
    }

    /// <summary>
    /// StopFire is set on every call, even when the banner is already showing; the early return
    /// only avoids restarting the fade. A time of 1 second or less, including the default -1, keeps
    /// the banner up until HideStopFire is called. For example, time 3 hides it after 3 s, while
    /// time 0.5 never hides it automatically.
    /// </summary>
    public void ShowStopFire(float time = -1)
    {
        WeaponManager.StopFire = true;

        if (m_stopFire.activeSelf)
            return;

        m_stopFire.SetActive(true);

        m_stopFireTween.from = 0;
        m_stopFireTween.to = 1;
        // Reset rewinds the reused tween to its new from value, so the fade starts at 0 even if
        // the tween was left at 1 by an earlier fade.
        m_stopFireTween.Reset();
        m_stopFireTween.Play(true);

        if (time > 1.0f)
        {
            StartCoroutine(hideStopFire(time));
        }
    }

    IEnumerator hideStopFire(float t)
    {
        yield return new WaitForSeconds(t);
        this.HideStopFire();
    }

    /// <summary>
    /// Clears StopFire first, whether or not the banner is showing. The sprite stays active while
    /// it fades out and is deactivated one second later by waitToStop, so activeSelf stays true
    /// during that second.
    /// </summary>
    public void HideStopFire()
    {
        WeaponManager.StopFire = false;

        if (!m_stopFire.activeSelf)
            return;

        m_stopFireTween.from = 1;
        m_stopFireTween.to = 0;
        m_stopFireTween.Reset();
        m_stopFireTween.Play(true);
        StartCoroutine("waitToStop");
    }

    /// <summary>
    /// Waits one second so the fade-out can be seen before the sprite is deactivated.
    /// </summary>
    IEnumerator waitToStop()
    {
        yield return new WaitForSeconds(1.0f);
        m_stopFire.SetActive(false);
    }

    // 演示字幕
    public void ShowDesktopInit(float time)
    {
        m_desktopInit = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_centerPanel, "desktopInit",
           m_foundationUIAtlas, "desktopInitial", Vector3.zero, UIWidget.Pivot.Center, true);

        StartCoroutine("waitToStopDesktopInit", time);
    }

    // 演示过程中播放字幕
    IEnumerator waitToStopDesktopInit(float time)
    {
        yield return new WaitForSeconds(time);

        // A fresh TweenAlpha fades the sprite from 1 to 0, and Destroy with a 1 s delay removes it
        // after the fade has had time to play.
        TweenAlpha tweenA = m_desktopInit.AddComponent<TweenAlpha>();
        tweenA.from = 1;
        tweenA.to = 0;
        tweenA.Reset();
        tweenA.Play(true);
        Destroy(m_desktopInit, 1.0f);
    }

    /// <summary>
    /// Works in two passes when needed. If resource 2019 is not loaded yet, the method starts the
    /// load, names this object as subscriber and returns; onLoadEnd then calls ShowLevelUp again,
    /// and the resource is found on that call. getResourceItem is called before the null check
    /// because the item is needed to start the load.
    /// </summary>
    public void ShowLevelUp()
    {
        object resAtlas = GameKernalObjects.resourceManager.getResource(2019);
        ResourceItem atlasItem = GameKernalObjects.getResourceItem(2019);
        if (resAtlas == null)
        {
            GameKernalObjects.resourceManager.load(atlasItem, this);
            return;
        }

        UIAtlas levelUpUIAtlas = null;
        GameObject gameObject = null;
        // In packed mode the resource is an AssetBundle whose mainAsset is the prefab. Otherwise
        // the resource is the GameObject itself. Either way the level-up atlas is read from that
        // object's UIAtlas component.
        if (Com.USE_PACK)
        {
            gameObject = (GameObject)((AssetBundle)resAtlas).mainAsset;
        }
        else
        {
            gameObject = (GameObject)resAtlas;
        }
        levelUpUIAtlas = gameObject.GetComponent<UIAtlas>();

        AudioManager.instance.PlayAudio("levelUp.ogg", 0, false, 0.0f, false);

        // The panel is not stored. The tween chain started at the end of this method destroys it,
        // so overlapping level-ups each get their own panel.
        GameObject panel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "LevelUpPanel",
            Vector3.zero, false);

        GameObject levelUpBg = NGUIComponentFactory.createSprite<UISprite>(panel, "levelUpBg", m_foundationUIAtlas, "green_halo",
            new Vector3(-0.0f, -100.0f, 3.0f), UIWidget.Pivot.Center, true);

        // The halo turns once every 5 s. onFinishedTweenAngles restarts the tween each time it
        // ends, so it keeps spinning until the panel is destroyed.
        TweenEulerAngles teLevelUp = levelUpBg.AddComponent<TweenEulerAngles>();
        teLevelUp.from = new Vector3(0.0f, 0.0f, 0.0f);
        teLevelUp.to = new Vector3(0.0f, 0.0f, 360.0f);
        teLevelUp.duration = 5.0f;
        teLevelUp.onFinishedAndDisabled = onFinishedTweenAngles;

        // If the prefab has no UIAtlas, the animated sprite is skipped and only the halo and the
        // scale effect are shown.
        if (levelUpUIAtlas != null)
        {
            NGUIComponentFactory.createSpriteAni(panel, "01", new Vector3(200f, 157f, 1f), new Vector3(0f, -100f, 1f),
                levelUpUIAtlas, 24, true, UIWidget.Pivot.Center, true,
                UISpriteAnimation.AniMode.Sequence);
        }

        // The scale animation has three steps. It grows from 0.5 to 1.5 in 0.5 s, then
        // onFinishedLevelUpAppear0 shrinks it to 1.0 in another 0.5 s, then
        // onFinishedLevelUpAppear1 starts WaitToFinishedLevelUp. The panel is destroyed about 4 s
        // after it appears.
        TweenScale ts = panel.AddComponent<TweenScale>();
        ts.from = new Vector3(0.5f, 0.5f, 1.0f);
        ts.to = new Vector3(1.5f, 1.5f, 1.5f);
        ts.duration = 0.5f;
        ts.onFinishedAndDisabled = onFinishedLevelUpAppear0;
    }

    /// <summary>
    /// Rewinds and replays the finished tween, which makes the halo rotation loop.
    /// </summary>
    private void onFinishedTweenAngles(UITweener tween)
    {
        tween.Reset();
        tween.Play(true);
    }

    /// <summary>
    /// Adds a second TweenScale to the same panel for the settle from 1.5 to 1.0. Its finish
    /// callback leads into the delayed removal.
    /// </summary>
    private void onFinishedLevelUpAppear0(UITweener tween)
    {
        TweenScale ts = tween.gameObject.AddComponent<TweenScale>();
        ts.from = new Vector3(1.5f, 1.5f, 1.5f);
        ts.to = new Vector3(1.0f, 1.0f, 1.0f);
        ts.duration = 0.5f;
        ts.onFinishedAndDisabled = onFinishedLevelUpAppear1;
    }

    private void onFinishedLevelUpAppear1(UITweener tween)
    {
        StartCoroutine(WaitToFinishedLevelUp(tween.gameObject));
    }

    /// <summary>
    /// After 2 s it adds a fade-out and after 1 s more it destroys the panel. Only when the table's
    /// cell score is TwoRMB and a local player exists does it then open the rank-unlock window for
    /// the level worked out from the player's experience.
    /// </summary>
    IEnumerator WaitToFinishedLevelUp(GameObject obj)
    {
        yield return new WaitForSeconds(2.0f);
        TweenAlpha ta = obj.AddComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;

        yield return new WaitForSeconds(1.0f);
        Destroy(obj);

        //显示关卡权限等级解锁窗口
        if (GameStatics.instance.cellScore == (int)CellScore_E.TwoRMB)
        {
            PlayerInfo player = GameStatics.instance.getLocalPlayer();
            if (null != player)
            {
                int rank = LevelConstraint.instance.getLevelByExp(player.gameExp);

                showRankDeblockingWindow(rank);
            }
        }
    }

    /// <summary>
    /// Places a small level-up sprite on the parent of the seat's header sprite, so it moves with
    /// that seat. It then slides up 15 units, and the finish callback starts the delayed removal.
    /// </summary>
    public void ShowTablePlayerLevelUp(TablePlayerPanel tpp)
    {
        Com.Assert(tpp != null, "tpp == null");
        Com.Assert(tpp.headerSprite != null, "headerSprite == null");
        Com.Assert(tpp.headerSprite.transform.parent != null, "parent == null");
        if (tpp == null) //测试代码引起的工作流程故意让tpp为null进行测试
        {
            return;
        }
        GameObject teble = NGUIComponentFactory.createSprite<UISprite>(tpp.headerSprite.transform.parent.gameObject, "TabelPlayerLU",
             m_foundationUIAtlas, "levelupOther", Vector3.zero, UIWidget.Pivot.TopLeft, true);


        TweenPosition tp = teble.AddComponent<TweenPosition>();
        tp.from = new Vector3(0, 0, -1);
        tp.to = new Vector3(0, 15, -1);
        tp.onFinishedAndDisabled = onFinishedTtpLevelUp;

        AudioManager.instance.PlayAudio("levelUp.ogg", 0, false, 0.0f, false);
    }

    /// <summary>
    /// Adds a fade-out whose finish callback leads into the same delayed destroy that
    /// onFinishedTtpLevelUp starts.
    /// </summary>
    private void onFinishedTtpLevelUpAppear(UITweener tween)
    {
        TweenAlpha tweenA = tween.gameObject.AddComponent<TweenAlpha>();
        tweenA.from = 1.0f;
        tweenA.to = 0.0f;
        tweenA.onFinishedAndDisabled = onFinishedTtpLevelUp;
    }

    private void onFinishedTtpLevelUp(UITweener tween)
    {
        // Starts the coroutine by name and passes the tween's own GameObject, which is the sprite
        // to remove.
        StartCoroutine("WaitToDestroyTppLevelUp", tween.gameObject);
    }

    /// <summary>
    /// Waits 2 s, adds a fade-out, then destroys the sprite 1 s later without blocking the
    /// coroutine.
    /// </summary>
    IEnumerator WaitToDestroyTppLevelUp(GameObject obj)
    {
        yield return new WaitForSeconds(2.0f);
        TweenAlpha ta = obj.AddComponent<TweenAlpha>();
        ta.from = 1;
        ta.to = 0;

        Destroy(obj, 1.0f);
    }

    /// <summary>
    /// The fade-in tween is handed to the coroutine. After 2 s the coroutine reverses that same
    /// tween to fade out and destroys the sprite 1 s later.
    /// </summary>
    public void ShowSpecialAttackTips()
    {
        GameObject spc = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_bottomPanel, "finishSpeAttack",
            m_foundationUIAtlas, "finishSpeAttack", new Vector3(280.0f, 60.0f, 3.0f), UIWidget.Pivot.Center, true);

        TweenAlpha ta = spc.AddComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1;

        StartCoroutine("WaitToDesSpeAttTips", ta);
    }

    IEnumerator WaitToDesSpeAttTips(TweenAlpha ta)
    {
        yield return new WaitForSeconds(2.0f);
        ta.from = 1;
        ta.to = 0;
        // Reset is required because the tween has already finished; without it the changed from/to
        // values would not play.
        ta.Reset();
        ta.Play(true);

        yield return new WaitForSeconds(1.0f);
        Destroy(ta.gameObject);
    }
    
    /// <summary>
    /// GoldCoin jackpots put the highlight further left, at x -291.6; every other type uses x
    /// -139.9. The 143x30 highlight fades in over 0.5 s and is destroyed after 3 s.
    /// </summary>
    public void ShowJackpotChange(Handsel_E type)
    {
        Vector3 pos = new Vector3(-139.9985f, 17.17807f, 2.0f);
        if (type == Handsel_E.GoldCoin)
        {
            pos = new Vector3(-291.6306f, 17.17807f, 2.0f);
        }

        GameObject jackpotChange = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_bottomPanel, "jackpotHighLight",
            m_foundationUIAtlas, "jackpotHighLight", new Vector3(143f, 30f, 1.0f), pos,
            UIWidget.Pivot.Center, false);

        TweenAlpha ta = jackpotChange.AddComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 1;
        ta.duration = 0.5f;
        // The callback reverses the tween each time it finishes, so the highlight pulses: in over
        // 0–0.5 s, out over 0.5–1 s, and so on until Destroy removes it at 3 s, about three full
        // pulses.
        ta.onFinishedAndDisabled = onFinishedJackpotChangeAlpha;

        Destroy(jackpotChange, 3.0f);
    }

    /// <summary>
    /// Swaps from and to and replays the tween, so each finish starts the opposite fade.
    /// </summary>
    private void onFinishedJackpotChangeAlpha(UITweener tween)
    {
        TweenAlpha ta = (TweenAlpha)tween;
        float temp = ta.from;
        ta.from = ta.to;
        ta.to = temp;
        ta.Reset();
        ta.Play(true);
    }
    
    /// <summary>
    /// The stop-firing sprite belongs to the bottom panel, not to this object, so it is not
    /// destroyed along with this component unless it is destroyed here.
    /// </summary>
    private void OnDestroy()
    {
        Destroy(m_stopFire);
    }

    
    /// <summary>
    /// Shows the system cursor and applies the custom texture in software mode, with the hotspot at
    /// the texture's top-left corner. The texture is read from resource 112 on the first call only.
    /// </summary>
    public void SetGameCursor()
    {
        Screen.showCursor = true;
        if (m_cursorTex == null)
        {            
            AssetBundle gameCursor = (AssetBundle)GameKernalObjects.resourceManager.getResource(112);
            m_cursorTex = (Texture2D)gameCursor.mainAsset;
        }

        if (m_cursorTex != null)
            Cursor.SetCursor(m_cursorTex, Vector2.zero, CursorMode.ForceSoftware);
        else
            Debug.LogError("cursorTex == null");
    }

    /// <summary>
    /// Works like SetGameCursor but caches a separate texture taken from resource 113.
    /// </summary>
    public void SetLotteryCursor()
    {
        Screen.showCursor = true;
        if (m_lotteryCursorTex == null)
        {            
            AssetBundle crackerCursor = (AssetBundle)GameKernalObjects.resourceManager.getResource(113);
            m_lotteryCursorTex = (Texture2D)crackerCursor.mainAsset;
        }

        if (m_lotteryCursorTex != null)
            Cursor.SetCursor(m_lotteryCursorTex, Vector2.zero, CursorMode.ForceSoftware);
        else
            Debug.LogError("cursorTex == null");                    
    }

    /// <summary>
    /// 设置普通鼠标图标
    /// </summary>
    public void SetNormalCursor()
    {
        Cursor.SetCursor(m_cursorTex, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// After a button handler has destroyed the panel, this returns false once the destruction has
    /// completed, because of Unity's null comparison for destroyed objects.
    /// </summary>
    public bool IsEixtGameTipsActive()
    {
        if (null != m_exitGamePanel)
            return true;
        return false;
    }

    /// <summary>
    /// Opens the quit dialog, or closes it and releases the mouse if it is already open.
    /// </summary>
    public void toggleExitGameMsgBox()
    {
        if (null != m_exitGamePanel)
        {
            Destroy(m_exitGamePanel);
            m_exitGamePanel = null;
            GameLogicUtil.ReleaseMouse();
            return;
        }

        PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
        // 玩家存在且有金币才提示
        if (!TipsConfig.instance.mQuitGameNoTips || null == localPlayer || localPlayer.bulletLeft <= 0)
        {
            GameLogicUtil.QuitGame(true);
            return;
        }
        // Balanced by ReleaseMouse in the close and cancel handlers and in the closing branch
        // above.
        GameLogicUtil.AddMouse();

        UIAtlas foundationUIAtlas = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas;
        // The z of -200 puts the dialog in front of the other center-panel content.
        m_exitGamePanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "IsExitGamePanel", new Vector3(0, 0, -200), false);
        NGUIComponentFactory.createSprite<UISprite>(m_exitGamePanel, "exitGame", foundationUIAtlas, "updateWin", new Vector3(0.0f, 0.0f, 0.0f),
        UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_exitGamePanel, "tipsTitle", foundationUIAtlas, "tips", new Vector3(0.0f, 70.0659f, 0.0f),
            UIWidget.Pivot.Center, true);
        GameObject quitTipsLab = NGUIComponentFactory.createLabel(m_exitGamePanel, "quitTips", GlobalFont.font, new Vector3(0, 21.15199f, -1f), 0,
        UIWidget.Pivot.Center, 22, 0xffffff00, UILabel.Effect.None, 0xff484848, true);
        UILabel quitTipsUiLab = quitTipsLab.GetComponent<UILabel>();
        quitTipsUiLab.text = I18NReposite.instance.getResString(97);

        UIAtlas CheckBoxAtlas = SpriteAtlasManager.instance.getAtlas(100);
        UICheckbox noTipsCheckBox = NGUIComponentFactory.createCheckBox(m_exitGamePanel, "noTips", CheckBoxAtlas,
            "checkBoxBg", "checkBoxMark", GlobalFont.font, I18NReposite.instance.getResString(98),
            new Vector3(44.3726f, -18.64f, -1.0f), 16, uint.MaxValue).GetComponent<UICheckbox>();
        // The checkbox is ticked when mQuitGameNoTips is false. Ticking it sets the flag to false,
        // so the next quit request skips the dialog and calls QuitGame(true) directly.
        noTipsCheckBox.Set(!TipsConfig.instance.mQuitGameNoTips);

        noTipsCheckBox.onStateChange = delegate(bool state)
        {
            TipsConfig.instance.mQuitGameNoTips = !state;
        };

        GameObject btnClose = NGUIComponentFactory.createButton(m_exitGamePanel, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose",
            new Vector3(26, 27, 1), new Vector3(138.6603f, 66.47607f, -1.0f), true);
        // Destroys the panel but leaves the field set; the Unity null checks above still treat the
        // dialog as closed once it is gone.
        btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
        delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();            
            if (m_exitGamePanel != null)
                Destroy(m_exitGamePanel);
        };

        GameObject btnQuit = NGUIComponentFactory.createButton(m_exitGamePanel, "btnQuit", foundationUIAtlas, "btnQuit",
            new Vector3(101, 38, 1), new Vector3(85.17623f, -57.08514f, -1.0f), true);
        btnQuit.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) { GameLogicUtil.QuitGame(true); };      

        GameObject btnCancle = NGUIComponentFactory.createButton(m_exitGamePanel, "btnCancel", foundationUIAtlas, "btnCancel",
            new Vector3(88, 36, 1), new Vector3(-90.76752f, -57.08514f, -1.0f), true);
        btnCancle.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
        delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            if (m_exitGamePanel != null)
                Destroy(m_exitGamePanel);
        };
    }

    /// <summary>
    /// 等级礼物提示框
    /// </summary>
    /// <param name="goldcoin"></param>
    public void ShowLevelupPresentTips(int goldcoin)
    {
        GameLogicUtil.AddMouse();
        GameObject panel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "LevelupPresentPanel", new Vector3(0, 0, 3), false);
        NGUIComponentFactory.createSprite<UISprite>(panel, "levelUpGiftTips", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
            "levelUpGiftTips", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, true);

        GameObject btnClose = NGUIComponentFactory.createButton(panel, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose",
            new Vector3(26, 27, 1), new Vector3(114.8796f, 58.50717f, -1.0f), true);
        btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
        delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            DestroyImmediate(target.transform.parent.gameObject);

        };

        GameObject btnConfirm = NGUIComponentFactory.createButton(panel, "btnConfrim", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
            "confirmBtn", new Vector3(93, 41, 1), new Vector3(-0.7406378f, -53.35264f, -1.0f), true);
        btnConfirm.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            DestroyImmediate(target.transform.parent.gameObject);
        };

        showGoldCoin(goldcoin, panel, new Vector3(8.69997f, 20.27997f, -1.0f));
    }

    /// <summary>
    /// 添加彩池提示框
    /// </summary>
    /// <param name="goldcoin"></param>
    public void ShowAddJackpotTips(int goldcoin)
    {
        if (!TipsConfig.instance.mAddedJackpot)
            return;

        GameLogicUtil.AddMouse();
        GameObject panel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "addJackpotPanel", new Vector3(0, 0, 3), false);
        NGUIComponentFactory.createSprite<UISprite>(panel, 
            "addJackpotBg", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
            "addJackpotBg", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, true);

        GameObject btnClose = NGUIComponentFactory.createButton(panel, "btnClose", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas, "btnClose",
            new Vector3(26, 27, 1), new Vector3(137.4396f, 58.50717f, -1.0f), true);
        btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
        delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            DestroyImmediate(target.transform.parent.gameObject);

        };

        // The checkbox has an empty label, so its meaning comes only from the background sprite's
        // artwork.
        UICheckbox doNotShowBox = NGUIComponentFactory.createCheckBox(panel, "doNotShow", GameKernalObjects.s_guiImplMgr.m_commonUIAtlas,
            "checkBoxBg", "checkBoxMark", GlobalFont.font, string.Empty,
            new Vector3(-125.7639f, -57.47155f, -1.0f), 12, 0xfff6b000).GetComponent<UICheckbox>();
        doNotShowBox.Set(!TipsConfig.instance.mAddedJackpot);

        doNotShowBox.onStateChange = delegate(bool state)
        {                       
            TipsConfig.instance.mAddedJackpot = !state;
        };                  

        GameObject btnConfirm = NGUIComponentFactory.createButton(panel, "btnConfrim", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
            "confirmBtn", new Vector3(93, 41, 1), new Vector3(0.0f, -57.11263f, -1.0f), true);
        btnConfirm.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            DestroyImmediate(target.transform.parent.gameObject);
        };

        showGoldCoin(goldcoin, panel, new Vector3(27.75998f, 9.399999f, -1.0f));
    }

    //购币提示
    public void ShowBuyCoinTips()
    {
        if (m_buyCoinTipsPanel != null)
            return;

        PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
        
        if (null != localPlayer && localPlayer.bulletLeft > 0)
        {
            GameLogicUtil.AddMouse();
            m_buyCoinTipsPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "BuyCoinTipsPanel", new Vector3(0, 0, -200), false);
            UIAtlas foundationUIAtlas = GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas;
            UIAtlas checkBoxAtlas = SpriteAtlasManager.instance.getAtlas(100);

            NGUIComponentFactory.createSprite<UISprite>(m_buyCoinTipsPanel, "buyCoinTipsBg", foundationUIAtlas, "updateWin", new Vector3(0.0f, 0.0f, 0.0f),
            UIWidget.Pivot.Center, true);
            NGUIComponentFactory.createSprite<UISprite>(m_buyCoinTipsPanel, "tipsTitle", foundationUIAtlas, "tips", new Vector3(0.0f, 70.0659f, 0.0f),
                UIWidget.Pivot.Center, true);
            GameObject buyCoinTipsLab = NGUIComponentFactory.createLabel(m_buyCoinTipsPanel, "buyCoinTips", GlobalFont.font, new Vector3(0, 21.15199f, -1f), 0,
            UIWidget.Pivot.Center, 22, 0xffffff00, UILabel.Effect.None, 0xff484848, true);
            UILabel buyCoinTipsUiLab = buyCoinTipsLab.GetComponent<UILabel>();
            buyCoinTipsUiLab.text = I18NReposite.instance.getResString(96);

            UIAtlas CheckBoxAtlas = checkBoxAtlas;
            UICheckbox buyCoinNoTipsCheckBox = NGUIComponentFactory.createCheckBox(m_buyCoinTipsPanel, "noTips", CheckBoxAtlas,
                "checkBoxBg", "checkBoxMark", GlobalFont.font, I18NReposite.instance.getResString(98),
                new Vector3(44.3726f, -18.64f, -1.0f), 16, uint.MaxValue).GetComponent<UICheckbox>();
            buyCoinNoTipsCheckBox.Set(!TipsConfig.instance.mBuyCoinNoTips);
            buyCoinNoTipsCheckBox.onStateChange = delegate(bool state)
            {
                TipsConfig.instance.mBuyCoinNoTips = !state;
            };
            GameObject btnClose = NGUIComponentFactory.createButton(m_buyCoinTipsPanel,
                "btnClose",
                CheckBoxAtlas,
                "btnClose",
                new Vector3(26, 27, 1),
                new Vector3(138.6603f, 66.47607f, -1.0f),
                true);
            btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
                delegate(GameObject target)
                {
                    GameLogicUtil.ReleaseMouse();
                    if (m_buyCoinTipsPanel != null)
                        Destroy(m_buyCoinTipsPanel);
                };
            GameObject btnToBuy = NGUIComponentFactory.createButton(m_buyCoinTipsPanel, "btnBuy", foundationUIAtlas, "btnBuy",
                new Vector3(101, 38, 1), new Vector3(85.17623f, -57.08514f, -1.0f), true);
            // Closes the tip before opening the buy-bullet window, so the two are never shown
            // together.
            btnToBuy.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
            {
                GameLogicUtil.ReleaseMouse();
                if (m_buyCoinTipsPanel != null)
                    Destroy(m_buyCoinTipsPanel);
                GameKernalObjects.s_guiImplMgr.m_buyBulletWindow.show();
            };

            GameObject btnCancle = NGUIComponentFactory.createButton(m_buyCoinTipsPanel,
                "btnCancel",
                foundationUIAtlas,
                "btnCancel",
                new Vector3(88, 36, 1), new Vector3(-90.76752f, -57.08514f, -1.0f), true);
            btnCancle.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
                delegate(GameObject target)
                {
                    GameLogicUtil.ReleaseMouse();
                    if (m_buyCoinTipsPanel != null)
                        Destroy(m_buyCoinTipsPanel);
                };
        }
    }

    //显示金币图片
    private void showGoldCoin(int count, GameObject panel, Vector3 endpos)
    {
        int len = MathUtils.GetNumDigits(count);
        int step = 19;
        for (int i = 0; i < len; ++i)
        {
            int num = count % 10;
            NGUIComponentFactory.createSprite<UISprite>(panel,
                "num" + (len - i).ToString(),
                GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas,
                "notice"+num.ToString(), new Vector3(endpos.x - step * i, endpos.y, endpos.z), UIWidget.Pivot.Center,
                true);
            count = count / 10;
        }
    }

    /// <summary>
    /// Levels 1, 2, 4 and 5 open the animal-unlock window and level 3 opens the scratch-card
    /// window; any other level shows nothing.
    /// </summary>
    private void showRankDeblockingWindow(int rank)
    {
        switch (rank)
        {
            case 1:
            case 2:
            case 4:
            case 5:
                {
                    deBlockingAnimal(rank);
                    return;
                }
            case 3:
                {
                    deBlockingScratchCard();
                    return;
                }
            default:
                {
                    return;
                }
        }
    }

    /// <summary>
    /// Does nothing when there is no local player or when the account is verified. All the texts in
    /// this window are fixed strings, not resource strings.
    /// </summary>
    private void deBlockingScratchCard()
    {
        PlayerInfo localPlayer = GameStatics.instance.getLocalPlayer();
        if (null == localPlayer || localPlayer.isVerifyAccount)
        {
            return;
        }

        if (m_rankLimitWindow != null)
        {
            Destroy(m_rankLimitWindow);
        }

        m_rankLimitWindow = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel,
            "rankDeblockingPanel", new Vector3(0, 0, -3), false);
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "winBg", m_miscUIAtlas,
            "background", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "scratchCardDeblockedBg", 
            m_miscUIAtlas, "guaguaLeTitleBg", new Vector3(-98.81998f, 137.848f, 0.0f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "rank5WillDeblockBg",
            m_miscUIAtlas, "rankLimitTitleBg", new Vector3(-120.28f, -90.53598f, 0.0f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "scratchCard",
            m_miscUIAtlas, "guaguaLePanel", new Vector3(-92.82999f, 28.04801f, 0.0f), UIWidget.Pivot.Center, true);
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "introBg", m_miscUIAtlas,
            "introBg", new Vector3(85.97398f, 24.10800f, 0.0f), UIWidget.Pivot.Center, true);
        //标题
        UILabel deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "scratchCardTitle",
           GlobalFont.font, new Vector3(-107.604f, 139.446f, -1.0f), 0, UIWidget.Pivot.Center, 18,
           uint.MaxValue, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "解锁功能<刮刮乐>";
        //简介
        deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "introLab",
            GlobalFont.font, new Vector3(8.783798f, 25.254f, -1.0f), 0, UIWidget.Pivot.Left, 22,
            0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "小游戏位于界面右下\n角,右边刮奖区与左\n边目标区有相同动物\n即可中奖！\n每10000金币即\n可进行一次刮奖,\n3000万金币大奖\n等你拿！";
        //将解锁提示
        deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "willDeblockTitle",
          GlobalFont.font, new Vector3(-130.6622f, -88.93798f, -1.0f), 0, UIWidget.Pivot.Center, 18,
          uint.MaxValue, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "等级4将解锁";
        deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "willDeblockTitle",
            GlobalFont.font, new Vector3(-6.588203f, -119.6819f, -1.0f), 0, UIWidget.Pivot.Center, 22,
            0xffffff00, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "淘气猴、贱贱鸡。击杀可获得5号礼盒。";
        // Must come after the window is built, because createConfirmBtn attaches to
        // m_rankLimitWindow and fades the whole window in.
        createConfirmBtn();
    }

    /// <summary>
    /// Replaces any open unlock window, builds the shared frame, adds a "level N+1 unlocks" line
    /// when the level is below 5, and then adds the animal, the gift box and the confirm button, in
    /// that order. For example, level 2 gets the text 等级3将解锁.
    /// </summary>
    private void deBlockingAnimal(int rank)
    {
        //先销毁原生资源
        if (m_rankLimitWindow != null)
        {
            Destroy(m_rankLimitWindow);
        }
        //创建面板
        m_rankLimitWindow = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel,
            "rankDeblockingPanel", new Vector3(0, 0, -3), false);
        //创建背景
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "winBg", m_miscUIAtlas,
            "background", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center,
            true);
        //创建标题栏目背景	
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "animalDeblockedTitleBg",
            m_miscUIAtlas,
        "aniTitleBg", new Vector3(-139.126f, 137.5f, 0.0f), UIWidget.Pivot.Center, true);

        //创建礼盒标题背景
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow,
            "giftBoxTitleBg", m_miscUIAtlas,
        "titleBg", new Vector3(-0.4579828f, -3.452044f, 0.0f), UIWidget.Pivot.Center, true);

        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow,
            "giftBoxTitleTxtBg", m_miscUIAtlas,
        "giftBoxTitleBg", new Vector3(-113.912f, -1.561998f, 0.0f), UIWidget.Pivot.Center, true);
        UILabel deBlockedTitleLabel = null;
        //标题
        deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "giftBoxTitle",
           GlobalFont.font, new Vector3(-140.544f, 139.446f, -1.0f), 0, UIWidget.Pivot.Center, 18,
           uint.MaxValue, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "解锁动物";

        deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "giftBoxTitle",
            GlobalFont.font, new Vector3(-118.584f, 1.097848f, -1.0f), 0, UIWidget.Pivot.Center, 18,
            uint.MaxValue, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
        deBlockedTitleLabel.text = "击杀可获得礼盒";

        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "rankWillDeblockBg",
          m_miscUIAtlas,
          "rankLimitTitleBg", new Vector3(-120.28f, -90.53598f, 0.0f), UIWidget.Pivot.Center, true);

        if (rank < 5)
        {
            deBlockedTitleLabel = NGUIComponentFactory.createLabel(m_rankLimitWindow, "willDeblockTitle",
          GlobalFont.font, new Vector3(-130.6622f, -88.93798f, -1.0f), 0, UIWidget.Pivot.Center, 18,
          uint.MaxValue, UILabel.Effect.None, 0xff484848, true).GetComponent<UILabel>();
            deBlockedTitleLabel.text = string.Format("等级{0}将解锁", rank + 1);
        }
        //创建动物
        createAnimal(rank);
        //创建礼盒
        crateGiftBox(rank);
        //确认按钮
        createConfirmBtn();                    
    }

    /// <summary>
    /// Adds the confirm button and a fade-in on the current m_rankLimitWindow, and takes the mouse.
    /// The click releases the mouse and destroys the button's parent, which is the window.
    /// </summary>
    private void createConfirmBtn()
    {
        GameObject btnClose = NGUIComponentFactory.createButton(m_rankLimitWindow, "confirmBtn",
            GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "confirmBtn",
            new Vector3(93, 41, 1), new Vector3(0.0f, -168.48f, 0.0f), true);

        GameLogicUtil.AddMouse();

        btnClose.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
        delegate(GameObject target)
        {
            GameLogicUtil.ReleaseMouse();
            if (target != null)
            {
                Destroy(target.transform.parent.gameObject);
            }
        };

        TweenAlpha ta = m_rankLimitWindow.AddComponent<TweenAlpha>();
        // Alpha is set to 0 before playing, so the window does not flash at full opacity during
        // its first frame.
        ta.alpha = 0.0f;
        ta.from = 0.0f;
        ta.to = 1.0f;
        ta.Reset();
        ta.Play(true);
    }

    /// <summary>
    /// Each supported level picks an intro sprite, a panel position, a clip rectangle (NGUI's
    /// centre x, centre y, width, height) and a reward line. Any other level returns before
    /// anything is created. The panel is scaled to 0.85 and soft-clipped, so only part of the intro
    /// sprite shows.
    /// </summary>
    private void createAnimal(int rank)
    {
        //动物解锁5级还有未解锁动物
        string newlyDeblockedAnimalName = string.Empty;
        string deblockingReward = string.Empty;
        Vector3 panelPos;
        Vector4 clipRange;

        switch (rank)
        {
            case 1:
                {
                    newlyDeblockedAnimalName = "animalIntro2";
                    panelPos = new Vector3(-6.588f, 28.548f, -1.0f);
                    clipRange = new Vector4(0f, 45.5f, 416.5f, 181.14f);
                    deblockingReward = "滑稽马、尖角羊。击杀可获得4号礼盒。";
                    break;
                }
            case 2:
                {
                    newlyDeblockedAnimalName = "animalIntro2";
                    panelPos = new Vector3(-6.587999f, 163.602f, -1.0f);
                    clipRange = new Vector4(0f, -114.8f, 430.6f, 147.98f);
                    deblockingReward = string.Empty;
                    break;
                }
            case 4:
                {
                    newlyDeblockedAnimalName = "animalIntro3";
                    panelPos = new Vector3(-6.588f, 35.136f, -1.0f);
                    clipRange = new Vector4(0f, 45.5f, 416.5f, 181.14f);
                    deblockingReward = "凶恶狗、大耳猪。击杀可获得6号礼盒。";
                    break;
                }
            case 5:
                {
                    newlyDeblockedAnimalName = "animalIntro3";
                    panelPos = new Vector3(-6.587999f, 163.602f, -1.0f);
                    clipRange = new Vector4(0f, -114.8f, 430.6f, 147.98f);
                    deblockingReward = string.Empty;
                    break;
                }
            default:
                {
                    return;
                }
        }

        GameObject animalAni = NGUIComponentFactory.createPanel(m_rankLimitWindow, "animPanel", panelPos,
            false);
        animalAni.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        //添加clip
        UIPanel up = animalAni.GetComponent<UIPanel>();
        up.clipping = UIDrawCall.Clipping.SoftClip;
        up.clipRange = clipRange;
        up.clipSoftness = Vector2.one;

        NGUIComponentFactory.createSprite<UISprite>(animalAni,
            "animalSprite", SpriteAtlasManager.instance.getAtlas(104),
            newlyDeblockedAnimalName, new Vector3(0f, 0f, 0f), UIWidget.Pivot.Center,
            true);
        // Level 2 shows the scratch-card sprite in the lower area instead of a text. Levels 1 and
        // 4 show their reward line there. Level 5 shows neither.
        if (rank == 2)
        {
            NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "scratchCard",
             m_miscUIAtlas, "guaguaLe", new Vector3(-120.28f, -125.038f, 0.0f), UIWidget.Pivot.Center, true);
        }
        else if (rank < 5)
        {
            GameObject willDeblockInfo = NGUIComponentFactory.createLabel(m_rankLimitWindow, "willDeblockInfo",
            GlobalFont.font, new Vector3(-6.588203f, -119.6819f, -1.0f), 0, UIWidget.Pivot.Center, 22,
            0xffffff00, UILabel.Effect.None, 0xff484848, true);
            UILabel willDeblockInfoLabel = willDeblockInfo.GetComponent<UILabel>();
            willDeblockInfoLabel.text = deblockingReward;
        }
    }

    /// <summary>
    /// Levels 1, 2, 4 and 5 map to the sprites giftBox3, giftBox4, giftBox5 and giftBox6. Any other
    /// level adds no gift box.
    /// </summary>
    private void crateGiftBox(int rank)
    {
        string giftBoxSpriteName = string.Empty;
        switch (rank)
        {
            case 1:
                {
                    giftBoxSpriteName = "giftBox3";
                    break;
                }
            case 2:
                {
                    giftBoxSpriteName = "giftBox4";
                    break;
                }
            case 4:
                {
                    giftBoxSpriteName = "giftBox5";
                    break;
                }
            case 5:
                {
                    giftBoxSpriteName = "giftBox6";
                    break;
                }
            default:
                {
                    return;
                }
        }
        NGUIComponentFactory.createSprite<UISprite>(m_rankLimitWindow, "giftBox",
           GameKernalObjects.s_guiImplMgr.m_balanceUIAtlas, giftBoxSpriteName,
           new Vector3(-151.8485f, -39.29401f, -1.0f), UIWidget.Pivot.Center, true);
    }

    /// <summary>
    /// Each call with true creates a new label and overwrites the field. A call with false destroys
    /// only the label the field currently points to.
    /// </summary>
    public void SetLayCoinTipsVisibility(bool visible)
    {
        if (visible)
        {
            m_layCoinTips = NGUIComponentFactory.createLabel(NGUIPanelObjects.s_centerPanel, "layCoinTips", GlobalFont.font, new Vector3(0, -231.6601f, 0), 0,
                UIWidget.Pivot.Center, 22, 0xffffff00, UILabel.Effect.None, 0xff484848, true);
            UILabel label = m_layCoinTips.GetComponent<UILabel>();
            label.text = "正在进行铺币,请耐心等待...";
        }
        else if (null != m_layCoinTips)
        {
            Destroy(m_layCoinTips);
        }
    }

    /// <summary>
    /// Acts only while mFtSyntheEnable is true, and clears it before anything else. The panel's
    /// synthesis button closes it and opens the cornucopia view; the confirm button only closes it.
    /// </summary>
    public void SyntheModuleEnableTip()
    {
        if (TipsConfig.instance.mFtSyntheEnable)
        {
            //为确保第一次提示框出现，强制将配置设为false，后续则根据设置来控制是否出现
            TipsConfig.instance.mFtSyntheEnable = false;
            if (null != m_syntheEnableTipPanel) return;
            GameLogicUtil.AddMouse();
            UIAtlas CheckBoxAtlas = SpriteAtlasManager.instance.getAtlas(105);
            m_syntheEnableTipPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "syntheEnableTipPanel", new Vector3(-8.303997f, 66.43191f, -3), false);
            NGUIComponentFactory.createSprite<UISprite>(m_syntheEnableTipPanel, "syntheFirstTips", CheckBoxAtlas,
                  "syntheFirstTips", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, true);

            GameObject btn = NGUIComponentFactory.createButton(m_syntheEnableTipPanel, "syntheBtn", CheckBoxAtlas, "syntheBtn",
                new Vector3(67, 54, 1), new Vector3(13.84f, -164.696f, 0.0f), true);
            btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
            delegate(GameObject target)
            {
                if (m_syntheEnableTipPanel != null)
                {
                    GameLogicUtil.ReleaseMouse();
                    Destroy(m_syntheEnableTipPanel);
                    GameKernalObjects.s_guiImplMgr.m_cornucopiaView.show();                    
                }
            };

            btn = NGUIComponentFactory.createButton(m_syntheEnableTipPanel, "confirmBtn", GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas, "confirmBtn",
                new Vector3(107, 46, 1), new Vector3(0.0f, -218.6721f, 0.0f), true);
            btn.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
            delegate(GameObject target) {
                if (m_syntheEnableTipPanel != null)
                {
                    GameLogicUtil.ReleaseMouse();
                    Destroy(m_syntheEnableTipPanel);
                }
            };
        }
    }

    /// <summary>
    /// Finds the chat button by its object name and switches it between the invalid and valid
    /// states every 0.5 s, for 30 steps (15 s), starting with invalid. It then leaves the button
    /// valid. If the object or its UIImageButton is missing, the coroutine ends without doing
    /// anything.
    /// </summary>
    IEnumerator chatBtnAni()
    {
        bool bflag = true;
        int count = 0;
        GameObject obj = GameObject.Find("Image Button (chat)");
        if (null != obj)
        {
            UIImageButton syntheBtn = obj.GetComponent<UIImageButton>();
            if (null != syntheBtn) 
            {
                while (count < 30)
                {
                    count++;
                    if (bflag)
                    {
                        UnityUtils.SetImageButtonInvalid(syntheBtn, "chat1");
                    }
                    else
                    {
                        UnityUtils.SetImageButtonValid(syntheBtn, "chat", "chat1", "chat2");
                    }
                    yield return new WaitForSeconds(0.5f);
                    bflag = !bflag;                    
                }
                UnityUtils.SetImageButtonValid(syntheBtn, "chat", "chat1", "chat2");
            }
        }
    }

    /// <summary>
    /// Replaces any tip already shown, so there is at most one enter tip on screen.
    /// </summary>
    public void ShowEnterFpTips()
    {
        if (null != m_enterFpTips)
        {
            Destroy(m_enterFpTips);
        }
        UIAtlas foundationUIAtlas = SpriteAtlasManager.instance.getAtlas(200);
        m_enterFpTips = NGUIComponentFactory.createSprite<UISprite>(NGUIPanelObjects.s_centerPanel, "enterFpTips", foundationUIAtlas,
                  "enterFpTips", new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, true);
    }

    public void DisableEnterFpTips()
    {
        if (null != m_enterFpTips)
        {
            Destroy(m_enterFpTips);
        }
    }

    /// <summary>
    /// Rebuilds the "finish the current event" notice, replacing any earlier one. The notice
    /// removes itself 4 s after it is created.
    /// </summary>
    public void PleaseFinishCurEvent()
    {
        if (null != m_curEventTips)
        {
            Destroy(m_curEventTips);
        }
        UIAtlas foundationUIAtlas = SpriteAtlasManager.instance.getAtlas(200);
        m_curEventTips = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "eventPanel", new Vector3(0, 0, 0), false);
        NGUIComponentFactory.createSprite<UISprite>(m_curEventTips, "updateWin", foundationUIAtlas,
                  "updateWin", new Vector3(320f, 178.0000f, 1.0f), new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, false);
        NGUIComponentFactory.createSprite<UISprite>(m_curEventTips, "tips", foundationUIAtlas, "tips",
                  new Vector3(57, 26, 1), new Vector3(0.0000f, 71.96777f, -1.00f), UIWidget.Pivot.Center, false);
        GameObject eventTipsLab = NGUIComponentFactory.createLabel(m_curEventTips, "text", GlobalFont.font, new Vector3(0, 0, -1f), 0,
        UIWidget.Pivot.Center, 22, 0xffffff00, UILabel.Effect.None, 0xff484848, true);
        UILabel eventTipsUiLab = eventTipsLab.GetComponent<UILabel>();
        eventTipsUiLab.text = I18NReposite.instance.getResString(90);

        if (m_curEventTips != null )
        {
            Destroy(m_curEventTips,4);
        }
    }

    /// <summary>
    /// Builds the invite letter only if none exists. Clicking confirm releases the mouse, destroys
    /// the letter panel and then, if the GUI manager and its activity buttons exist, adds the
    /// forest party entry button. After the destruction completes, the field compares equal to
    /// null, so the letter can be shown again.
    /// </summary>
    public void ShowFpInviteLetter()
    {
        if (null == m_inviteLetterPanel)
        {
            m_inviteLetterPanel = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_centerPanel, "invitePanel", new Vector3(0, 0, -3), false);

            UIAtlas foundationUIAtlas = SpriteAtlasManager.instance.getAtlas(200);
            UIAtlas checkBoxAtlas = SpriteAtlasManager.instance.getAtlas(105);
            NGUIComponentFactory.createSprite<UISprite>(m_inviteLetterPanel, "inviteLetter", checkBoxAtlas, "inviteLetter",
            new Vector3(463.0f, 578.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), UIWidget.Pivot.Center, false);

            GameLogicUtil.AddMouse();
            GameObject checkButton = NGUIComponentFactory.createButton(m_inviteLetterPanel, "confirmbutton", foundationUIAtlas, "confirmbutton",
            new Vector3(102, 42, 0.0f), new Vector3(0.0f, -258.3362f, -1.0f), false);
            checkButton.AddComponent<ButtonBaseBehaviour_mono>().clickHander =
             delegate(GameObject target)
             {
                 GameLogicUtil.ReleaseMouse();
                 if (target.transform.parent != null)
                 {
                     Destroy(target.transform.parent.gameObject);

                     // 关闭邀请函后显示森林派对入口按钮
                     if (GameKernalObjects.s_guiImplMgr != null &&
                         GameKernalObjects.s_guiImplMgr.m_activityPopupBtns != null)
                         GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.createForestPartyEnterBtn();
                 }
             };                        
        }
    }

    public void DragonPalyFire(GameObject monster)
    {
        StartCoroutine("waitToPlayFire", monster);
    }

    /// <summary>
    /// After a 1 s delay it looks up the neck bone by its path. The fire particle plays at that
    /// bone only when the bone exists and the monster's z position is below 10.
    /// </summary>
    private IEnumerator waitToPlayFire(GameObject monster)
    {
        yield return new WaitForSeconds(1.0f);
        Transform neckTransform = monster.transform.FindChild("Hips/Spine/Spine1/Neck");
        float HIDE_DIS_Z = 10.0f;
        if (neckTransform != null)
        {
            if (monster.transform.position.z < HIDE_DIS_Z)
            {
                ParticleManager.instance.PlayParticle(27, neckTransform,
                    new Vector3(-0.07939483f, 0.04161862f, 0.4983534f), new Vector3(1, 1, 1),
                    new Vector3(310.6931f, 80.94107f, 189.3734f), -1.0f);
            }
        }
    }

    #region IResourceLoadSubscriber impl

    /// <summary>
    /// When resource 2019 finishes loading, ShowLevelUp runs again and finds it in the resource
    /// manager. Loads of any other id are ignored.
    /// </summary>
    public void onLoadEnd(ResourceItem item, AssetBundle bundle)
    {
        if (item.id == 2019)
        {
            ShowLevelUp();
        }
    }

    /// <summary>
    /// Does the same for loads delivered as a plain object, as used when the resource is not
    /// packed.
    /// </summary>
    public void onLoadEnd(ResourceItem item, UnityEngine.Object obj)
    {
        if (item.id == 2019)
        {
            ShowLevelUp();
        }
    }

    /// <summary>
    /// Raw-byte results are not used by this component.
    /// </summary>
    public void onLoadEnd(ResourceItem item, byte[] fileRawBytes)
    {

    }

    /// <summary>
    /// A failed load produces no error handling, so a level-up whose atlas fails to load is not
    /// shown.
    /// </summary>
    public void onLoadError(ResourceItem item, string error)
    {

    }

    public void onLoadProgress(ResourceItem item, float progress)
    {

    }

    public void onLoadStart(ResourceItem item)
    {

    }

    #endregion

}
