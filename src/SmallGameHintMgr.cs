/*
 * Shows one gameplay hint at a time. PlayHintRequest picks the hint component for a drop type and
 * marks the manager BUSY. A request that arrives while BUSY is wrapped in a HintReuqest and
 * queued. When a hint calls CurHintFinished, the manager goes IDLE and runs the next queued
 * request back through PlayHintRequest; if the queue is empty, it brightens the special-energy
 * sprites again. The hint fields are null until Start adds the components, so requests made before
 * Start would reach null hints.
 */
using UnityEngine;

public class SmallGameHintMgr : MonoBehaviour 
{
	enum State_E
	{
		IDLE,
		BUSY,
	}
	
	/// <summary>
	/// One component of each hint type, all added to this GameObject in Start. m_otherHint is
	/// shared by every drop type that only needs a sprite swap.
	/// </summary>
	private SuperCannonHint m_superCannonHint = null;
	private DoubleAttackHint m_doubleAttackHint = null;
	private PushAllHint m_pushAllHint = null;
	private OtherSmallGameDropHint m_otherHint = null;
	private BarrierUpHint m_barrierUpHint = null;
	private AutoAttackHint m_autoAttackHint = null;
	private GetGoldCoinHint m_getGoldCoinHint = null;
	private GetCrystalHint m_getCrystalHint = null;
	private GetGameCoinHint m_getGameCoinHint = null;
    private GetCardChipHint m_cradChipHint = null;
	/// <summary>
	/// Holds requests that arrive while a hint is showing. CurHintFinished runs one of them per
	/// call.
	/// </summary>
	private RequestQueue m_hintQueue;
	/// <summary>
	/// IDLE lets PlayHintRequest show a hint at once, and BUSY makes it queue instead. Every
	/// request that passes the early returns sets BUSY, even when nothing is shown.
	/// </summary>
	private State_E m_state = State_E.IDLE;
	private Ihint m_curHint = null;
    /// <summary>
    /// Both objects are found by name in Start and must each carry a TweenColor, which
    /// HideSepcialEnergy and ShowSpecialEnergy drive.
    /// </summary>
    private GameObject m_specialEnergy = null;
    private GameObject m_speEnerFrame = null;

	private void Awake()
	{
		// The queue and the global registration exist from Awake, before Start adds the hint
		// components.
		m_hintQueue = new RequestQueue();
		GameKernalObjects.s_smallGameHintsMgr = this;
	}
	
	
	private void Start () 
	{
        m_specialEnergy = GameObject.Find("FilledSprite (energy)");
        m_speEnerFrame = GameObject.Find("Sprite (special energy)");

        m_superCannonHint = this.gameObject.AddComponent<SuperCannonHint>();
		m_superCannonHint.OnInit(this);
		
		m_doubleAttackHint = this.gameObject.AddComponent<DoubleAttackHint>();
		m_doubleAttackHint.OnInit(this);
		
		m_otherHint = this.gameObject.AddComponent<OtherSmallGameDropHint>();
		m_otherHint.OnInit(this);
		
		m_pushAllHint = this.gameObject.AddComponent<PushAllHint>();
		m_pushAllHint.OnInit(this);
		
		m_barrierUpHint = this.gameObject.AddComponent<BarrierUpHint>();
		m_barrierUpHint.OnInit(this);
		
		m_autoAttackHint = this.gameObject.AddComponent<AutoAttackHint>();
		m_autoAttackHint.OnInit(this);
		m_getGoldCoinHint = this.gameObject.AddComponent<GetGoldCoinHint>();
		m_getGoldCoinHint.OnInit(this);
		
		m_getCrystalHint = this.gameObject.AddComponent<GetCrystalHint>();
		m_getCrystalHint.OnInit(this);
		
		m_getGameCoinHint = this.gameObject.AddComponent<GetGameCoinHint>();
		m_getGameCoinHint.OnInit(this);

        m_cradChipHint = this.gameObject.AddComponent<GetCardChipHint>();
        m_cradChipHint.OnInit(this);
	}
	

	private void Update () 
	{

	}
	
	/// <summary>
	/// Captures one deferred request. exec replays it through PlayHintRequest, which queues it
	/// again if the manager is BUSY at that moment.
	/// </summary>
	private class HintReuqest : IRequestCommand
	{
		DropItemSubType		m_type		= DropItemSubType.DropItemSubType_Unknown;
		float				m_stayTime	= 0;
		int					m_num		= 0;
		SmallGameHintMgr	m_hitMgr	= null;
		
