/*
 * Drives client startup from a persistent object. Awake gets a StartupParam from getStartupParam,
 * adds the resource manager, debug window, GUI manager and splash view components named by its
 * Type fields, and starts the splash with this object as listener. When the splash reports it has
 * loaded, a connection of the configured type is created and started, then essential resources
 * load. configFileLoaded feeds config XML to the managers, and batchComplete sets up the NGUI
 * camera and main panels; after half a second it sends a package to the server and calls
 * startGame. Update pumps the connection each frame and quits once ternimateApp has cleared the
 * living flag. Subclasses customise the steps through the virtual hooks.
 */
using UnityEngine;
using System;
using System.Collections;


public class StartupEntryBase_mono : MonoBehaviour, ISplashViewStateListener
{
	/// <summary>
	/// Cleared by ternimateApp; the quit happens on the next Update, not at once.
	/// </summary>
	private bool m_appLiving;
	private Type m_resourceMgrType;
	private Type m_debugWindowType;
	private Type m_splashViewType;
	private SplashViewBase_mono m_splashViewBase;
	private Type m_connectionType;
	private GameConnectionBase m_connection;
	private StartupParam m_startupParam;
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object and every component added to it across scene loads.
	/// initialize runs, and starts the splash, before the onAwake hook.
	/// </summary>
	protected virtual void Awake()
	{
		UnityUtils.OutputSystemInfo();
		m_appLiving = true;
		DontDestroyOnLoad(gameObject);
		initialize( m_startupParam = getStartupParam());
		onAwake();
	}
	
	/// <summary>
	/// m_connection stays null until createConnection runs, so nothing is pumped during the splash.
	/// </summary>
	protected virtual void Update()
	{
		if(!m_appLiving)
		{
			GameLogicUtil.QuitGame(true);
		}
		else
		{
			if(m_connection != null)
			{
				m_connection.update();
			}
		}
	}

	protected virtual void OnGUI ()
	{
	}
	
	protected virtual void splashViewRemoved()
	{
	}
	
	/// <summary>
	/// Lets subclasses block removal of the splash on timeout; detachSplashView(true) bypasses this
	/// check.
	/// </summary>
	protected virtual bool couldSplashViewRemoved()
	{
		return true;
	}

	/// <summary>
	/// Awake passes the result straight to initialize, which reads its fields, so a subclass must
	/// return a non-null StartupParam.
	/// </summary>
	protected virtual StartupParam getStartupParam()
	{
		return null;
	}

	protected virtual void startGame()
	{
		DebugMsg.instance.appendMessage("all essential components have been initialized and a ready message has been sent to the server, " +
		                                "now you should wait for the scene message and do some game-related initialization");
	}
	
	protected virtual void onAwake()
	{
	}

	public virtual void ternimateApp()
	{
		m_appLiving = false;
	}

	public virtual void detachSplashView(bool force = false)
	{
		// && binds tighter than ||, so force alone is enough, skipping the hook, null and timeout
		// checks. Only the splash component is destroyed, at the end of the frame, while
		// splashViewRemoved runs immediately.
		if( couldSplashViewRemoved() &&
			m_splashViewBase != null && m_splashViewBase.splashTimeout || force)
		{
			GameObject.Destroy(m_splashViewBase);
			m_splashViewBase = null;
			splashViewRemoved();
		}
	}

	/// <summary>
	/// The connection is created before resources load, so it exists by the time waitToStart sends
	/// through it.
	/// </summary>
	public void onsplashLoaded()
	{
		createConnection();
		loadEssentialResource();
	}
	
	public	void onsplashTimeout()
	{
		detachSplashView(false);
	}

	protected virtual void createConnection()
	{
		// The type must be GameConnectionBase or a subclass with a parameterless constructor. The
		// connection is published to GameKernalObjects before it is initialized and started.
		m_connection = Activator.CreateInstance(m_connectionType) as GameConnectionBase;
		GameKernalObjects.remoteConnection = m_connection;
		m_connection.initialize();
		m_connection.startConnection();
	}

	protected virtual void loadEssentialResource()
	{
		// With no param, startGame is called directly and batchComplete is never reached, so the
		// panels and the package in waitToStart are skipped.
		if(m_startupParam == null)
		{
			startGame();
			return;
		}
		
		GameEssentialResLoader loader = gameObject.AddComponent<GameEssentialResLoader>();
		loader.startLoad(m_startupParam.gameConfigPath, m_startupParam);
	}

