/*
 * Shows the startup loading screen. Awake loads three atlases from asset bundles, only when
 * Com.USE_PACK is set, and builds an NGUI panel with a background, progress bar, random tip and a
 * moving sprite animation, then runs the base Awake. Update fills the bar on a timer of about 5
 * seconds rather than from real load progress, and slides the animation along the bar. OnDestroy
 * removes the panel. Without USE_PACK no panel is built, and Update's bar logic is skipped because
 * m_processBar stays null.
 */
using UnityEngine;
using System;

public class SplashViewImpl_mono : SplashViewBase_mono 
{
    GameObject m_NGUICamObj;
    GameObject m_loadingPanel;

    UISlider m_processBar;
    private float m_time = 0;
    Transform m_smallLionAni;

    private UIAtlas m_bgAtlas;
    private UIAtlas m_loadingAtlas;
    private UIAtlas m_slAniAtlas;

    /// <summary>
    /// Sprite names in the loading atlas. One is picked at random, and Range with ints excludes the
    /// upper bound, so every index stays valid.
    /// </summary>
    private string[] m_tips = new string[] 
    { 
        "aimAnimal", 
        "animalDrop", 
        "dropDiamond", 
        "flyPig", 
        "handsel", 
        "hitedAnimal", 
        "hitedBigLion", 
        "hitedLittleLion", 
        "pullarCount", 
        "pullarIntro", 
        "specialEnergy" 
    };

    private void createLoading()
    {
        m_NGUICamObj = GameObject.Find("NGUICamera");

        //创建进度条面板
        m_loadingPanel = NGUIComponentFactory.createPanel(m_NGUICamObj, "loadingPanel", new Vector3(0, 0, -200));

        //进度背景
        NGUIComponentFactory.createSprite<UISprite>(m_loadingPanel, "loadingBg", m_bgAtlas, "splashBG", new Vector3(0, 0, 0), UIWidget.Pivot.Center, true);

        //进度条
        m_processBar = NGUIComponentFactory.createProgressBar(m_loadingPanel, "loadingProgress", new Vector3(1, 1, 1), new Vector3(-502.3283f, -312.4442f, -1),
            new Vector2(751f, 21f), "loadingMask", new Vector3(994f, 40f, 1), new Vector3(0, 0, 0), "loadingProcess", new Vector3(950f, 13f, 1), new Vector3(26f, -4.5f, 0),
            m_loadingAtlas, UIFilledSprite.FillDirection.Horizontal, UIWidget.Pivot.Left).GetComponent<UISlider>();

        //Loading Tip
        NGUIComponentFactory.createSprite<UISprite>(m_loadingPanel, "loadingTip",
            m_loadingAtlas, m_tips[UnityEngine.Random.Range(0, m_tips.Length)], new Vector3(0, -266.4961f, -0.5f), UIWidget.Pivot.Center, true);

        //小动物
        m_smallLionAni = NGUIComponentFactory.createSpriteAni(m_loadingPanel,
            "01",
            new Vector3(60, 66, 1),
            new Vector3(-453.4908f, -275.1841f, -2),
            m_slAniAtlas, 4, true, UIWidget.Pivot.Center, true, UISpriteAnimation.AniMode.Sequence).transform;

        // In 1024×768 full screen the panel is stretched vertically by 1.0940171, which is
        // 768/702, to fill the extra height. Otherwise the window is 1024×702.
        if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
        {
            m_loadingPanel.transform.localScale = new Vector3(1f, 1.0940171f, 1f);
            Screen.SetResolution(1024, 768, true);
        }
        else
        {
            Screen.SetResolution(1024, 702, false);
        }
    }

    private void loadRes()
    {
        if (Com.USE_PACK)
        {
			string pathString = GetLoadingBgResPath();
			// Reuses a background atlas already held by LoadScene instead of loading that bundle
			// again.
			if (LoadScene.s_bgAtlas == null)
			{
				m_bgAtlas = ((GameObject)AssetBundle.CreateFromFile(pathString).mainAsset).GetComponent<UIAtlas>();
			}
			else
			{
				m_bgAtlas = LoadScene.s_bgAtlas;
			}
            
            pathString = getLoadingResPath();
            m_loadingAtlas = ((GameObject)AssetBundle.CreateFromFile(pathString).mainAsset).GetComponent<UIAtlas>();
            
            pathString = getLoadingSlAniResPath();
            m_slAniAtlas = ((GameObject)AssetBundle.CreateFromFile(pathString).mainAsset).GetComponent<UIAtlas>();


            // Runs last because it needs all three atlases to be assigned.
            createLoading();
        }
    }

    private string getLoadingResPath()
    {
        string pathString = string.Empty;
        // From loadRes only the packed branch is reached, since loadRes itself checks USE_PACK.
        if (Com.USE_PACK)
        {
            pathString = Application.streamingAssetsPath + @"/Texture/GuiTexture/loading/LoadingAtlas.bundle";
        }
        else
        {
            pathString = "Assets/RawAssets/Texture/GuiTexture/loading/LoadingAtlas.prefab";
        }

        return pathString;
    }

	public static string GetLoadingBgResPath()
	{
		string pathString = string.Empty;
		if (Com.USE_PACK)
		{
			pathString = Application.streamingAssetsPath + @"/Texture/GuiTexture/loading/loadingBgAtlas.bundle";
		}
		else
		{
			pathString = "Assets/RawAssets/Texture/GuiTexture/loading/loadingBgAtlas.prefab";
		}

		return pathString;
	}

    private string getLoadingSlAniResPath()
    {
        string pathString = string.Empty;
        if (Com.USE_PACK)
        {
            pathString = Application.streamingAssetsPath + @"/Texture/GuiTexture/loading/SmallLionAni/SmallLionAniAtlas.bundle";
        }
        else
        {
            pathString = "Assets/RawAssets/Texture/GuiTexture/loading/SmallLionAni/SmallLionAniAtlas.prefab";
        }

        return pathString;
    }
    
    protected override void Awake()
    {
        loadRes();
        base.Awake();
    }

    protected override void loadSplashMaterials()
    {
        base.loadSplashMaterials();
    }

    /// <summary>
    /// Left empty because the visible splash is the NGUI panel built in createLoading.
    /// </summary>
    protected override void drawSplashView()
    {
    }

    protected override void destroySplashMaterials()
    {
        base.destroySplashMaterials();
    }

    protected override void Update()
    {
        base.Update();

        if (m_time < 1)
        {
            // Adding deltaTime/5 fills the bar in about 5 s. At 60 fps each frame adds about
            // 0.0033, and the value is then held at 1.
            m_time += Time.deltaTime / 5f;
        }
        else if (m_time >= 1)
        {
            m_time = 1f;
        }

        if (m_processBar != null)
        {
            // Writes the slider only when the value changed.
            if (m_time != m_processBar.sliderValue)
            {
                m_processBar.sliderValue = m_time;
            }

            if (m_smallLionAni != null)
            {
                // x is interpolated from -500 to 446 by the slider value. For example, 0.5 gives x
                // = -27, so the animation rides along the bar.
                m_smallLionAni.transform.localPosition = new Vector3(Mathf.Lerp(-500, 446f, m_processBar.sliderValue), m_smallLionAni.transform.localPosition.y, m_smallLionAni.transform.localPosition.z);
            }
        }

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameObject.Destroy(m_loadingPanel);

        UnityEngine.Debug.Log("Log  : Init Game is COMPLETE : Log 500 --TL");
    }
}
