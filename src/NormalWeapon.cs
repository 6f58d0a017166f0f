/*
 * Drives the player's regular launcher. Each frame while active, it sweeps the launcher from side
 * to side and fires on Space, on a mouse press inside the attack rectangle, or on an auto-fire
 * timer. It also advances the double-attack colour pulse and runs an idle countdown that quits the
 * game. Initialize must run first: it turns a pooled bullet into the static launcher, hooks
 * bullet-type changes to retexture it, and builds the hidden exit tip. Shots are throttled by
 * Com.BULLET_INTERVAL, may prompt a bullet purchase when the player cannot shoot, and count toward
 * any auto-attack run started by StartAutoRun.
 */
using System;
using UnityEngine;

public class NormalWeapon : IWeapon
{
    #region member variable
    private float m_runTime = 0f;

    private float m_moveDuration = 0f;
    private Vector3 m_origiPos;
    private Vector3 m_currentPos;

    private float m_nextFireTime = 0;
    private GameStatics m_gameStatics;
    private BulletManager m_bulletManager;
    private GameObject m_bulletLauncher;
    private DoubleAttack m_doubAttack = null;

    /// <summary>
    /// Launch velocities: bullets leave at 15 units/s along z, or at 18 when the launcher effect is
    /// on; the upward 7.4 is the same for both.
    /// </summary>
    private Vector3 m_normalSpeed = new Vector3(0f, 7.4f, 15f);
    private Vector3 m_accSpeed = new Vector3(0f, 7.4f, 18f);

    /// <summary>
    /// Number of shots an auto-attack run fires. m_curCount counts the shots taken since
    /// StartAutoRun, and CurAutoAttack reports the difference.
    /// </summary>
    private int m_autoAttackCount;
    private int m_curCount = 0;
    private bool m_isStartAutoAttack = false;

    /// <summary>
    /// Idle-exit countdown state. m_begintime marks the last activity, m_startTime and m_endTime
    /// carry the per-second ticking, and m_index is the number of seconds shown on the exit tip,
    /// starting from 30.
    /// </summary>
    private float m_deltaTime;
    private float m_begintime;
    private float m_startTime;
    private float m_endTime;
    private GameObject m_exitTipPlane = null;
    private UILabel m_exitLabel = null;
    private int m_index = 30;

    /// <summary>
    /// Screen-pixel area where mouse presses fire: x from 255 to 769 and y from 100 to 668, with y
    /// measured from the bottom as Input.mousePosition is.
    /// </summary>
    private Rect m_mouseAttackRect = new Rect(255f, 100f, 514f, 568f);


    #endregion member variable

    #region IWeapon methods
    public override Weapon_E GetWeaponType()
    {
        return Weapon_E.NORMAL_WEAPON;
    }

    public override void Initialize()
    {

        // The launcher is a pooled type-1 bullet; its Rigidbody and Collider are destroyed below
        // so it neither falls nor hits anything.
        m_bulletLauncher = BulletManager.instance.getBullet(1);
        m_bulletLauncher.name = "bulletLanucher";
        m_bulletLauncher.transform.localPosition = new Vector3(0f, 1.751436f, -9.250277f);
        m_bulletLauncher.transform.localScale = Vector3.one;
        
        m_moveDuration = 0;
        m_nextFireTime = 0;
        m_gameStatics = GameStatics.instance;
        m_bulletManager = BulletManager.instance;

        GameObject.Destroy(m_bulletLauncher.GetComponent<Rigidbody>());
        GameObject.Destroy(m_bulletLauncher.GetComponent<Collider>());

        // The handler stays subscribed after OnExit, so bullet-type changes still retexture the
        // launcher while another weapon is active.
        m_gameStatics.getLocalPlayer().bulletTypeChanged += onBulletTypeChange;

        // This world position is read after the local position is set, and updateMove sweeps
        // around its x.
        m_origiPos = m_bulletLauncher.transform.position;
        m_doubAttack = new DoubleAttack();
        m_doubAttack.Init(m_bulletLauncher);
        m_isActive = true;

        createExitTip();
    }

    public override void OnEnter()
    {
        m_bulletLauncher.SetActive(true);
        // Applies the current bullet type at once instead of waiting for the next change event.
        onBulletTypeChange(m_gameStatics.getLocalPlayer().bulletType);
    }

