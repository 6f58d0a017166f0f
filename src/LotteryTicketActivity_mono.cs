/*
 * Runs a one-off card-draw mini-game on NGUI panels. createLt51Surface checks the activity mark
 * and the remaining count, then builds an intro panel whose button deals six animated cards.
 * Clicking a card locks all cards and plays a reveal chosen by the mark. onFinishedAni then shows
 * the result card, sends a result request carrying m_totalMoney, and sets the mark to -1. Timed
 * Invoke calls by method name reveal the other cards, fade the panel and destroy it. m_lt51Plane,
 * m_list51btn and m_tempObject are shared across these callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryTicketActivity_mono : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so the instance getter returns null until Start has run.
	/// </summary>
	private static LotteryTicketActivity_mono         m_instance;
	private UIAtlas										m_lottery51Atlas;
	private GameObject									m_lt51Plane;
	/// <summary>
	/// Holds the six dealt cards; every reveal pass walks this list.
	/// </summary>
	private List<GameObject>							m_list51btn;
	private uint										m_totalMoney;
	private int[]										m_randomArr;
	/// <summary>
	/// The card the player clicked, read by onFinishedAni to place the reward light and then
	/// cleared.
	/// </summary>
	private GameObject									m_tempObject;

//////////////////////////////////////////////乌鸦娃51卡片活动//////////////////////////////////////////////////////
	void Start ()
	{
		m_instance = this;
		m_lottery51Atlas = SpriteAtlasManager.instance.getAtlas(246);
		m_list51btn = new List<GameObject>(); 
		m_randomArr = new int[5];
	}

	void Update ()
	{
	}

	//////////////////////////////乌鸦娃51卡片活动//////////////////////////////////////////////////////
	/// <summary>
	/// 创建51卡片表面
	/// </summary>
	public void createLt51Surface()
	{
		// A mark of -1 or 255 skips the activity; onFinishedAni sets it back to -1, so a mark
		// shows at most one result.
		if(LotteryTickeData.instance.lottery51Mark == -1 || LotteryTickeData.instance.lottery51Mark == 255)
		{
			Debug.Log("log: 51activity is Colose ! " + LotteryTickeData.instance.lottery51Mark + "+ --ZK");
			return ;
		}
		
		// The surface is only built when SurplusTimes is zero or below. exit51Activity runs first
		// so an older panel is removed and only one exists. AddMouse is paired with the
		// ReleaseMouse in destroy51Surface.
		if(LotteryTicketBehaviour_mono.instance.SurplusTimes <= 0)
		{
			exit51Activity();
			GameLogicUtil.AddMouse();
			
			m_lt51Plane = NGUIComponentFactory.createPanel(this.gameObject, "51Plane1", new Vector3(0,0,0), false);
			GameObject animPlane = NGUIComponentFactory.createPanel(m_lt51Plane, "51Plane2", new Vector3(0,0,0),false);
			// The intro slides in from x = -500 over 0.5 s while it fades in over 0.3 s.
			TweenPosition animPos = animPlane.AddComponent<TweenPosition>();
			animPos.from = new Vector3(-500,0,0);
			animPos.to = new Vector3(0,0,0);
			animPos.duration = 0.5f;
			
			TweenAlpha animAlpha = animPlane.AddComponent<TweenAlpha>();
			animAlpha.from = 0;
			animAlpha.to = 1;
			animAlpha.duration = 0.3f;
			
			GameObject close = NGUIComponentFactory.createButton(animPlane, "btnClose", SpriteAtlasManager.instance.getAtlas(100), "btnClose",
				new Vector3(26,27,1),new Vector3(200,100,-0.5f), true);
			close.AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) 
			{ 
				exit51Activity();
			};
			NGUIComponentFactory.createSprite<UISprite>(animPlane, "lt51Bg01", m_lottery51Atlas, "lt51Bg01", Vector3.zero, UIWidget.Pivot.Center);
			
			NGUIComponentFactory.createImageButton(animPlane, "lt51CardBtn1",
				m_lottery51Atlas, "lt51CardBtn2", 
				"lt51CardBtn1", "lt51CardBtn3", 
				new Vector3(0,0,1), new Vector3(175,-75,-0.5f), null,null, true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = 
			delegate(GameObject target) 
			{
				// Only the intro panel is destroyed; m_lt51Plane stays as the parent of the cards.
				Object.Destroy(animPlane);
				create51Card();
			};
		}
	}
	
	/// <summary>
	/// 创建51卡片
	/// </summary>
	private void create51Card()
	{
		// Dealing again destroys the earlier cards so the list never holds more than six.
		if(m_list51btn.Count > 0)
		{
			for(int i = 0; i < m_list51btn.Count; i++)
			{
				Object.Destroy(m_list51btn[i]);
			}
			m_list51btn.Clear();
		}
		
		// A 3 x 2 grid with columns 185 apart and rows at y = +130 and -130.
		Vector3[] posArr = new Vector3[6]{
			new Vector3(-185,130,-0.5f),		
			new Vector3(0,130,-0.5f),
			new Vector3(185,130,-0.5f),
			new Vector3(-185,-130,-0.5f),
			new Vector3(0,-130,-0.5f),
			new Vector3(185,-130,-0.5f)
		};
		
		for(int i = 0; i < 6; i++)
		{
			GameObject card = NGUIComponentFactory.createSprite<UISprite>(m_lt51Plane, "lt51Card01"
				, m_lottery51Atlas, "lt51Card01", new Vector3(0,0,-0.5f), UIWidget.Pivot.Center);
			m_list51btn.Add(card);
			
			TweenPosition tpCard = card.AddComponent<TweenPosition>();
			tpCard.from = new Vector3(0,0,-0.5f);
			tpCard.to = posArr[i];
			tpCard.duration = 0.8f;
			// The collider and click handler are only added when the fly-out ends, so a card
			// cannot be clicked in mid-flight.
			tpCard.onFinished = delegate(UITweener tween) 
			{ 
				//增加box碰撞器
				tween.gameObject.AddComponent<BoxCollider>().enabled = true;
				Debug.Log("log: 51Activity add <BoxCollider>  --ZK");
				
				//增加button脚本
				tween.gameObject.AddComponent<ButtonBaseBehaviour_mono>().clickHander = 
				delegate(GameObject target) 
				{
					// Finds the clicked card and disables every collider, so a second click cannot
					// start another reveal.
					for(int j = 0; j < m_list51btn.Count; j++) 
					{
						if(target == m_list51btn[j])
						{	
							//出现特效后点击其他地方没激活
							for(int k = 0; k < m_list51btn.Count; k++)
							{
								m_list51btn[k].GetComponent<BoxCollider>().enabled = false;
							}
							m_tempObject = target;
							appearAni(target, LotteryTickeData.instance.lottery51Mark, true);
						}
					}
				};
			};
			tpCard.Play(true);
			
			TweenEulerAngles tela = card.AddComponent<TweenEulerAngles>();
			tela.from = new Vector3(0,0,0);
			tela.to = new Vector3(0,0,720);
			tela.duration = 0.6f;
			tela.Play(true);
			
			TweenScale ts = card.AddComponent<TweenScale>();
			// Over 0.6 s each card grows from half to full scale while spinning two full turns
			// (720 degrees).
			ts.from = card.transform.localScale * 0.5f;
			ts.to = card.transform.localScale * 1f;
			ts.duration = 0.6f;
			ts.Play(true);
		}
	}
	
	private void appearAni(GameObject obj, int note, bool mark = false)
	{
        // Each call adds a new animation component to the plane. onBeforePlay hides the card so
        // the animation takes its place.
        DynamicPlayAni_mono appear = m_lt51Plane.AddComponent<DynamicPlayAni_mono>();
        appear.onBeforePlay = delegate
        {
            obj.SetActive(false);
        };

		// -1 shows an error label and exits after 8 s, 0 plays the no-reward animation and 1 the
		// reward one. Any other value plays nothing.
		switch(note)
		{
		case -1:
			{
				Debug.LogError("Error: 51 activity : case -1 : code 206 ---ZK ");
				GameObject errorLabel = NGUIComponentFactory.createLabel(m_lt51Plane, "errorLabel", GlobalFont.font, 
					new Vector3(0,-6,-1.5f), 0, UIWidget.Pivot.Center, 20, 0xffff0000, UILabel.Effect.None,uint.MaxValue);
				errorLabel.GetComponent<UILabel>().text = "Error 206 !";
				
				Invoke("exit51Activity",8f);
				break;
			}
		case 0:
			{
				appear.playAni2("lt51NoRewardAni01", 2048, new Vector3(173,280,1),
					obj.transform.localPosition, 8);
				break;
			}
		case 1:
			{
				appear.playAni2("lt51RewardAni01", 2047, new Vector3(173,280,1),
					obj.transform.localPosition, 8);
				break;
			}
		}
		
		// Only the clicked card (mark true) chains into onFinishedAni; the later reveals of the
		// other cards pass false.
		if(mark)
			appear.onFinishedPlay = onFinishedAni;
	}
	
	private void onFinishedAni(DynamicPlayAni_mono dynameic)
	{
		// On a win, a sunshine animation plays at the clicked card's x and y, with z set to 0.
		if(LotteryTickeData.instance.lottery51Mark == 1 && null != m_tempObject)
		{
			GameObject aniPlane3 = NGUIComponentFactory.createPanel(m_lt51Plane, "aniPlane3", 
				new Vector3(0,0,1),false);
			
			Vector3 posBehaviour = new Vector3(m_tempObject.transform.localPosition.x, 
				m_tempObject.transform.localPosition.y, 0);
			
			DynamicPlayAni_mono light = aniPlane3.AddComponent<DynamicPlayAni_mono>();
			light.playAni("sunshineAni01", 2049, new Vector3(501,501,1), posBehaviour, 6, true);
		}
		m_tempObject = null;
		
		// The result card rises from y = -220 to 0 over 1 s. It then waits 2 s (no reward) or 3 s
		// (reward, with sound) before revealing the other cards.
		switch(LotteryTickeData.instance.lottery51Mark)
		{
		case 0:
			{
				GameObject anim_ldk02 = NGUIComponentFactory.createSprite<UISprite>(m_lt51Plane, "lt51Card02", 
					m_lottery51Atlas, "lt51Card02", new Vector3(0,0,-1), UIWidget.Pivot.Center);
				
				TweenPosition tpDistance = anim_ldk02.AddComponent<TweenPosition>();
				tpDistance.from = new Vector3(0,-220,-1);
				tpDistance.to = new Vector3(0,0,-1);
				tpDistance.duration = 1f;
				tpDistance.onFinished = delegate(UITweener tween) { Invoke("onNoReward", 2f); };
				break;
			}
		case 1:
			{
				AudioManager.instance.PlayAudio("caipiaochuxian.wav", 0, false);
				
				GameObject anim_ldk03 = NGUIComponentFactory.createSprite<UISprite>(m_lt51Plane, "lt51Card03", 
					m_lottery51Atlas, "lt51Card03", new Vector3(0,0,-1), UIWidget.Pivot.Center);
				TweenPosition tpDistance = anim_ldk03.AddComponent<TweenPosition>();
				tpDistance.from = new Vector3(0,-220,-1);
				tpDistance.to = new Vector3(0,0,-1);
				tpDistance.duration = 1f;
				tpDistance.onFinished = delegate(UITweener tween) { Invoke("onReward", 3f); };
				break;
			}
		}
		
		// The request and the mark reset run right away, not after the tweens finish.
		applyRequest();
		LotteryTickeData.instance.lottery51Mark = -1;
	}
	
	private void onNoReward()
	{
		// Random.Range with ints excludes the upper bound, so this gives 0 to 4. For example, 2
		// gives {0,0,1,0,0}: one slot is marked as a win.
		int randomRight = Random.Range(0,5);
		for(int i = 0; i < m_randomArr.Length; i++)
		{
			m_randomArr[i] = 0;
			if(randomRight == i)
			{
				m_randomArr[i] = 1;	
			}
		}
		
		// Cards still active take slots in list order. The clicked card is skipped once it has
		// been hidden, so one unpicked card shows the reward animation.
		int intNote = 0;
		foreach(GameObject o in m_list51btn)
		{
			if(o.activeInHierarchy)
				appearAni(o, m_randomArr[intNote++]);
		}
		
		Invoke("beforeDestroySurface",2f);
	}
	
	private void onReward()
	{
		// After a win, every other active card reveals as no reward.
		foreach(GameObject o in m_list51btn)
		{
			if(o.activeInHierarchy)
				appearAni(o, 0);
		}
		
		Invoke("beforeDestroySurface",2f);
	}
	
	private void beforeDestroySurface()
	{
		// Fades the whole plane from alpha 1 to 0.3 over 0.3 s, then destroys it.
		TweenAlpha ta = m_lt51Plane.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0.3f;
		ta.duration = 0.3f;
		ta.onFinished = delegate(UITweener tween) { destroy51Surface(tween); };
	}
	
	private void destroy51Surface(UITweener tween)
	{
		// Cancels pending timed calls so they do not run after the plane is gone.
		if(IsInvoking("onNoReward"))
			CancelInvoke("onNoReward");
		if(IsInvoking("onReward"))
			CancelInvoke("onReward");
		
		if(IsInvoking("exit51Activity"))
			CancelInvoke("exit51Activity");
		
		// The null check makes repeat calls harmless, and ReleaseMouse runs only when a plane was
		// actually removed.
		if(null != m_lt51Plane)
        {
			Object.Destroy(m_lt51Plane);
			m_lt51Plane = null;

			GameLogicUtil.ReleaseMouse();
		}
		if(AudioManager.instance.IsPlaying("caipiaochuxian.wav"))
		{
			AudioManager.instance.StopAudio("caipiaochuxian.wav");
		}
	}
	
	/// <summary>
	/// Used by the close button and as a by-name Invoke target. The tween argument is not read, so
	/// null is passed.
	/// </summary>
	private void exit51Activity()
	{
		destroy51Surface(null);
	}
	
	/// <summary>
	/// 请求购卡时的金币数,并请求后台开采
	/// </summary>
	private void applyRequest()
	{
		IRemoteConnection remote = GameKernalObjects.remoteConnection;
		// Writes the stored amount and then zeroes it, so each value is sent once; totalMoney must
		// be set before a card is clicked.
		IPCPackageWritter writter = new IPCPackageWritter(100, IPCMessage.SUB_C_SCRATCH_CARD_FOR_51RESULT);
        writter.write(m_totalMoney);
        remote.sendRemotePackage(writter);

        Debug.Log("log: 51 activity : ask SUB_C_SCRATCH_CARD_FOR_51RESULT = " + IPCMessage.SUB_C_SCRATCH_CARD_FOR_51RESULT + " --ZK");
		m_totalMoney = 0;
	}
//////////////////////////////乌鸦娃51卡片活动//////////////////////////////////////////////////////

	public static LotteryTicketActivity_mono instance
	{
		get {return m_instance;}
	}
	
	public UIAtlas lottery51Atlas
	{
		get{return m_lottery51Atlas;}
	}
	
	public uint totalMoney
	{
		// Write-only; the value is read only by applyRequest.
		set{m_totalMoney = value;}
	}
}
