/*
 * Plays a pop-up for a received item as a state machine, Idle → Moving_Up → Stay_Show → Fading →
 * Idle, driven by the callbacks of three AUITweener objects. Play moves the container from
 * m_movingStartPos to m_movingEndPos, and the open-box sprite sheet then plays. Its PLAY_END event
 * shows the shuffle effect, title, item icon and name for m_stayShowDuration seconds. A fade then
 * lowers alpha and scale, and the container removes itself and resets. A Play call that arrives
 * while the pop-up is not Idle becomes an ItemToPlay command in m_playQueue. The queue is served
 * when a show period ends, which swaps in the next item without repeating the move, and again
 * after the fade.
 */
using UnityEngine;

public class ItemGetAnimation : AUIDisplayObjectContainer
{
    /// <summary>
    /// A deferred request for one item. exec chooses its path from the animation's state when it
    /// runs. From Idle it adds the container back and starts the whole sequence. From Stay_Show it
    /// only swaps the item and restarts the show timer. In Moving_Up or Fading it does nothing.
    /// </summary>
    private class ItemToPlay : IRequestCommand
    {
        private ItemGetAnimation m_animation;
        private DropItem m_dropItem;
        private AUIDisplayObjectContainer m_parent;

        public ItemToPlay(ItemGetAnimation animation, DropItem dropItem, AUIDisplayObjectContainer parent)
        {
            m_animation = animation;
            m_dropItem = dropItem;
            m_parent = parent;
        }

        public void exec()
        {
            if (m_animation.m_state == State.Idle)
            {
                m_parent.addChild(m_animation);
                m_animation.Play(m_dropItem);
            }
            else if (m_animation.m_state == State.Stay_Show)
            {
                m_animation.m_dropItem = m_dropItem;
                m_animation._ShowItemDetail();
            }
        }
    }

    private enum State
    {
        Idle, Moving_Up, Stay_Show, Fading
    }


    private float m_movingDuration = 0.5f;
    private float m_stayShowDuration = 3f;
    private float m_fadingOutDuration = 1f;

    /// <summary>
    /// Computed when the object is built, so it uses the screen height at that moment; _Reset puts
    /// y back here.
    /// </summary>
    private float m_movingStartPos = Screen.height + 60f;
    private float m_movingEndPos = 580f;

    private DropItem m_dropItem;

    private AUILabel m_lbItemDescription;
    private AUISpriteSheet m_aniOpenBox;
    private AUISpriteSheet m_aniShuffle;
    private AUIImage m_titleImg;
    private AUISimpleTexture m_itemIconSprite;
    private PlatformInventoryIcon m_itemIconData;

    private State m_state;
    private RequestQueue m_playQueue;

    AUITweener m_movingUpTweener;
    AUITweener m_stayShowTweener;
    AUITweener m_fadingOutTweener;

    public ItemGetAnimation()
    {
        // Children are placed around this centre point, which is why each one is offset by minus
        // half its own width or height.
        x = Screen.width * 0.5f;
        y = m_movingStartPos;
        m_playQueue = new RequestQueue();

        m_state = State.Idle;

        m_lbItemDescription = new AUILabel();
        m_lbItemDescription.textColor = Color.yellow;
        m_lbItemDescription.outlineColor = Color.black;
        m_lbItemDescription.width = Screen.width;
        m_lbItemDescription.height = 30f;
        m_lbItemDescription.alignment = TextAnchor.MiddleCenter;
        m_lbItemDescription.textClipping = TextClipping.Overflow;
        // The label is as wide as the screen and shifted left by half of it, so its centred text
        // lines up with the container's x.
        m_lbItemDescription.x = -Screen.width * 0.5f;
        m_lbItemDescription.y = -45f;
        m_lbItemDescription.font = GameKernalObjects.dynamicTextStyle.font;
        m_lbItemDescription.fontStyle = FontStyle.Bold;
        m_lbItemDescription.fontSize = 14;




        AUIAtlas atlas = PrefabManager.instance.getPrefab((uint)(ResourceId.PIC_UI_SPRITE_ATLAS)).GetComponent<AUIAtlas>();
        m_aniOpenBox = new AUISpriteSheet_Pingpong(atlas, "aniItemGetBox", 127, 128, 8, 15);
        m_aniOpenBox.x = -m_aniOpenBox.width * 0.5f;
        m_aniOpenBox.y = -m_aniOpenBox.height * 0.5f;

        m_aniOpenBox.addEventListener(SPRITE_EVENT.PLAY_END, _OpenBoxAniEnd);
        m_aniOpenBox.addEventListener(SPRITE_EVENT.STOP, delegate(AUIEvent auiEvent)
        {
            m_aniOpenBox.stop();
        });

        addChild(m_aniOpenBox);

        m_aniShuffle = new AUISpriteSheet_Loop(atlas, "shuffleEffect", 184, 213, 5, 5);
        m_aniShuffle.x = -m_aniShuffle.width * 0.5f;
        m_aniShuffle.y = -m_aniShuffle.height * 0.5f;

        m_titleImg = new AUIImage(atlas, "aniItemGetTitle");
        m_titleImg.x = -m_titleImg.width * 0.5f;
        m_titleImg.y = -m_titleImg.height * 2f;

        m_playQueue = new RequestQueue();
        m_itemIconSprite = new AUISimpleTexture();
        m_itemIconSprite.x = -20f;
        m_itemIconSprite.y = -19f;
        m_itemIconData = null;

        m_movingUpTweener = new AUITweener(m_movingDuration);
        m_movingUpTweener.onProgress = _MovingUpProgress;
        m_movingUpTweener.onFinished = _MovingUpFinished;

        m_stayShowTweener = new AUITweener(m_stayShowDuration);
        m_stayShowTweener.onFinishedAndDisabled = _StayShowFinished;

        m_fadingOutTweener = new AUITweener(m_fadingOutDuration);
        m_fadingOutTweener.onProgress = _FadingOutProgress;
        m_fadingOutTweener.onFinished = _FadingOutFinished;
    }