	public virtual void configFileLoaded(AssetBundle assetBundle)
	{
        // Com.USE_PACK decides whether each config is read from the bundle by its short name or
        // from the file path set in StartupParam. The order is the same in both branches, and
        // initTopElementConfig needs the guiManager added in initialize.
        if(Com.USE_PACK)
        {
            PrefabManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.prefabConfigXmlName));
            I18NReposite.instance.init(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.i18nResourceXmlName));
            ParticleManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.particleConfigXmlName));
            SpriteAtlasManager.instance.initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.spriteAtlasXmlName));
            GameKernalObjects.guiManager.initTopElementConfig(
                      XMLUtil.getXMLFromAssetBundle(assetBundle,m_startupParam.guiTopElmentsXmlName));
            AudioManager.instance.Initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.audioConfigXmlName));
            ClientItemsManager.Initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.clientItemCfgXmlName));
            SyntheSmelterItemsManager.Initialize(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.syntheSmelterXmlName));
            colloctFlowerString.instance.init(XMLUtil.getXMLFromAssetBundle(assetBundle, m_startupParam.colloctFlowerStringName));
        }
        else
        {
            PrefabManager.instance.initialize(XMLUtil.getXMLFromFile(m_startupParam.prefabConfigXmlName));
            I18NReposite.instance.init(XMLUtil.getXMLFromFile(m_startupParam.i18nResourceXmlName));
            ParticleManager.instance.initialize(XMLUtil.getXMLFromFile(m_startupParam.particleConfigXmlName));
            SpriteAtlasManager.instance.initialize(XMLUtil.getXMLFromFile(m_startupParam.spriteAtlasXmlName));
            GameKernalObjects.guiManager.initTopElementConfig(XMLUtil.getXMLFromFile(m_startupParam.guiTopElmentsXmlName));
            AudioManager.instance.Initialize(XMLUtil.getXMLFromFile(m_startupParam.audioConfigXmlName));
            ClientItemsManager.Initialize(XMLUtil.getXMLFromFile(m_startupParam.clientItemCfgXmlName));
            SyntheSmelterItemsManager.Initialize(XMLUtil.getXMLFromFile(m_startupParam.syntheSmelterXmlName));
            colloctFlowerString.instance.init(XMLUtil.getXMLFromFile(m_startupParam.colloctFlowerStringName));
        }
	}

	public void batchComplete()
	{
		// The scene must contain an object named NGUICamera, and the prefab registered under 110
		// must have a child named mainGamePanel. The font comes from the globalUIFont hook, which
		// is null by default.
		Destroy(gameObject.GetComponent<GameEssentialResLoader>());
		GlobalFont.font = globalUIFont;
		
		GameKernalObjects.s_nguiCamera = GameObject.Find("NGUICamera").camera;
		GameKernalObjects.s_mainGamePanel = NGUIComponentFactory.createPanel(GameKernalObjects.s_nguiCamera.gameObject,
		                 "mainGamePanel",Vector3.zero, false );
		GameKernalObjects.s_mainUiPanel = GameObject.Instantiate(PrefabManager.instance.getPrefab(110)) as GameObject;
		GameKernalObjects.s_mainUiPanel.transform.parent = GameKernalObjects.s_mainGamePanel.transform;
		// Setting the parent keeps the world scale, so the local scale is reset to one afterwards.
		GameKernalObjects.s_mainUiPanel.transform.localScale = Vector3.one;
		GameKernalObjects.s_gameInfoPanel = GameKernalObjects.s_mainUiPanel.transform.FindChild("mainGamePanel").gameObject;
        GameKernalObjects.guiManager.initialize();
		StartCoroutine("waitToStart");
	}
	
	/// <summary>
	/// The package is sent before startGame, so startGame always runs after the send has been
	/// issued.
	/// </summary>
	private IEnumerator waitToStart()
	{
		yield return new WaitForSeconds(0.5f);
        m_connection.sendRemotePackage(new IPCPackageWritter(65535, 65535));
		startGame();
	}

	protected virtual UIFont globalUIFont{ get { return null;}}
	
	/// <summary>
	/// Every component goes on this persistent object. The splash is added last and started with
	/// this object as listener, which begins the startup callback chain.
	/// </summary>
	private void initialize(StartupParam param)
	{
		m_resourceMgrType = param.resourceMgrType;
		m_debugWindowType = param.debugWindowType;
		m_splashViewType = param.splashViewType;
		m_connectionType = param.gameConnectionType;

		GameKernalObjects.resourceManager = gameObject.AddComponent(m_resourceMgrType) as ResourceManagerBase;
		gameObject.AddComponent(m_debugWindowType);
        GameKernalObjects.guiManager = gameObject.AddComponent(param.guiMgrType) as GUIManagerBase_mono;
		
		m_splashViewBase = gameObject.AddComponent(m_splashViewType) as SplashViewBase_mono;
		m_splashViewBase.startSplash(this);
    }
}

