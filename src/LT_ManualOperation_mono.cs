/*
 * Provides a scratch-off surface by changing the alpha of the UISprite material's own texture.
 * Awake keeps a copy of the original pixels so that ReSet, which also runs on destroy, can restore
 * them. After Open has been called, dragging turns scratching on, shows a powder sprite animation
 * and plays a scratch sound. Each Update then maps the mouse into m_ScreenRect, clears an 18×18
 * pixel block and counts the pixels newly cleared. When the count reaches 85% of MaxPixels,
 * finishedHander runs and the component disables itself. The static instance refers to the
 * component that woke most recently.
 */
using UnityEngine;

public class LT_ManualOperation_mono : MonoBehaviour
{
    /// <summary>
    /// Target for the cleared-pixel count; progress is m_count divided by this, not by the
    /// texture's pixel count.
    /// </summary>
    private const int MaxPixels = 10314;
    private static LT_ManualOperation_mono m_instance;
    public delegate void OnFinished();

    

    private Texture2D m_tex;
    /// <summary>
    /// Screen area that maps onto the texture. It is compared directly with Input.mousePosition,
    /// whose origin is bottom-left, and changeScreenRectByResolutions replaces it every frame.
    /// </summary>
    private Rect m_ScreenRect = new Rect(840,47,256,256);

    private bool m_isScratch;
    private Color32[] m_colsBuffer;
    /// <summary>
    /// Number of distinct pixels made transparent by scratching since the last ReSet.
    /// </summary>
    private int m_count = 0;

    private bool m_isTransparent;
    private bool m_isOpen;

    private GameObject m_targetPlane;
    private UIAtlas m_powderAni;
    private GameObject m_powderEffectAni;

    public OnFinished finishedHander;


    public void ReSet()
    {
        enabled = true;
        m_isScratch = false;
        m_isOpen = false;
        m_isTransparent = false;
        m_count = 0;
        if (m_tex != null)
        {
            // Writes back the pixels saved in Awake, which undoes all scratching on the texture.
            m_tex.SetPixels32(m_colsBuffer);
            m_tex.Apply();
        }
    }

    void Awake()
    {
        m_instance = this;

        m_tex = null;
        if (null == m_tex)
        {
            m_tex = (Texture2D)gameObject.GetComponent<UISprite>().material.mainTexture;
        }

        // A separate copy is needed because later changes write into m_tex itself.
        m_colsBuffer = new Color32[m_tex.width * m_tex.height];
        Color32[] cols = m_tex.GetPixels32();
        for (int h = 0; h < m_tex.height; ++h)
        {
            for (int w = 0; w < m_tex.width; ++w)
            {
                m_colsBuffer[h * m_tex.width + w] = cols[h * m_tex.width + w];
            }
        }

        m_count = 0;
    }

    void Start()
    {
        m_targetPlane = GameObject.Find("LotteryTicket(panel)");
        m_powderAni = SpriteAtlasManager.instance.getAtlas(SPRITE_ATLAS.POWDER);
        ButtonBaseBehaviour_mono behaviour = gameObject.GetComponent<ButtonBaseBehaviour_mono>();
        // Dragging only scratches after Open, and the sound is started again whenever it is not
        // already playing.
        behaviour.dragHander = (GameObject target, Vector2 curDelta) =>
        {
            if (m_isOpen)
            {
                m_isScratch = true;
                createPowderAnimation();
                if (!AudioManager.instance.IsPlaying("ggk.ogg", false))
                {
                    AudioManager.instance.PlayAudio("ggk.ogg", 0.0f, false);
                }
            }
        };

        // Releasing the mouse stops scratching and removes the powder effect.
        behaviour.mouseUpHander = (GameObject target, Vector2 pos) =>
        {
            m_isScratch = false;
            destroyPowderAnimation();
        };

        // Leaving the sprite stops the sound and scratching, but the powder effect stays until
        // mouse-up.
        behaviour.hoverOut = delegate(GameObject target)
        {
            if (AudioManager.instance.IsPlaying("ggk.ogg", false))
            {
                AudioManager.instance.StopAudio("ggk.ogg", 0.0f);
            }
            m_isScratch = false;
        };
    }

    void Update()
    {
        movePowderAnimation();
        changeScreenRectByResolutions();
        if (m_isScratch && m_isOpen)
        {
            ChangeTex(ScreenPointToTexRect(Input.mousePosition), m_tex);

            // Example: 8767 of 10314 pixels gives 0.85001 and triggers; 8766 gives 0.84991 and
            // does not. Disabling stops Update, so the handler runs once until ReSet enables the
            // component again.
            float progressNum = m_count * 1.0f / MaxPixels;
            if (progressNum >= 0.85f)
            {
                if (finishedHander != null)
                {
                    finishedHander();
                }
                enabled = false;
            }
        }
    }

    void OnDestroy()
    {
        ReSet();
    }