    public void Play(DropItem dropItem)
    {
        AUIStage.instance.addChild(this);

        if (m_state == State.Idle)
        {
        	// _Reset removes children and clears state left over from the previous item before the
        	// new one starts.
        	_Reset();
        	m_dropItem = dropItem;
        	addChild(m_aniOpenBox);
        	m_state = State.Moving_Up;
        	m_movingUpTweener.StartTween();
        }
        else
        {
        	// While busy, the item is queued together with the current parent and played later
        	// from _StayShowFinished or _FadingOutFinished.
        	m_playQueue.addRequest(new ItemToPlay(this, dropItem, parent));
        }
    }

    private void _MovingUpProgress(float factor)
    {
        // factor runs from 0 to 1 over m_movingDuration (0.5 s); y goes from m_movingStartPos to
        // 580 through MathUtils.CubicAccelerateLerp.
        y = MathUtils.CubicAccelerateLerp(m_movingStartPos, m_movingEndPos, factor);
    }

    private void _MovingUpFinished(AUITweener tweener)
    {
        m_state = State.Stay_Show;

        m_aniOpenBox.play((int)AUI_CONST.DEFAULT_INDEX);
    }



    private void _OpenBoxAniEnd(AUIEvent auiEvent)
    {
        // The box sheet is paused rather than stopped, so _StayShowFinished can resume it while
        // the fade runs.
        m_aniOpenBox.pause();

        addChild(m_aniShuffle);
        m_aniShuffle.play((int)AUI_CONST.DEFAULT_INDEX);
        _ShowItemDetail();
        
    }

    private void _ShowItemDetail()
    {
        // Set here as well because queued ItemToPlay commands call this method directly, without
        // going through _MovingUpFinished.
        m_state = State.Stay_Show;

        addChild(m_titleImg);

        if (m_itemIconData != null)
        {
            // Unsubscribes from the previous item's icon so its late load cannot replace the
            // texture of the item now shown.
            m_itemIconData.inventoryLoaded -= new PlatformInventoryIcon.InventoryLoaded(_ItemTexDataLoaded);
        }
        m_itemIconData = PlatformInventoryIcon.getIcon(DropItem.getItemIconName(m_dropItem.rawType));
        if (m_itemIconData.normalTexture != null)
        {
            m_itemIconSprite.texture = m_itemIconData.normalTexture;
        }
        else
        {
            m_itemIconData.inventoryLoaded += new PlatformInventoryIcon.InventoryLoaded(_ItemTexDataLoaded);
        }
        addChild(m_itemIconSprite);

        m_lbItemDescription.text = m_dropItem.nameWithCount;
        addChild(m_lbItemDescription);

        // Each call restarts the 3-second show period, so every queued item gets its own full
        // display time.
        m_stayShowTweener.StartTween();
    }

    private void _StayShowFinished(AUITweener tweener)
    {
        // Pending items are shown one after another while the pop-up stays on screen; the fade
        // starts only when the queue is empty.
        if (m_playQueue.requestCount() > 0)
        {
            m_playQueue.doNextRequest();
        }
        else
        {
            m_state = State.Fading;
            m_fadingOutTweener.StartTween();
            m_aniOpenBox.resume();
        }
    }

    private void _FadingOutProgress(float factor)
    {
        // Alpha falls twice as fast as scale. At factor 0.5, alpha is 0 and scale is 0.75; at
        // factor 1, scale is 0.5.
        alpha = 1f - 2 * factor;
        scale = 1f - factor * 0.5f;
    }

    private void _FadingOutFinished(AUITweener tweener)
    {
        // Removing the container and calling _Reset return it to Idle before the queue is asked
        // for the next request. A request queued during the fade therefore takes the Idle path in
        // exec and plays the full sequence again.
        parent.removeChild(this);
        _Reset();
        m_playQueue.doNextRequest();
    }

    private void _Reset()
    {
        m_state = State.Idle;
        alpha = 1f;
        scale = 1f;
        y = m_movingStartPos;
        removeChild(m_titleImg);
        removeChild(m_itemIconSprite);
        removeChild(m_lbItemDescription);
        removeChild(m_aniShuffle);
        removeChild(m_aniOpenBox);
        m_aniOpenBox.reset();
        m_aniOpenBox.stop();
        m_aniShuffle.stop();

    }

    /// <summary>
    /// Runs when an icon subscribed in _ShowItemDetail finishes loading.
    /// </summary>
    private void _ItemTexDataLoaded(PlatformInventoryIcon inventoryIcon)
    {
        m_itemIconSprite.texture = inventoryIcon.normalTexture;
    }

    public override void render(float parentStageX, float parentStageY)
    {
        base.render(parentStageX, parentStageY);
    }
}
