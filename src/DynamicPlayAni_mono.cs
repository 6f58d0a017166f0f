/*
 * Plays a frame-by-frame sprite animation from an atlas resource fetched by id, loading the
 * resource first if needed. playAni and playAni2 store their arguments in fields and call Play or
 * Play2. If the resource is not yet available, a subscriber starts a load and re-enters the same
 * method when it ends, using the stored fields. Each time a non-looping play finishes, the
 * finished callbacks run, then an optional alpha fade, then finshed. finshed fires the
 * delete-before callbacks and, when isDestroy is set, removes either the whole object or only the
 * created sprite and this component, depending on which entry point started playback.
 */
using UnityEngine;

public class DynamicPlayAni_mono : MonoBehaviour {

    private string m_firstSpriteName;
    private Vector3 m_scale;
    private Vector3 m_pos;
    private int m_resourceId;
    private int m_fps;
    private bool m_loop;
    private bool m_isDestroy;
    private UIWidget.Pivot m_pivot;
    private bool m_makePixelPerfect;
    private UISpriteAnimation.AniMode m_playMode;

    private UISpriteAnimation m_spriteAni;

    /// <summary>
    /// Records which entry point started playback. PlayAni_1 cleanup destroys the whole host
    /// object, while PlayAni_2 cleanup destroys only the created sprite object and this component,
    /// leaving the host in place.
    /// </summary>
    private enum PlayStyle
    {
        PlayAni_1,
        PlayAni_2,
    }
    private PlayStyle m_playStyle = PlayStyle.PlayAni_1;

    /// <summary>
    /// Set by setDelayTime. When enabled, a finished play fades alpha from 1 to 0.1 over
    /// m_delayDisappearTime seconds before cleanup.
    /// </summary>
    private float m_delayDisappearTime = 0.0f;
    private bool m_isDelayDisappear = false;

    private void Awake()
    {
        
    }

    #region 回调

    public delegate void AniPlayBefore();
    private AniPlayBefore m_beforePlay;
    public AniPlayBefore onBeforePlay
    {
        get { return m_beforePlay; }
        // Each of these callback setters adds with +=, so handlers accumulate across assignments.
        set { m_beforePlay += value; }
    }

    public delegate void AniFinishedPlay(DynamicPlayAni_mono dynameic);
    private AniFinishedPlay m_finishedPlay;

    public AniFinishedPlay onFinishedPlay
    {
        get { return m_finishedPlay; }
        set { m_finishedPlay += value; }
    }

    private AniFinishedPlay m_deleteBefore;
    public AniFinishedPlay onDeleteBefore
    {
        get { return m_deleteBefore; }
        set { m_deleteBefore += value; }
    }

    #endregion

    private void init()
    {
        m_firstSpriteName = string.Empty;
        m_scale = Vector3.zero;
        m_pos = Vector3.zero;
        m_resourceId = 0;
        m_fps = 0;
        m_loop = false;
        m_isDestroy = false;
        m_pivot = UIWidget.Pivot.Center;
        m_makePixelPerfect = false;
        m_spriteAni = null;
        m_playStyle = PlayStyle.PlayAni_1;

        m_delayDisappearTime = 0.0f;
        m_isDelayDisappear = false;

        m_beforePlay = null;
        m_finishedPlay = null;
        m_deleteBefore = null;

        m_playMode = UISpriteAnimation.AniMode.Sequence;
    }

    /// <summary>
    /// With the defaults, isDestroy is true, so a non-looping play destroys the whole host object
    /// once it finishes.
    /// </summary>
    public void playAni(string firstSpriteName, int resourceId, Vector3 scale, Vector3 pos,
                        int fps, bool loop = false, bool isDestroy = true, UIWidget.Pivot pivot = UIWidget.Pivot.Center,
                        bool makePixelPerfect = true, UISpriteAnimation.AniMode playMode = UISpriteAnimation.AniMode.Sequence)
    {
        m_firstSpriteName = firstSpriteName;
        m_scale = scale;
        m_pos = pos;
        m_resourceId = resourceId;
        m_fps = fps;
        m_loop = loop;
        m_isDestroy = isDestroy;
        m_pivot = pivot;
        m_makePixelPerfect = makePixelPerfect;
        m_playStyle = PlayStyle.PlayAni_1;
        m_playMode = playMode;

        Play();
    }

