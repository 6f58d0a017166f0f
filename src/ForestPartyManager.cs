/*
 * Holds one shared instance that owns the scene builder, data and round logic and switches the
 * display between this game and the main scene. The first Enter starts the scene build, whose
 * completion callback initialises and enters the logic, hides the main scene and sends a sync
 * request. Later Enters after Exit only hide the main scene again and re-enter the logic. m_state
 * blocks a second build, and Exit restores the main scene and sets the state that takes Enter down
 * that shorter path.
 */
using UnityEngine;

public class ForestPartyManager
{
    public ForestPartySceneBuild m_buildFpScene = null;
    public ForestPartyLogic m_gameLogic = null;
    public ForestPartyData m_data = null;

    private bool m_isFirstEnter = true;

    private bool m_isShow = false;
    /// <summary>
    /// Set by Enter and Exit; the logic and the misc sound helpers play audio only while it is
    /// true.
    /// </summary>
    public bool IsShow { get { return m_isShow; } set { m_isShow = value; } }

    public bool IsFirstEnter { get { return m_isFirstEnter; } set { m_isFirstEnter = value; } }

    private enum State_E
    { 
        Null = 0,
        Playing,
        Exit,
    }

    private State_E m_state = State_E.Null;

    private static ForestPartyManager s_instance = null;

	/// <summary>
	/// Private, so instance is the only way to obtain it; the build callback is wired before any
	/// Build call.
	/// </summary>
	private ForestPartyManager()
    {
        m_buildFpScene = new ForestPartySceneBuild();
        m_buildFpScene.onFinishedSceneBuild = new ForestPartySceneBuild.OnFinishedSceneBuild(onFinishedSceneBuild);

        m_data = new ForestPartyData();
        
        m_gameLogic = new ForestPartyLogic();

        m_isShow = false;
        m_state = State_E.Null;

        m_isFirstEnter = true;
    }

    public void Enter()
    {
        IsShow = true;
        MiscGUITips.instance.ShowEnterFpTips();

        // Playing is set immediately, so a second Enter before the build completes does not build
        // again.
        if (m_state == State_E.Null)
        {
            if (m_buildFpScene != null)
            {
                m_buildFpScene.Build();

                m_state = State_E.Playing;
            }
        }

        // An Enter while already Playing only shows the tips.
        if (m_state == State_E.Exit)
        {
            m_state = State_E.Playing;

            pauseCoinPuhser();

            m_gameLogic.OnEnter();
        }
    }

    /// <summary>
    /// Forwards every call; the logic decides by its own state whether anything happens.
    /// </summary>
    public void Update()
    {
        if(m_gameLogic != null)
        {
            m_gameLogic.OnUpdate();
        }
    }

    public void Exit()
    {
        MiscGUITips.instance.DisableEnterFpTips();
        resetCoinPusher();
        IsShow = false;
    }

    public static ForestPartyManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new ForestPartyManager();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// Mirror of resetCoinPusher: each setting changed here is restored there, so a change to one
    /// needs the other.
    /// </summary>
    private void pauseCoinPuhser()
    {
        RenderSettings.fog = false;
        RenderSettings.ambientLight = new Color(177.0f / 255, 177.0f / 255, 177.0f / 255, 1);

        GameKernalObjects.s_mainCamera.enabled = false;
        GameKernalObjects.s_guiImplMgr.SetMainGamePanelVisibility(false);

        if(GameKernalObjects.s_forestPartyCamera != null)
        {
            GameKernalObjects.s_forestPartyCamera.enabled = true;
        }

        m_buildFpScene.SetLightGroupEnable(true);

        WeaponManager.StopFire = true;
        if (GameKernalObjects.s_bloodContainer != null)
        {
            UnityUtils.setVisibility(GameKernalObjects.s_bloodContainer, false);
        }
        GameKernalObjects.s_pusherStrike.SetAcitve(false);
        GameKernalObjects.s_zombieRoulette.SetActive(false);
        UnityUtils.SetRigidBodyIsKinematic(GameKernalObjects.s_bulletContainer, true);

        UnityUtils.setVisibility(GameKernalObjects.s_mainScene, false);
        UnityUtils.setVisibility(GameKernalObjects.s_bulletContainer, false);

        GameKernalObjects.s_MainSceneLightGroup.SetActive(false);
    }

    private void resetCoinPusher()
    {
        RenderSettings.fog = true;
        RenderSettings.ambientLight = new Color(82.0f / 255, 82.0f / 255, 82.0f / 255, 1);

        GameKernalObjects.s_mainCamera.enabled = true;
        if (GameKernalObjects.s_forestPartyCamera != null)
        {
            GameKernalObjects.s_forestPartyCamera.enabled = false;
        }
        GameKernalObjects.s_guiImplMgr.SetMainGamePanelVisibility(true);

        m_buildFpScene.SetLightGroupEnable(false);

        m_gameLogic.OnExit();

        if (GameKernalObjects.s_bloodContainer != null)
        {
            UnityUtils.setVisibility(GameKernalObjects.s_bloodContainer, true);
        }
        GameKernalObjects.s_pusherStrike.SetAcitve(true);
        GameKernalObjects.s_zombieRoulette.SetActive(true);
        UnityUtils.SetRigidBodyIsKinematic(GameKernalObjects.s_bulletContainer, false);

        UnityUtils.setVisibility(GameKernalObjects.s_mainScene, true);
        UnityUtils.setVisibility(GameKernalObjects.s_bulletContainer, true);

        GameKernalObjects.s_MainSceneLightGroup.SetActive(true);

        // The Exit state makes the next Enter re-enter the logic instead of building.
        m_state = State_E.Exit;

        WeaponManager.StopFire = false;
    }

    private void onFinishedSceneBuild()
    {
        // OnInit must come first because OnEnter uses the GUI manager it creates.
        m_gameLogic.OnInit();
        m_gameLogic.OnEnter();

        pauseCoinPuhser();

        requestSyncTime();
    }

    private void requestSyncTime()
    {
        IPCPackageWritter writer = new IPCPackageWritter(100, 1306);
        GameKernalObjects.remoteConnection.sendRemotePackage(writer);
    }
}