/// <summary>
/// Defaults name the base component types and the config names. Under Com.USE_PACK the names are
/// asset names inside the bundle; otherwise they are project-relative file paths. gameConfigPath is
/// the same in both cases.
/// </summary>
public class StartupParam
{
	public Type resourceMgrType;
	public Type debugWindowType;
	public Type splashViewType;
	public Type gameConnectionType;
    public Type guiMgrType;
	
	public string gameConfigPath;
	public string gameResourceXMLName;
	public string textureConfigXmlName;
	public string materialConfigXmlName;
	public string prefabConfigXmlName;
	public string styledObjectConfigXmlName;
	public string particleConfigXmlName;
	public string i18nResourceXmlName;
	public string spriteAtlasXmlName;
	public string guiTopElmentsXmlName;
	public string audioConfigXmlName;
    public string clientItemCfgXmlName;
    public string syntheSmelterXmlName;
    public string colloctFlowerStringName;
	
	public StartupParam()
	{
		resourceMgrType = typeof(ResourceManagerImpl);
		debugWindowType = typeof(DebugWindow_mono);
		splashViewType = typeof(SplashViewBase_mono);
        gameConnectionType = typeof(GameConnectionBase);
        guiMgrType = typeof (GUIManagerBase_mono);

		gameConfigPath = "/Config/gameConfig.bin";
        if(Com.USE_PACK)
        {
            gameResourceXMLName = "resources";
            textureConfigXmlName = "textureConfig";
            materialConfigXmlName = "materialConfig";
            prefabConfigXmlName = "prefabConfig";
            styledObjectConfigXmlName = "objectStyleConfig";
            i18nResourceXmlName = "i18nAppStrings";
            particleConfigXmlName = "particleConfig";
            spriteAtlasXmlName = "spriteAtlas";
            guiTopElmentsXmlName = "guiTopElements";
            audioConfigXmlName = "audioConfig";
            clientItemCfgXmlName = "ClientItems";
            syntheSmelterXmlName = "syntheSmelterItems";
            colloctFlowerStringName = "colloctFlowerString";
        }
        else
        {
            gameResourceXMLName = "Assets/RawAssets/Config/resources.bytes";
            textureConfigXmlName = "Assets/RawAssets/Config/textureConfig.bytes";
            materialConfigXmlName = "Assets/RawAssets/Config/materialConfig.bytes";
            prefabConfigXmlName = "Assets/RawAssets/Config/prefabConfig.bytes";
            styledObjectConfigXmlName = "vobjectStyleConfig.bytes";

            i18nResourceXmlName = "Assets/RawAssets/Config/i18nAppStrings.bytes";
            particleConfigXmlName = "Assets/RawAssets/Config/particleConfig.bytes";
            spriteAtlasXmlName = "Assets/RawAssets/Config/spriteAtlas.bytes";
            guiTopElmentsXmlName = "Assets/RawAssets/Config/guiTopElements.bytes";
            audioConfigXmlName = "Assets/RawAssets/Config/audioConfig.bytes";
            clientItemCfgXmlName = "Assets/RawAssets/Config/ClientItems.bytes";
            syntheSmelterXmlName = "Assets/RawAssets/Config/syntheSmelterItems.bytes";
            colloctFlowerStringName = "Assets/RawAssets/Config/colloctFlowerString.bytes";
        }
	}
}