    public void playAni2(string firstSpriteName, int resourceId, Vector3 scale, Vector3 pos,
                        int fps, bool loop = false, bool isDestroy = true, UIWidget.Pivot pivot = UIWidget.Pivot.Center,
                        bool makePixelPerfect = true, UISpriteAnimation.AniMode playMode = UISpriteAnimation.AniMode.Sequence)
    {
        m_firstSpriteName = firstSpriteName;
        m_scale = scale;
        m_pos = pos;
        m_resourceId = resourceId;
        m_fps = fps;
        m_loop = loop;
        m_isDestroy = isDestroy;
        m_pivot = pivot;
        m_makePixelPerfect = makePixelPerfect;
        m_playStyle = PlayStyle.PlayAni_2;
        m_playMode = playMode;

        Play2();
    }

    private void Play()
    {
        // If the resource is not yet loaded, loading starts and this method returns without
        // calling onBeforePlay. The subscriber then calls Play again, which reads the stored
        // fields.
        object resObj = GameKernalObjects.resourceManager.getResource(m_resourceId);
        ResourceItem item = GameKernalObjects.getResourceItem(m_resourceId);
        if (null == resObj)
        {
            GameKernalObjects.resourceManager.load(item, new DynamicAniResSubscriber(this));
            return;
        }

        UIAtlas targetAtlas = null;
        GameObject atlasPre = null;
        // With packing on, the resource is an AssetBundle whose mainAsset is the atlas prefab.
        // Otherwise the resource is the prefab itself.
        if(Com.USE_PACK)
        {
            atlasPre = ((AssetBundle)resObj).mainAsset as GameObject;
        }
        else
        {
            atlasPre = resObj as GameObject;
        }
        targetAtlas = atlasPre.GetComponent<UIAtlas>();

        if(null != m_beforePlay)
        {
            m_beforePlay();
        }

        m_spriteAni = NGUIComponentFactory.createSpriteAni(gameObject, m_firstSpriteName, m_scale, m_pos, targetAtlas, m_fps,
                                                        m_loop, m_pivot, m_makePixelPerfect, m_playMode).GetComponent<UISpriteAnimation>();

        // For a looping animation this handler does nothing, so it keeps running until destroyAni
        // is called.
        m_spriteAni.onFinishedPlayOne = delegate
        {
            if (!m_loop)
            {
                if (null != m_finishedPlay)
                {
                    m_finishedPlay(this);
                }

                // The fade runs after the finished callbacks, so those callbacks see the sprite at
                // full alpha.
                if (m_isDelayDisappear)
                {
                    delayDisappear();
                }
                else
                {
                    finshed();
                }
            }
        };
    }

    /// <summary>
    /// Works the same way as Play, except that the pending-load case logs the id and its subscriber
    /// re-enters Play2.
    /// </summary>
    private void Play2()
    {
        object resObj = GameKernalObjects.resourceManager.getResource(m_resourceId);
        ResourceItem item = GameKernalObjects.getResourceItem(m_resourceId);
        if (null == resObj)
        {
            Debug.Log("log: Play2(): m_resourceId = " + m_resourceId + " --ZQ");
            GameKernalObjects.resourceManager.load(item, new DynamicAniResSubscriber2(this));
            return;
        }

        UIAtlas targetAtlas = null;
        GameObject atlasPre = null;
		if(Com.USE_PACK)
        {
            atlasPre = ((AssetBundle)resObj).mainAsset as GameObject;
        }
        else
        {
            atlasPre = resObj as GameObject;
        }
        targetAtlas = atlasPre.GetComponent<UIAtlas>();
		
		if(null != m_beforePlay)
        {
            m_beforePlay();
        }

        m_spriteAni = NGUIComponentFactory.createSpriteAni(gameObject, m_firstSpriteName, m_scale, m_pos, targetAtlas, m_fps,
                                                        m_loop, m_pivot, m_makePixelPerfect, m_playMode).GetComponent<UISpriteAnimation>();

        m_spriteAni.onFinishedPlayOne = delegate
        {
            if (!m_loop)
            {
                if (null != m_finishedPlay)
                {
                    m_finishedPlay(this);
                }

                if (m_isDelayDisappear)
                {
                    delayDisappear();
                }
                else
                {
                    finshed();
                }
            }
        };
    }

    /// <summary>
    /// Marks the animation as destroyed so Reset no longer touches it. onDeleteBefore runs only
    /// when finished is true.
    /// </summary>
    public void destroyAni(bool finished = false)
    {
        switch (m_playStyle)
        {
            case PlayStyle.PlayAni_1:
                m_isDestroy = true;

                if (finished && null != m_deleteBefore)
                {
                    m_deleteBefore(this);
                }    
                Destroy(gameObject);
                break;
            case PlayStyle.PlayAni_2:
                m_isDestroy = true;

                if (finished && null != m_deleteBefore)
                {
                    m_deleteBefore(this);
                }
                // Unity's Destroy is deferred to the end of the frame, so code after this call in
                // the same frame still sees the objects.
                Destroy(m_spriteAni.gameObject);
                Destroy(this);
                break;
            default:
                break;
        }
        
    }

