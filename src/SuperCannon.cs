/*
 * Runs the one-shot super cannon as a three-state machine driven by OnUpdate. The cannon slides
 * into place, waits for the player's shot or a 10-second timeout, and launches a single cannon
 * ball. It then plays its animation, slides back and hands control to the normal weapon.
 * Initialize must run once to create the hidden cannon, and OnEnter restarts the cycle from
 * APPEAR; when the exit slide ends, m_fireEnd is invoked once and cleared.
 */
using System;
using UnityEngine;

public class SuperCannon : IWeapon
{
    private enum State_E
    {
        APPEAR,
        FIRE,
        DISAPPEAR
    }

    #region member variables
    private float m_audioCount = 0;
    //imitate the old one, in the future we will use another script to handle weapon, thus a new one will appear here
    private GameObject m_superCannon = null;
    private Vector3 m_originPos = Vector3.zero;
    private Vector3 m_endPos = Vector3.zero;
    private float m_runTime = 0.0f;
    private State_E m_state = State_E.APPEAR;
    /// <summary>
    /// Launch velocity of the ball: 4.5 up and 25 along z, faster forward than the normal weapon's
    /// 15 or 18.
    /// </summary>
    private readonly Vector3 CAN_BALL_SPEED = new Vector3(0f, 4.5f, 25f);
    /// <summary>
    /// Seconds taken by each slide, in or out.
    /// </summary>
    private readonly float TRANS_TIME = 0.5f;
    /// <summary>
    /// Seconds after arriving before the cannon fires on its own.
    /// </summary>
    private readonly float COUNT_DOWN = 10.0f;

    /// <summary>
    /// Same screen rectangle as the normal weapon's: x from 255 to 769 and y from 100 to 668, in
    /// pixels from the bottom.
    /// </summary>
    private Rect m_mouseAttackRect = new Rect(255f, 100f, 514f, 568f);// 射击区域

    #endregion member variables

    #region IWeapon methods
    public override Weapon_E GetWeaponType()
    {
        return Weapon_E.SUPER_CANNON;
    }

    public override void Initialize()
    {
        GameObject prefab = PrefabManager.instance.getPrefab(GAME_PREFAB.WEAPON_SUPER_CANNON);

        Com.Assert((prefab != null), "prefab == null");

        m_superCannon = GameObject.Instantiate(prefab) as GameObject;
        m_superCannon.SetActive(false);

        //将巨炮的origin改用绝对坐标位置  正常炮的坐标为（0,1.751436,-9.250277） 
        //参考Monster 的origin（0.001968575，15.25043，0）
        m_originPos = m_superCannon.transform.position;
        // The hidden rest position lies 2 units back along -z from the prefab position, and the
        // cannon slides between the two.
        m_endPos = m_originPos + new Vector3(0.0f, 0.0f, -2.0f);

        if (GameKernalObjects.s_mainScene != null)
        {
            m_superCannon.transform.parent = GameKernalObjects.s_mainScene.transform;
        }
        
    }

    public override void OnEnter()
    {
        m_state = State_E.APPEAR;
        // Each entry starts from the rest position, so every use replays the slide in.
        m_superCannon.transform.position = m_endPos;
        m_superCannon.SetActive(true);
        m_runTime = 0f;
        // Shows the super-cannon hint for 13 s; __fire stops it as soon as the ball is launched.
        GameKernalObjects.s_smallGameHintsMgr.PlayHintRequest(DropItemSubType.DropItemSubType_SuperCannon, 13f, 0);

        MiscGUITips.instance.ShowStopFire( 2f );
    }

    public override void OnUpdate()
    {
        if (!m_isActive)
        {
            return;
        }

        switch (m_state)
        {
            case State_E.APPEAR: _updateAppear(); break;
            case State_E.FIRE: _updateFire(); break;
            case State_E.DISAPPEAR: _updateDisAppear(); break;
        }
    }

    public override void OnExit()
    {
        m_superCannon.SetActive(false);
    }
    #endregion IWeapon methods

    #region internal methods
    private void _updateAppear()
    {
        if (m_runTime < TRANS_TIME)
        {
            // Time is added before the lerp, and Lerp clamps t to 1, so the last step lands
            // exactly on the origin; the next frame starts the particle and switches to FIRE.
            // Example: at 60 fps the slide takes about 30 frames.
            m_runTime += Time.deltaTime;
            m_superCannon.transform.position = Vector3.Lerp(m_endPos, m_originPos, m_runTime / TRANS_TIME);
        }
        else
        {
			ParticleManager.instance.PlayParticle(ParticleTypeEnum.SUPERCANNON, -1f);
            m_state = State_E.FIRE;
            m_runTime = 0f;
        }
    }

    private void _updateFire()
    {
        m_runTime += Time.deltaTime;
         //第2秒可发射球
        if (m_runTime < COUNT_DOWN)
        {
            // Player input is ignored for the first 1.5 s of the 10 s window.
            if (m_runTime > 1.5f)
            {
                bool isMouseButtonDown = false;
                if (GameKernalObjects.guiManager != null)
                {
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

                if (Input.GetKeyDown(KeyCode.Space) || isMouseButtonDown)
                {
                    // One shot ends the window: the state moves to DISAPPEAR and the cannon's
                    // animation starts.
                    if (!ForestPartyManager.instance.IsShow && !GameKernalObjects.s_guiImplMgr.m_chatModule.isFocus)
                    {
                        __fire();
                        m_state = State_E.DISAPPEAR;
                        m_runTime = 0f;
                        m_superCannon.animation.Play();
                    }
                }
            }

        }
        else
        {
            // At 10 s the cannon fires without input, so a cycle that reaches FIRE always launches
            // one ball, even if input stayed blocked.
            __fire();
            m_state = State_E.DISAPPEAR;
            m_runTime = 0f;
            m_superCannon.animation.Play();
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

    private void _updateDisAppear()
    {
        // The exit slide waits for the fire animation; m_runTime was reset at fire and stays 0
        // until the animation stops.
        if (m_superCannon.animation.isPlaying)
        {
            return;
        }

        if (m_runTime < TRANS_TIME)
        {
            m_runTime += Time.deltaTime;
            m_superCannon.transform.position = Vector3.Lerp(m_originPos, m_endPos, m_runTime / TRANS_TIME);
        }
        else
        {
            WeaponManager.ChangeWeapon(Weapon_E.NORMAL_WEAPON);            
			if (m_fireEnd != null)
			{
				// m_fireEnd is cleared before the call, so it runs at most once, and a callback
				// that assigns a new m_fireEnd is not overwritten afterwards.
				var callback = m_fireEnd;
				m_fireEnd = null;
				callback();
			}
        }
    }

    private void __fire()
    {
        // search the Hierarchy for an existing cannon ball instance
        GameObject instREF = GameObject.Find("Holpdapao(Clone)");

        // check if the reference is null
        if (instREF != null)
        {
            // destroy the instance
            GameObject.DestroyImmediate(instREF);
        }

        // Any earlier instance is already gone, because DestroyImmediate does not wait for the end
        // of the frame; the new ball gets the fixed launch velocity.
        GameObject prefab = PrefabManager.instance.getPrefab(GAME_PREFAB.WEAPON_CANNON_BALL);
        GameObject bull = GameObject.Instantiate(prefab) as GameObject;

        bull.rigidbody.velocity = CAN_BALL_SPEED;

        GameKernalObjects.s_smallGameHintsMgr.ForceStopHint(DropItemSubType.DropItemSubType_SuperCannon);

        AudioManager.instance.PlayAudio("shootbomb.wav", 0f, false, 0f, false);

    }

    #endregion internal methods
}