		public HintReuqest(SmallGameHintMgr mgr, DropItemSubType type, float time, int num)
		{
			m_hitMgr	= mgr;
			m_type 		= type;
			m_stayTime 	= time;
			m_num		= num;
		}
		
		public void exec()
		{
			m_hitMgr.PlayHintRequest(m_type,m_stayTime,m_num);
		}
	}
	
	/// <summary>
	/// time is the stay duration for timed hints. num carries an amount for GameCoins, GoldCoin and
	/// Crystal, a box type for Unknown, and a chip type for ClientItem. Requests are dropped
	/// entirely while LoadHandselGame.s_IsEnable or Com.IS_INIT_DESKTOP is true.
	/// </summary>
	public void PlayHintRequest(DropItemSubType type, float time, int num = 0)
	{
        if (LoadHandselGame.s_IsEnable == true)
        {
            return;
        }

        if (Com.IS_INIT_DESKTOP == true)
        {
            return;
        }

        if (m_state == State_E.IDLE)
        {
            // The energy sprites are dimmed only when the queue is empty at this point.
            // CurHintFinished brightens them only once nothing is left queued.
            if (m_hintQueue.isEmpty())
            {
                this.HideSepcialEnergy();
            }

            // Cleared first, so a type matching no branch leaves it null, which triggers the
            // immediate finish below.
            this.m_curHint = null;

            if (type == DropItemSubType.DropItemSubType_SuperCannon)
            {
                this.m_curHint = this.m_superCannonHint;
                this.m_curHint.OnEnter(time);
            }
            else if (type == DropItemSubType.DropItemSubType_DoubleAttack_5 ||
                     type == DropItemSubType.DropItemSubType_DoubleAttack_10)
            {
                this.m_curHint = this.m_doubleAttackHint;
                this.m_curHint.OnEnter(time);
            }
            else if (type == DropItemSubType.DropItemSubType_AutoAttack_10 ||
                     type == DropItemSubType.DropItemSubType_AutoAttack_30)
            {
                this.m_curHint = this.m_autoAttackHint;
                this.m_curHint.OnEnter(time);
            }
            else if (type == DropItemSubType.DropItemSubType_GameCoins)
            {
                this.m_curHint = this.m_getGameCoinHint;
                // The amount num goes into OnEnter's float time parameter through implicit int
                // conversion.
                this.m_curHint.OnEnter(num);
            }
            else if (type == DropItemSubType.DropItemSubType_GoldCoin)
            {
                this.m_curHint = this.m_getGoldCoinHint;
                this.m_curHint.OnEnter(num);
            }
            else if (type == DropItemSubType.DropItemSubType_Crystal)
            {
                this.m_curHint = this.m_getCrystalHint;
                this.m_curHint.OnEnter(num);
            }
            else if (type == DropItemSubType.DropItemSubType_ClearPush)
            {
                this.m_curHint = this.m_pushAllHint;
                this.m_pushAllHint.OnEnter(time);
            }
            else if (type == DropItemSubType.DropItemSubType_BarrierUp)
            {
                this.m_curHint = this.m_barrierUpHint;
                this.m_curHint.OnEnter(time);
            }
            else if (type == DropItemSubType.DropItemSubType_PullparNextLayer)
            {
                // For layers other than these two nothing is shown, and the request is finished
                // at once below.
                if (Pullpar.s_curLayer == PullarLayer_E.OutLayer)
                {
                    this.m_curHint = this.m_otherHint;
                    this.m_curHint.SetSprite("get_centre", string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                    this.m_curHint.OnEnter();
                }
                else if (Pullpar.s_curLayer == PullarLayer_E.MidLayer)
                {
                    this.m_curHint = this.m_otherHint;
                    this.m_curHint.SetSprite("get_inside", string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                    this.m_curHint.OnEnter();
                }
            }
            else if (type == DropItemSubType.DropItemSubType_PullparLastLayer)
            {
                this.m_curHint = this.m_otherHint;
                this.m_curHint.SetSprite("get_return centre", string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                this.m_curHint.OnEnter();
            }
            else if (type == DropItemSubType.DropItemSubType_FlyCoin)
            {
                this.m_curHint = this.m_otherHint;
                this.m_curHint.SetSprite("get_flygold", string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                this.m_curHint.OnEnter();
            }
            else if (type == DropItemSubType.DropItemSubType_Jackpot)
            {
                this.m_curHint = this.m_otherHint;
                this.m_curHint.SetSprite("get_room lottery", string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                this.m_curHint.OnEnter();
            }
            else if (type == DropItemSubType.DropItemSubType_Unknown)
            {
                // Unknown is used for boxes: num equal to SILVER_BOX picks the silver sprite, and
                // any other value picks the gold one.
                string resName = num == (int)Random_Box_Type.SILVER_BOX ? "get_silverbox" : "get_goldbox";
                this.m_curHint = this.m_otherHint;
                this.m_curHint.SetSprite(resName, string.Empty, GameKernalObjects.s_guiImplMgr.m_foundationUIAtlas);
                this.m_curHint.OnEnter();
            }
            else if (type == DropItemSubType.DropItemSubType_ClientItem)
            {
                // Other chip values show nothing and are finished at once below.
                if(num == (int)CardChipType.CHIP_GREEN || num == (int)CardChipType.CHIP_BLUE || num == (int)CardChipType.CHIP_ORANGE)
                {
                    this.m_curHint = this.m_cradChipHint;
                    this.m_curHint.OnEnter(time);
                }
            }

            // When no hint was shown, the request is finished at once so the queue and the energy
            // display carry on.
            this.m_state = State_E.BUSY;
            if (this.m_curHint == null)
            {
                this.CurHintFinished();
            }
        }
        else
        {
            this.m_hintQueue.addRequest(new HintReuqest(this, type, time, num));
        }
    }
	
	/// <summary>
	/// Called by the active hint when it ends, and directly by PlayHintRequest when nothing was
	/// shown. It exits the current hint, returns to IDLE, then either runs the next queued request,
	/// which sets BUSY again, or brightens the energy display.
	/// </summary>
	public void CurHintFinished()
	{
	    if (this.m_curHint != null)
	     {
			this.m_curHint.OnExit();
		}

		// IDLE must be set before doNextRequest; otherwise the replayed request would see BUSY and
		// be queued again.
		this.m_state = State_E.IDLE;

	    if (!this.m_hintQueue.isEmpty())
	    {
	    	this.m_hintQueue.doNextRequest();
	    }
        else
        {
            this.ShowSpecialEnergy();
        }
	}
	
	/// <summary>
	/// Only SuperCannon, the two DoubleAttack types and the two coin types are handled, and the
	/// coin types are sent to m_otherHint. Other types are ignored, and the method does not check
	/// that the stopped hint is m_curHint.
	/// </summary>
	public void ForceStopHint(DropItemSubType type)
	{
		if (type == DropItemSubType.DropItemSubType_SuperCannon)
		{
			this.m_superCannonHint.OnForceStop();
		}
		else if(type == DropItemSubType.DropItemSubType_DoubleAttack_5||
                     type == DropItemSubType.DropItemSubType_DoubleAttack_10)
		{
			this.m_doubleAttackHint.OnForceStop();
		}
		else if(type == DropItemSubType.DropItemSubType_GameCoins)
		{
			this.m_otherHint.OnForceStop();
		}
		else if(type == DropItemSubType.DropItemSubType_GoldCoin)
		{
			this.m_otherHint.OnForceStop();
		}
	}

    /// <summary>
    /// Tweens both energy sprites from white to grey. Reset before Play restarts each tween from
    /// its start value.
    /// </summary>
    public void HideSepcialEnergy()
    {
        m_specialEnergy.GetComponent<TweenColor>().from = Color.white;
        m_specialEnergy.GetComponent<TweenColor>().to = new Color(0.2470588f, 0.2470588f, 0.2470588f);
        m_specialEnergy.GetComponent<TweenColor>().Reset();
        m_specialEnergy.GetComponent<TweenColor>().Play(true);

        m_speEnerFrame.GetComponent<TweenColor>().from = Color.white;
        m_speEnerFrame.GetComponent<TweenColor>().to = new Color(0.2470588f, 0.2470588f, 0.2470588f);
        m_speEnerFrame.GetComponent<TweenColor>().Reset();
        m_speEnerFrame.GetComponent<TweenColor>().Play(true);
    }

    /// <summary>
    /// The reverse of HideSepcialEnergy, using the same grey value so the two tweens line up.
    /// </summary>
    public void ShowSpecialEnergy()
    {
        m_specialEnergy.GetComponent<TweenColor>().from = new Color(0.2470588f, 0.2470588f, 0.2470588f);
        m_specialEnergy.GetComponent<TweenColor>().to = Color.white;
        m_specialEnergy.GetComponent<TweenColor>().Reset();
        m_specialEnergy.GetComponent<TweenColor>().Play(true);

        m_speEnerFrame.GetComponent<TweenColor>().from = new Color(0.2470588f, 0.2470588f, 0.2470588f);
        m_speEnerFrame.GetComponent<TweenColor>().to = Color.white;
        m_speEnerFrame.GetComponent<TweenColor>().Reset();
        m_speEnerFrame.GetComponent<TweenColor>().Play(true);
    }
}
