/*
 * Shows a prize banner for a lottery ticket result on this object and removes it 4 seconds later.
 * showBigPrizeResult replaces any panel still shown with a new one, then fills it by reward type:
 * the general and best types get a background, a headline sprite, coin digits, a particle effect
 * and a share entry, and the RuHua type gets a sprite animation. The RuHua animation's resource
 * may need loading first; in that case the nested subscriber calls createRuHuaPrizeEffect again
 * when the load ends. A pending delayed destroy and per-frame polling in Update both remove the
 * panel through destoryBigPrizeEffect.
 */
using System;
using UnityEngine;

public class LotteryTicketBigPrizeDisplay_mono : MonoBehaviour
{
    /// <summary>
    /// Only the two onLoadEnd overloads that receive an AssetBundle or an Object do anything, and
    /// both call createRuHuaPrizeEffect again so it can repeat the lookup; start, progress, error
    /// and byte-array completion are ignored, so a failed load shows no animation.
    /// </summary>
    public class GetAniResSubscriber : IResourceLoadSubscriber
    {
        private LotteryTicketBigPrizeDisplay_mono m_behavior;
		
		public GetAniResSubscriber(LotteryTicketBigPrizeDisplay_mono behavior)
        {
            this.m_behavior = behavior;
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
			 m_behavior.createRuHuaPrizeEffect();
        }
        public void onLoadEnd(ResourceItem item, UnityEngine.Object obj)
        {
			 m_behavior.createRuHuaPrizeEffect();
        }
    }
	/// <summary>
	/// Set in Awake, so it is null until an instance has woken; if several instances wake, the last
	/// one wins.
	/// </summary>
	public static LotteryTicketBigPrizeDisplay_mono instance
    {
        get
        {
            return LotteryTicketBigPrizeDisplay_mono.m_instance;
        }
    }
	
	private static LotteryTicketBigPrizeDisplay_mono m_instance;

	private UIAtlas m_lotteryAtlas;
	private UIAtlas m_arrowAtlasAni;
	private GameObject m_topPlane;
	private GameObject m_loveAni;
	private GameObject m_prizePlane;
	/// <summary>
	/// Root of the RuHua sprite animation, kept so hideAni can fade it out.
	/// </summary>
	private GameObject m_Ani;
	
	private void Awake()
	{
		m_instance = this;
	}
	
	private void Start()
	{
		m_topPlane = this.gameObject;
		if(null == m_topPlane)
		{
			Debug.LogError("Error : m_topPlane is NULL");
		}
		
		// Atlas 213 supplies the sprites for the general and best banners; if it is missing the
		// error is logged and Start carries on.
		m_lotteryAtlas = SpriteAtlasManager.instance.getAtlas(213);
		if(null == m_lotteryAtlas)
		{
			Debug.LogError("Error : LotteryTicketBigPrizeDisplay_mono : m_lotteryAtlas is null");
		}
	}
	
	private void Update()
	{
		// Checked every frame, so the banner goes away as soon as the handsel entry is active;
		// destoryBigPrizeEffect does nothing when no panel exists, so repeated calls are harmless.
		if(LotteryTicketBehaviour_mono.instance.IsEntryHandsel)
		{
			destoryBigPrizeEffect();
		}
	}
	
	public void showBigPrizeResult(RewardType rewardType,string coinnumber)
	{
		// A new result replaces any banner still on screen instead of stacking a second panel.
		if(null != m_prizePlane)
		{
			UnityEngine.Object.Destroy(m_prizePlane);
		}
		
		m_prizePlane = NGUIComponentFactory.createPanel(m_topPlane,"m_prizePlane",new Vector3(0.0f,0.0f,0.0f),false);
		
		switch(rewardType)
		{
			case RewardType.GENERAL:
				creatBigPrizeEffect(coinnumber);
			break;
		
			case RewardType.BEST:
				createSuperPrizeEffect(coinnumber);
			break;

			// TEN and LOVE add nothing to the panel, but the empty panel still gets the same 4
			// second removal timer.
			case RewardType.TEN:
			break;
		
			case RewardType.LOVE:
			break;

			case RewardType.RUHUA37:
				createRuHuaPrizeEffect();
			break;
		}
		
		// Restarting the timer gives each result its full display time: a result at 0 s and
		// another at 3 s lead to removal at 7 s, not 4 s.
		if(this.IsInvoking("destoryBigPrizeEffect"))
		{
			this.CancelInvoke("destoryBigPrizeEffect");
		}
		
		this.Invoke("destoryBigPrizeEffect", 4.0f);
	}
	