    public void SetDoubleAttack(float time)
    {
        GameKernalObjects.s_smallGameHintsMgr.PlayHintRequest(DropItemSubType.DropItemSubType_DoubleAttack_5, time, 0);
        // IsDoubleAttack stays true from here until time seconds have passed and
        // DoubleAttack.OnUpdate has seen it.
        m_doubAttack.OnEnter(time);
    }

    public void StartAutoRun(int count)
    {
        m_isStartAutoAttack = true;
        // Com.AUTO_RUN makes updateShoot fire on its timer; _shootBullet clears it once count
        // shots have gone out.
        Com.AUTO_RUN = true;
        m_curCount = 0;
        m_autoAttackCount = count;
        // Counts above 10 show the 30-second auto-attack hint and all others the 10-second one;
        // only the hint differs, and the run always lasts count shots.
        if (count > 10)
        {
            GameKernalObjects.s_smallGameHintsMgr.PlayHintRequest(DropItemSubType.DropItemSubType_AutoAttack_30, 30f, 0);
        }
        else
        {
            GameKernalObjects.s_smallGameHintsMgr.PlayHintRequest(DropItemSubType.DropItemSubType_AutoAttack_10, 10f, 0);
        }
        MiscGUITips.instance.ShowStopFire(-1f);
    }

    public override void OnUpdate()
    {
        if (!m_isActive)
        {
            return;
        }

        updateMove();
        updateShoot();
        m_doubAttack.OnUpdate();

        gameExitTip();
    }

    public override void OnExit()
    {
        m_bulletLauncher.SetActive(false);
    }

    public bool IsDoubleAttack()
    {
        return !m_doubAttack.IsFinish();
    }

    public int CurAutoAttack
    {
        // Shots still owed by the current auto-attack run; it is 0 before any run and after a run
        // completes.
        get { return m_autoAttackCount - m_curCount; }
    }

    #endregion IWeapon methods

    #region method
    private void updateMove()
    {
        if (Com.PAUSE_MOVE)
        {
            return;
        }

        // The launcher's x is origin.x + 3·sin(0.9·t), so it swings 3 units to each side and one
        // full swing takes 2π/0.9 ≈ 7 s. While Com.PAUSE_MOVE is set, t stops growing, so the
        // sweep resumes from the same phase.
        m_moveDuration += Time.deltaTime * 0.9f;
        float deltaX = Mathf.Sin(m_moveDuration) * 3.0f;

        m_currentPos = m_bulletLauncher.transform.position;
        m_currentPos.x = deltaX + m_origiPos.x;

        m_bulletLauncher.transform.position = m_currentPos;

    }

    private void updateShoot()
    {
        bool isMouseButtonDown = false;
        if (GameKernalObjects.guiManager != null)
        {
            // Holding the button counts as well as pressing it, so a held click requests a shot
            // every frame and shootbullet's interval does the throttling.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {      
                //射击区域的检测
                //检测点不在活动对话框区域
                isMouseButtonDown = m_mouseAttackRect.Contains(Input.mousePosition) && 
                    !LotteryTicketBehaviour_mono.IsRunning()         //点不在幸运转盘区域            
                    && GameLogicUtil.IsMouseFree()                   //点不在UI区域
                    && !isHoverActivity();                           //点不在活动按钮区域                         

            }
        }

		if ( Input.GetKeyDown( KeyCode.Space ) || isMouseButtonDown )
		{
            // Manual shots are blocked while fire is stopped, while the forest party view shows,
            // or while chat has focus; the auto-fire below skips these checks.
            if (!WeaponManager.StopFire && !ForestPartyManager.instance.IsShow && !GameKernalObjects.s_guiImplMgr.m_chatModule.isFocus)
			{
				shootbullet();
			}
		}
		