    /// <summary>
    /// Forces completion: with m_count at MaxPixels, the next Update that also finds m_isOpen set
    /// computes 1.0 and calls finishedHander.
    /// </summary>
    public void Finished()
    {
        m_isScratch = true;
        m_count = MaxPixels;
    }

    /// <summary>
    /// 根据屏幕分辨率改变刮开比较框
    /// </summary>
    private void changeScreenRectByResolutions()
    {
        if (OptionCfg.instance.CurScreenMode == ScreenMode_E.FULL_SCREEN_1024_768)
        {
            // Only the y offset of the scratch area depends on the screen mode; x and the 256×256
            // size stay the same.
            m_ScreenRect = new Rect(840, 99, 256, 256);
        }
        else
        {
            m_ScreenRect = new Rect(840, 70, 256, 256);
        }
    }

    private void ChangeTex(Rect rect, Texture2D tex)
    {
        if (tex == null)
        {
            return;
        }
        Color32[] cols = tex.GetPixels32();
        int maxX = (int)(rect.x + rect.width);
        int maxY = (int)(rect.y + rect.height);
        // The loops cover the rect clipped to the texture bounds. Pixels that are already
        // transparent are skipped, so m_count counts each pixel once. An empty rect changes no
        // pixels, but the texture is still uploaded.
        for (int h = (int)(rect.y); h < maxY; ++h)
        {
            for (int w = (int)(rect.x); w < maxX; ++w)
            {
                if ((w >= 0 && w < tex.width) && (h >= 0 && h < tex.height))
                {
                    if (cols[h * tex.width + w].a <= 0)
                    {
                        continue;
                    }
                    cols[h * tex.width + w].a = 0;
                    ++m_count;
                }

            }
        }
        tex.SetPixels32(cols);
        tex.Apply();
    }

    /// <summary>
    /// Subtracts m_ScreenRect's corner to turn mouse coordinates into texture pixels; Unity
    /// textures also count rows from the bottom. Outside the area it returns an empty rect.
    /// Example: with the rect at (840, 70), a mouse at (900, 150) gives an 18×18 block starting at
    /// pixel (60, 80).
    /// </summary>
    private Rect ScreenPointToTexRect(Vector2 pos)
    {
        Rect texRect = new Rect(0, 0, 0, 0);
        if (m_ScreenRect.Contains(pos))
        {
            texRect.x = pos.x - m_ScreenRect.x;
            texRect.y = pos.y - m_ScreenRect.y;
            // 取半径为9的一小块区域为被刮开区域
            texRect.width = 18;
            texRect.height = 18;
        }
        return texRect;
    }

    //! 变透明
    public void ChangeTransparent()
    {
        if (null == m_tex)
        {
            m_tex = (Texture2D)gameObject.GetComponent<UISprite>().material.mainTexture;
        }
        // Clears every pixel's alpha without touching m_count, then marks the surface transparent
        // and closes it to scratching.
        Color32[] cols = m_tex.GetPixels32();

        for (int h = 0; h < m_tex.height; ++h)
        {
            for (int w = 0; w < m_tex.width; ++w)
            {
                if ((w >= 0 && w < m_tex.width) && (h >= 0 && h < m_tex.height))
                {
                    if (cols[h * m_tex.width + w].a == 0)
                    {
                        continue;
                    }
                    cols[h * m_tex.width + w].a = 0;
                }
            }
        }
        m_tex.SetPixels32(cols);
        m_tex.Apply();
        m_isTransparent = true;
        m_isOpen = false;
        destroyPowderAnimation();
    }

    public void Open()
    {
        m_isOpen = true;
    }

    public bool IsScratch()
    {
        return m_isScratch;
    }

    public bool IsTransparent()
    {
        return m_isTransparent;
    }

    //! 产生粉尘效果
    private void createPowderAnimation()
    {
        // Only one powder animation exists at a time; movePowderAnimation keeps it under the
        // cursor each frame.
        if (null == m_powderEffectAni)
        {
            // The mouse's offset from the screen centre is used as the local position under
            // m_targetPlane.
            float posX = Input.mousePosition.x - Screen.width / 2f;
            float posY = -Screen.height / 2f + Input.mousePosition.y;
            m_powderEffectAni = NGUIComponentFactory.createSpriteAni(m_targetPlane, "01", new Vector3(30f, 51f, 1f),
                    new Vector3(posX, posY, -6f), m_powderAni, 21, true, UIWidget.Pivot.Top, true, UISpriteAnimation.AniMode.Sequence);
        }
    }

    private void movePowderAnimation()
    {
        if (null != m_powderEffectAni)
        {
            float posX = Input.mousePosition.x - Screen.width / 2f;
            float posY = -Screen.height / 2f + Input.mousePosition.y;
            m_powderEffectAni.transform.localPosition = new Vector3(posX, posY, -6f);
        }
    }

    private void destroyPowderAnimation()
    {
        if (null != m_powderEffectAni)
        {
            Destroy(m_powderEffectAni);
            m_powderEffectAni = null;
        }
    }

    public static LT_ManualOperation_mono instance
    {
        get
        {
            return m_instance;
        }
    }
}