	private void creatBigPrizeEffect(string coinnumber)
	{
		// Background at the center, headline 28 units higher, coin digits below, particle 18
		// played, and a share entry at the bottom.
		NGUIComponentFactory.createSprite<UISprite>(m_prizePlane,"bigPrizeback",m_lotteryAtlas,"bigPrizeback",new Vector3(0.0f,0.0f,0.0f),UIWidget.Pivot.Center,true);
		NGUIComponentFactory.createSprite<UISprite>(m_prizePlane,"bigPrize",m_lotteryAtlas,"bigPrize",new Vector3(0.0f,28.0f,-1.0f),UIWidget.Pivot.Center,true);
		ShowNumResult.instance.createNumSprite(m_prizePlane, m_lotteryAtlas, coinnumber, "coin", new Vector3(24.0f,-65.0f,-1.0f), new Vector3(24.0f,49.0f,1.0f), "a");
		
		ParticleManager.instance.PlayParticle(18, -1.0f);
	
		GameObject weiboEntry = WeiboShare_mono.instance.createWeiboEntry(m_prizePlane,new Vector3(0.0f,-130.0f,-1.0f),new Vector3(76.0f,82.0f,1.0f));

		// If no share entry is created the banner is still shown without it.
		if(weiboEntry == null)
      	{
       		return;
       	}
		
       	ButtonBaseBehaviour_mono comp = weiboEntry.GetComponent<ButtonBaseBehaviour_mono>();
       	// The click handler only sets Weibo.instance.type.
       	comp.clickHander = (GameObject target) =>
       	{
			Weibo.instance.type = 6;
       	};
	}

	private void createSuperPrizeEffect(string coinnumber)
	{
		NGUIComponentFactory.createSprite<UISprite>(m_prizePlane,"bigPrizeback",m_lotteryAtlas,"bigPrizeback",new Vector3(0.0f,0.0f,0.0f),UIWidget.Pivot.Center,true);
		// Differs from creatBigPrizeEffect only in using the "superPrize" headline sprite.
		NGUIComponentFactory.createSprite<UISprite>(m_prizePlane,"superPrize",m_lotteryAtlas,"superPrize",new Vector3(0.0f,28.0f,-1.0f),UIWidget.Pivot.Center,true);
		ShowNumResult.instance.createNumSprite(m_prizePlane, m_lotteryAtlas, coinnumber, "coin", new Vector3(24.0f,-65.0f,-1.0f), new Vector3(24.0f,49.0f,1.0f), "a");
		
		ParticleManager.instance.PlayParticle(18, -1.0f);
		
		GameObject weiboEntry = WeiboShare_mono.instance.createWeiboEntry(m_prizePlane,new Vector3(0.0f,-130.0f,-1.0f),new Vector3(76.0f,82.0f,1.0f));

		if(weiboEntry == null)
      	{
       		return;
       	}
		
       	ButtonBaseBehaviour_mono comp = weiboEntry.GetComponent<ButtonBaseBehaviour_mono>();
       	comp.clickHander = (GameObject target) =>
       	{
			Weibo.instance.type = 6;
       	};
	}
	
	private void createRuHuaPrizeEffect()
	{
		object obj = GameKernalObjects.resourceManager.getResource(2029);
		ResourceItem resItem = GameKernalObjects.getResourceItem(2029);
		
		// A null resource starts an asynchronous load and returns; the subscriber runs this method
		// again when the load completes.
		if(obj == null)
		{				
			GameKernalObjects.resourceManager.load(resItem,new GetAniResSubscriber(this));
		}
		else
		{
			UIAtlas loveAtlas = null;
			
			GameObject lovePrefab = null;
			// With packing on, the cached resource is an AssetBundle whose mainAsset is the
			// prefab; otherwise the resource is the prefab itself.
			if(Com.USE_PACK)
			{
				lovePrefab = (GameObject)((AssetBundle)obj).mainAsset;
			}
			else
			{
				lovePrefab = (GameObject)obj;
			}
			//create atlas with love prefab
			loveAtlas = lovePrefab.GetComponent<UIAtlas>();
			
			UISpriteAnimation ani = null;
			ani = NGUIComponentFactory.createSpriteAni(m_prizePlane,"ruHua01",new Vector3(512.0f,473.0f,1.0f),new Vector3(0.0f,-140f,-1.0f),loveAtlas,7,false,UIWidget.Pivot.Center,true,UISpriteAnimation.AniMode.Sequence).GetComponent<UISpriteAnimation>();
			m_Ani = ani.gameObject;
			// After one full pass of the animation, hideAni runs 1 second later and fades it out.
			ani.onFinishedPlayOne = delegate()
			{
				this.Invoke("hideAni",1.0f);
			};
				
			ParticleManager.instance.PlayParticle(25, -1.0f);
		}
	}
	
	private void hideAni()
	{
		// Guards against the animation having been destroyed along with the panel before the
		// delayed call runs.
		if(m_Ani)
		{
			TweenAlpha ta = m_Ani.AddComponent<TweenAlpha>();
			ta.from = 1.0f;
			ta.to = 0.0f;
			ta.duration = 1.0f;
    	    ta.Play(true);  			
		}
	}
	
	public void destoryBigPrizeEffect()
	{
		// Clears the field after destroying, so showBigPrizeResult and Update can tell that no
		// banner is shown.
		if(null == m_prizePlane)
		{
			return;
		}
		
		UnityEngine.Object.Destroy(m_prizePlane);
		m_prizePlane = null;
	}
}