		if ( Com.AUTO_RUN )
		{
			// Auto-fire requests one shot every Com.AUTO_RUN_TIME seconds, and each request still
			// passes through the interval and ammo checks in shootbullet.
			m_runTime += Time.deltaTime;
			if ( m_runTime >= Com.AUTO_RUN_TIME )
			{
				shootbullet();
				m_runTime = 0f;
			}
		}
    }


    private bool isHoverActivity()
    {
        if (GameKernalObjects.s_guiImplMgr.m_activityPopupBtns != null)
        {
            return GameKernalObjects.s_guiImplMgr.m_activityPopupBtns.IsHover();
        }
        return false;
    }

    private void updateBulletType()
    {
        bool incBulletType = false;
        bool incOppoBulletType = false;
        incBulletType = Input.GetKeyDown(KeyCode.UpArrow);
        incOppoBulletType = Input.GetKeyDown(KeyCode.DownArrow);

        if (incBulletType || incOppoBulletType)
        {
            int inc = incBulletType ? 1 : -1;
            m_gameStatics.getLocalPlayer().incLocalBulletType(inc);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            m_gameStatics.getLocalPlayer().bulletType = 1;
        }
    }

    private void onBulletTypeChange(int newType)
    {
        BulletBaseBehaviour_mono bulletCom = m_bulletLauncher.GetComponent<BulletBaseBehaviour_mono>();
        bulletCom.SetTextureOffset(newType);
    }

    private void shootbullet()
    {
		bool enable = false;
        // In standalone mode only the interval gates a shot; otherwise the local player must also
        // be able to shoot.
        if ( Com.isStandaloneEnabled )
        {
            enable = Time.time >= m_nextFireTime;
        }    
        else
        {
            enable = Time.time >= m_nextFireTime && m_gameStatics.getLocalPlayer().canShoot();
        }

        if (enable)
		{
			// Example: if BULLET_INTERVAL were 0.2, a shot at t = 5 would block further shots
			// until t = 5.2.
			m_nextFireTime = Time.time + Com.BULLET_INTERVAL;
			_shootBullet(); 
		}

        // Checked on every request, whether or not a shot went out. show is called only while the
        // window is hidden, so repeated clicks do not reopen it.
        if(!m_gameStatics.getLocalPlayer().canShoot() && 
            GameStatics.instance.getLocalPlayer().bulletLeft < GameStatics.instance.bulletMinType && 
            !Com.FIRST_GAME &&
            null != GameKernalObjects.s_guiImplMgr.m_buyBulletWindow && 
            GameKernalObjects.s_guiImplMgr.m_buyBulletWindow.isHide())
        {
            GameKernalObjects.s_guiImplMgr.m_buyBulletWindow.show();
        }
        else if (!m_gameStatics.getLocalPlayer().canShoot() && Com.FIRST_GAME && null != GameKernalObjects.s_guiImplMgr.playGuide)
        {
            // In the first game the guide points at the buy-coin button instead.
            GameKernalObjects.s_guiImplMgr.playGuide.ShowBuyCoinAnim();
        }
    }

    private void _shootBullet()
    {
        PlayerInfo info = m_gameStatics.getLocalPlayer();
       
        int bulletType = info.bulletType;
        // Standalone mode uses the stored type and turns on the faster launch for types above 3.
        bool launcherEffect = (bulletType > 3);

        //standAloneMode
        if ( !Com.isStandaloneEnabled )
        {
            // When not standalone, the type and launch effect come from the player's local shot
            // bookkeeping instead.
            bulletType = info.localShot(); //use local bullet type
            launcherEffect = info.launcherEffectEnabled(1);
        }

        if(bulletType != info.bulletType)
        {
            // A mismatch is only logged, and the shot still uses the local type.
            Debug.LogError("error, " + bulletType + " local bulletType " + info.bulletType);
        }

        GameObject bullet = m_bulletManager.getBullet(bulletType);
               
        Vector3 pos = m_bulletLauncher.transform.position;
        bullet.transform.position = pos;

        bullet.GetComponent<Rigidbody>().velocity = launcherEffect ? m_accSpeed : m_normalSpeed;
		m_gameStatics.DEBUG_temLaunched ++;

        // shoot1x.wav plays while the double-attack pulse is running, and shoot2x.wav otherwise.
        if (!m_doubAttack.IsFinish())
        {
            AudioManager.instance.PlayAudio("shoot1x.wav", 0, false, 0f, false);
        }
        else
        {
            AudioManager.instance.PlayAudio("shoot2x.wav", 0, false, 0f, false);
        }

        if ( m_isStartAutoAttack )
        {
            // Manual shots fired during a run count too. Example: after StartAutoRun(10), the
            // tenth shot ends the run, clears AUTO_RUN and hides the stop-fire tip.
            m_curCount ++;
            if ( m_curCount >= m_autoAttackCount )
            {
                m_isStartAutoAttack = false;
                GameKernalObjects.s_pullpar.ForceStopStayShowEnd();
                Com.AUTO_RUN = false;
                MiscGUITips.instance.HideStopFire();
                Debug.LogWarning("autoRun: " + m_curCount);
            }
        }

       if (Com.FIRST_GAME && null != GameKernalObjects.s_guiImplMgr.playGuide)
       {
            // The first shot that goes out ends the tutorial guide for good by clearing
            // FIRST_GAME.
            GameKernalObjects.s_guiImplMgr.playGuide.Stop();
            Com.FIRST_GAME = false;
       }
    }


    private void gameExitTip()
    {
        // Any key or mouse button held, lottery scraping, the handsel game or the forest party
        // view counts as activity; each resets the countdown and hides the tip.
        if (Input.anyKey || LotteryTicketBehaviour_mono.instance.IsScrapeing || LoadHandselGame.s_IsEnable || ForestPartyManager.instance.IsShow)
        {
            m_deltaTime = 0;
            m_begintime = Time.time;
            m_startTime = m_endTime = 0;
            m_index = 30;
            disAppearExitTip();
        }
        else
        {
            // Before the first reset m_begintime is 0, so idle time counts from the start of the
            // game.
            m_deltaTime = Time.time - m_begintime;
            if (m_deltaTime >= 120f)
            {
                // After 120 s of idle time, m_endTime gathers frame time and m_index drops by
                // whole elapsed seconds, keeping the fraction for the next tick. Example: the tip
                // first shows 29, reaches 0 after 30 ticks, and the next tick quits, about 151 s
                // after the last activity.
                m_endTime += Time.deltaTime;
                int k = (int)((m_endTime - m_startTime) / 1);
                if (k >= 1)
                {
                    m_endTime = (m_endTime - m_startTime) % 1;
                    m_startTime = m_endTime;
                    m_index -= k;
                    if (m_index < 0)
                    {
                        GameLogicUtil.QuitGame(true);
                        return;
                    }
                    appearExitTip(m_index);
                }
            }
        }
    }
    #endregion method
   
    #region exitTip method
    private void createExitTip()
    {
        // Builds the exit tip once under the top panel and leaves it hidden; appearExitTip shows
        // it and rewrites m_exitLabel.
        m_exitTipPlane = NGUIComponentFactory.createPanel(NGUIPanelObjects.s_topPanel, "exitTipPlane(Plane)", new Vector3(0, 0, -0.6f), false);
        if (null == m_exitTipPlane)
        {
            Debug.LogError("Error : create m_exitTipPlane is failed ! --- TL");
            return;
        }
        m_exitTipPlane.SetActive(false);

        UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(UIAtlasName.ACTIVITY);
        NGUIComponentFactory.createSprite<UISprite>(m_exitTipPlane, "exitTip(sprite)", atlas, "exitTip", new Vector3(0, -280.0f, 0), UIWidget.Pivot.Center, true);

        GameObject obj = NGUIComponentFactory.createLabel(m_exitTipPlane,
            "exitTimeTip(Lable) 120", GlobalFont.font, new Vector3(-116f, -278.83f, -0.1f),
            0, UIWidget.Pivot.Center, 15, 0xFFFF00FF, UILabel.Effect.None, 0xFF484848, true);
        // Fixed label whose text 120 is never updated.
        UILabel lableTime = obj.GetComponent<UILabel>();
        lableTime.text = "120";

        m_exitLabel =  NGUIComponentFactory.createLabel(
            m_exitTipPlane,
            "exitTimeTip(Lable)",
            GlobalFont.font,
            new Vector3(143f, -278.83f, -0.1f),
            0,
            UIWidget.Pivot.Center,
            20,
            0xFFFF00FF,
            UILabel.Effect.None,
            0xFF484848,
            true).GetComponent<UILabel>(); ;
        // Countdown label that appearExitTip rewrites with m_index on each tick.
        m_exitLabel.text = "30";

    }

    private void appearExitTip(int index)
    {
        if (null == m_exitTipPlane)
        {
            Debug.LogError("Error : m_exitTipPlane is null! --- TL");
            return;
        }

        m_exitTipPlane.SetActive(true);
        m_exitLabel.text = index.ToString();
    }

    private void disAppearExitTip()
    {
        // Also resets the countdown start, so any later idle period counts down from 30 again.
        m_index = 30;
        if (null != m_exitTipPlane)
        {
            m_exitTipPlane.SetActive(false);
        }
        else
        {
            Debug.LogError("Error : m_exitTipPlane is null! --- TL");
        }
    }
    #endregion exitTip method
}