    public void Reset()
    {
        // Skipped when nothing has been created yet or destruction has already been requested.
        if (null != m_spriteAni && !m_isDestroy)
        {
            m_spriteAni.Reset();
        }
    }

    #region 延迟消失

    /// <summary>
    /// The flag is read when playback finishes, so calling this at any time before then takes
    /// effect. For example, setDelayTime(0.5f) fades the sprite over half a second before cleanup.
    /// </summary>
    public void setDelayTime(float delayTime, bool isDelayDisappear = true)
    {
        m_delayDisappearTime = delayTime;
        m_isDelayDisappear = isDelayDisappear;
    }

    private void delayDisappear()
    {
        // The tween is added to the sprite object, and its finish calls finshed, so cleanup waits
        // for the fade.
        TweenAlpha ta = m_spriteAni.gameObject.AddComponent<TweenAlpha>();
        ta.from = 1.0f;
        ta.to = 0.1f;
        ta.duration = m_delayDisappearTime;

        ta.onFinishedAndDisabled = delegate(UITweener tween) 
        {
            finshed();
        };
    }

    #endregion

    /// <summary>
    /// Unlike destroyAni, this always fires onDeleteBefore. Destruction happens only when isDestroy
    /// was set; otherwise the sprite remains and can be replayed through Reset.
    /// </summary>
    private void finshed()
    {
        switch (m_playStyle)
        {
            case PlayStyle.PlayAni_1:
                if (null != m_deleteBefore)
                {
                    m_deleteBefore(this);
                }

                if (m_isDestroy)
                {
                    Destroy(gameObject);
                }
                break;
            case PlayStyle.PlayAni_2:
                if (null != m_deleteBefore)
                {
                    m_deleteBefore(this);
                }

                if (m_isDestroy)
                {
                    Destroy(m_spriteAni.gameObject);
                    Destroy(this);
                }
                break;
            default:
                break;
        }
    }

    #region 图集加载

    /// <summary>
    /// Only the two load-end overloads act; start, progress and error are empty. A failed load
    /// therefore never plays and never fires any callback.
    /// </summary>
    class DynamicAniResSubscriber : IResourceLoadSubscriber
    {
        public DynamicAniResSubscriber(DynamicPlayAni_mono behavior)
        {
            m_behavior = behavior;
            if (null == m_behavior)
            {
                Debug.LogError("Error : m_behavior == NULL : Error 213 --ZQ");
            }
        }

        public void onLoadStart(ResourceItem item)
        {
        }

        public void onLoadProgress(ResourceItem item, float progress)
        {
        }

        public void onLoadError(ResourceItem item, string error)
        {
        }

        public void onLoadEnd(ResourceItem item, byte[] fileBytes)
        {
        }

        /// <summary>
        /// Both load-end forms re-enter Play, which reads the now-loaded resource back from the
        /// resource manager rather than using the argument.
        /// </summary>
        public void onLoadEnd(ResourceItem item, AssetBundle bundle)
        {
            m_behavior.Play();
        }

        public void onLoadEnd(ResourceItem item, Object obj)
        {
            m_behavior.Play();
        }

        private DynamicPlayAni_mono m_behavior;
    }
    
    /// <summary>
    /// Does the same as DynamicAniResSubscriber but re-enters Play2, so PlayAni_2 cleanup is
    /// preserved after an asynchronous load.
    /// </summary>
    class DynamicAniResSubscriber2 : IResourceLoadSubscriber
    {
        public DynamicAniResSubscriber2(DynamicPlayAni_mono behavior)
        {
            m_behavior = behavior;
            if (null == m_behavior)
            {
                Debug.LogError("Error : m_behavior == NULL : Error 212 --ZQ");
            }
        }

        public void onLoadStart(ResourceItem item)
        {
        }

        public void onLoadProgress(ResourceItem item, float progress)
        {
        }

        public void onLoadError(ResourceItem item, string error)
        {
        }

        public void onLoadEnd(ResourceItem item, byte[] fileBytes)
        {
        }

        public void onLoadEnd(ResourceItem item, AssetBundle bundle)
        {
            m_behavior.Play2();
        }

        public void onLoadEnd(ResourceItem item, Object obj)
        {
            m_behavior.Play2();
        }

        private DynamicPlayAni_mono m_behavior;
    }

    #endregion
}
