/*
 * Shows a daily sign-in button and a monthly activity panel for a calendar of up to 27 days, each
 * with a sign-in stamp, and five gift tiers. Show and Awake copy the sign-in bits, today's index,
 * the claimed-gift bits and the comma-separated reward text from GameStatics, then Datainit turns
 * them into per-day and per-gift lists. CreateDisplayUI picks the button art from those lists.
 * Clicking the button calls createActivityUI, which draws the calendar and gift buttons; judgebtn
 * wires each gift's click to send a claim request. createTipUI shows the reward popup, and each
 * panel it or createActivityUI opens pairs GameLogicUtil.AddMouse with ReleaseMouse when it is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System;



public class HitFoxAndSignin_mono:MonoBehaviour
{
	private UILabel m_text;
	private string namebg;
	private GameObject m_BGSprite;
	private GameObject m_signInBtn;
	private GameObject m_activitypanel;//活动界面面板
	private GameObject m_activitysprite;//活动界面背景
	private GameObject m_detialsprite;//M详情图片


	private UILabel m_tipLabel;
	private UIAtlas SigninAtlas;
	private UILabel m_totalDayLabel;
	private GameObject m_totalDaysprite;
	private UILabel m_giftbagLabel;
	private GameObject m_giftbagsprite;

	private GameObject m_popuppanel;//提示弹出面板
	private GameObject m_popupsprite;//提示弹出图片
	private UILabel m_popupLabel;//提示弹出label
	private GameObject m_daysprite;//today图标
	private string displaystr;//显示是否签到
	public string labelstr;//btn的提示

	private GameObject btn3;
	private GameObject btn7;
	private GameObject btn15;
	private GameObject btn20;
	private GameObject btn25;

	private UILabel m_btnLabel3;
	private UILabel m_btnLabel7;
	private UILabel m_btnLabel15;
	private UILabel m_btnLabel20;
	private UILabel m_btnLabel25;

	private GameObject m_btnpanel3;
	private GameObject m_btnpanel7;
	private GameObject m_btnpanel15;
	private GameObject m_btnpanel20;
	private GameObject m_btnpanel25;
	private GameObject m_signInBtnAni;


	/// <summary>
	/// Five screen positions for the gift-tier icons, used in step with Day3 by index.
	/// </summary>
	private ArrayList Day1;
	/// <summary>
	/// Calendar stamp positions, one per day index; the 2+7+7+7+4 rows filled in Datainit give 27
	/// entries, matching the 27 entries of Daystate1.
	/// </summary>
	private ArrayList Dateposition;
	/// <summary>
	/// Five positions for the can/cannot-claim label under each gift icon.
	/// </summary>
	private ArrayList Day3;
	private UILabel m_giftLabel;//礼物信息

	private ArrayList Daystate;//星期数据的二进制数据
	private ArrayList giftstate;//星期礼物的二进制数据

	/// <summary>
	/// Holds one entry per day, 0 or 1, where index k is bit k of daynum; always padded to exactly
	/// 27 entries.
	/// </summary>
	private ArrayList Daystate1;//星期数据的十进制
	/// <summary>
	/// Holds one entry per gift tier: 0 means reachable and unclaimed, 1 means claimed or not yet
	/// reachable.
	/// </summary>
	private ArrayList giftstate1;//星期礼物的十进制数据
	/// <summary>
	/// Holds the comma-separated parts of propinfo; each part is colon-separated, with field 0 as
	/// the reward type.
	/// </summary>
	private ArrayList proplist;//奖励物品

	private int todaydate;
	private int daynum;//签到的天数
	private int giftnum;//礼物
	/// <summary>
	/// Counts the set bits among the low 27 bits of daynum and drives every threshold check.
	/// </summary>
	private int daytimes;//累积签到天数
	string propstr;//整个字符串
	string[] strinit;//分割字符串
	bool bonus;
	/// <summary>
	/// Gives the number of gift tiers reached by daytimes, from 0 to 5.
	/// </summary>
	int countgift;
	string state;


	/// <summary>
	/// Refreshes from GameStatics and rebuilds the sign-in button; the activity panel is rebuilt
	/// only if it is currently open.
	/// </summary>
	public void Show() {
		daynum = GameStatics.instance.Datestate;
		todaydate =GameStatics.instance.Todaynum;
		giftnum = GameStatics.instance.giftnum;
		propstr = GameStatics.instance.propinfo;
		Datainit ();

		CreateDisplayUI();
		if(m_activitypanel != null){
			createActivityUI();
		}		
		
	}
	void Awake(){
		// Loads the atlas before any UI is built, because every sprite and button below draws from
		// it.
		SigninAtlas = SpriteAtlasManager.instance.getAtlas(237);
		daynum =GameStatics.instance.Datestate;
		todaydate =GameStatics.instance.Todaynum;
		giftnum = GameStatics.instance.giftnum;
		propstr = GameStatics.instance.propinfo;
		
		Datainit ();
		
		CreateDisplayUI();
	}

	void Update () {
	}

	/// <summary>
	/// Rebuilds all lists from daynum, giftnum and propstr, so it must run before any UI method
	/// that indexes Daystate1 or giftstate1.
	/// </summary>
	void Datainit(){
		Day1 = new ArrayList ();
		Day1.Clear ();
		Dateposition = new ArrayList ();
		Dateposition.Clear ();//正常天数
		Day3 = new ArrayList ();
		Day3.Clear ();
		Daystate = new ArrayList ();
		Daystate.Clear();//星期数据的二进制数据
		giftstate = new ArrayList ();
		giftstate.Clear();//星期礼物的二进制数据
		Daystate1 = new ArrayList ();
		Daystate1.Clear();//星期数据的十进制
		giftstate1 = new ArrayList ();
		giftstate1.Clear();//星期礼物的十进制数据
		proplist = new ArrayList ();
		proplist.Clear ();//物品




		// A null propstr leaves proplist empty.
		if (propstr == null)
		{
			strinit = new string[0];
		}
		else
		{
			// Each comma-separated part becomes one reward entry; the hover handlers later expect
			// 5 or 7 entries.
			strinit=propstr.Split (',');
		}

		foreach (string str in strinit)
		{
			proplist.Add(str);
		}



		Day1.Add (new Vector3(-153f, -166f,  -1f));
		Day1.Add (new Vector3(-68.8f, -166f,  -1f));
		Day1.Add (new Vector3(12.8f, -166f, -1f));
		Day1.Add (new Vector3(86.3f, -166f,  -1f));
		Day1.Add (new Vector3(161.6f, -166f,  -1f));


		Day3.Add (new Vector3 (-173.08f, -185.6f, -1f));
		Day3.Add (new Vector3 (-95.6f, -185.6f,  -1f));
		Day3.Add (new Vector3 (-17.7f, -185.6f,   -1f));
		Day3.Add (new Vector3 (60.6f, -185.6f,   -1f));
		Day3.Add (new Vector3 (138.2f, -185.6f, -1f));


		//时间图标
		Dateposition.Add (new Vector3 (129.3f, (70.9f), -1f));
		Dateposition.Add (new Vector3 (157.3f, (70.9f), -1f));

		Dateposition.Add (new Vector3 (-28.7f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (6.41f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (36.1f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (65.7f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (97.2f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (129.5f, (42.4f), -1f));
		Dateposition.Add (new Vector3 (160.4f, (42.4f), -1f));

		Dateposition.Add (new Vector3 (-31.8f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (2.75f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (34.6f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (65.7f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (97.2f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (129.5f, (12.18f), -1f));
		Dateposition.Add (new Vector3 (156.1f, (12.18f), -1f));

		Dateposition.Add (new Vector3 (-31.8f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (-0.86f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (34.6f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (65.7f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (97.2f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (129.5f, (-17.3f), -1f));
		Dateposition.Add (new Vector3 (158.76f, (-17.3f), -1f));

		Dateposition.Add (new Vector3 (-29.4f, (-46.3f), -1f));
		Dateposition.Add (new Vector3 (1.5f, (-46.3f), -1f));
		Dateposition.Add (new Vector3 (34.6f, (-46.3f), -1f));
		Dateposition.Add (new Vector3 (65.7f, (-46.3f), -1f));



		int Datanum=daynum;
		daytimes=0;
		// The loop walks the binary string from its last character, so the first entry added is
		// bit 0; only the lowest 27 bits are kept. For example, daynum 11 is "1011", giving
		// entries 1,1,0,1, then zeros up to 27, and daytimes 3.
		state=Convert.ToString (daynum, 2);
		for(int i=state.Length-1;i>=0;i--)
		{
		   if(i>=state.Length-27)
			{
				if(state[i]=='1')
				{
					Daystate1.Add(1);
					daytimes++;

				}
				else{
					Daystate1.Add(0);
				}
			}
		}
		// Pads the list so that indexing any day from 0 to 26 stays in range.
		for (int i=Daystate1.Count;i<27;i++) {
			Daystate1.Add(0);
		}




		
		int Giftnum=giftnum;		
           	
		//计算礼物的签到状态：（转换为2进制）
		if(0<=daytimes&&daytimes<3){
			countgift=0;
		}
		else if(3<=daytimes&&daytimes<5){
			countgift=1;
		}
		else if(5<=daytimes&&daytimes<10){
			countgift=2;
		}
		else if(10<=daytimes&&daytimes<20){
			countgift=3;
		}
		else if(20<=daytimes&&daytimes<24){
			countgift=4;
		}
		else if(24<=daytimes){
			countgift=5;
		}
		else {
			Debug.LogError("error");
		}

		// Emits giftnum's bits from least significant up, except the top bit, which is added after
		// the loop.
		while(Giftnum / 2!=0)
		{
			giftstate1.Add(Giftnum%2);
			Giftnum = Giftnum / 2;
           
		}
		// Below 3 days the top digit is forced to 1, so with giftnum 0 the first tier is not
		// offered as claimable.
		if(0<=daytimes&&daytimes<3){
			giftstate1.Add(1);
		}
		else{
			giftstate1.Add(Giftnum%2);
        }
		 
		// Tiers reached but beyond giftnum's bits count as unclaimed (0); tiers beyond countgift
		// are padded with 1. For example, giftnum 1 and daytimes 6 gives countgift 2 and the list
		// 1,0,1,1,1: tier 0 claimed, tier 1 claimable.
		for (int i = giftstate1.Count; i <countgift; i++) {
			giftstate1.Add(0);
		}

        for (int i = giftstate1.Count; i < 5;i++) {
			giftstate1.Add(1);
		}
	}

	/// <summary>
	/// Chooses the button art: button13 when any gift is claimable, otherwise button12 if today is
	/// unsigned or button11 if it is signed or the calendar is over.
	/// </summary>
	public void CreateDisplayUI()
	{
		if (m_signInBtn != null) 
		{
			Destroy(m_signInBtn);
			m_signInBtn=null;
		}
		// Indices above 26 lie past the last calendar day, so today's sign-in bit is not read
		// there.
		if(todaydate>26)
		{
			if(gift())
			{
				namebg="zsigninbutton13";
			}else if(ungift()){
				namebg="zsigninbutton11";
			}
		}else{
			if (gift ()) {
				namebg = "zsigninbutton13";
			} else if (ungift () && (int)Daystate1 [todaydate] == 0) {
				namebg = "zsigninbutton12";
			} else if (ungift () && (int)Daystate1 [todaydate] == 1) {
				namebg = "zsigninbutton11";
			}
		}
		cteateBgUI (namebg);
	}

	/// <summary>
	/// Returns true when at least one tier is marked 0, that is, reachable and unclaimed.
	/// </summary>
	bool gift()
	{
				for (int i = 0; i <giftstate1.Count; i++) {
						if ((int)giftstate1 [i] == 0) {
								return true;
						} 
				}
				return false;
	}
	/// <summary>
	/// Returns the exact negation of gift(), so CreateDisplayUI always sets namebg.
	/// </summary>
	bool ungift()
	{
		for (int i = 0; i <giftstate1.Count; i++) {
			if ((int)giftstate1[i] == 0) {
				return false;
			} 
		}
		return true;
	}

	void cteateBgUI(string bgname)
	{
		// The animation object is cleared only when no button exists yet, so it is not removed
		// during a plain rebuild.
		if(m_signInBtn==null)
		{
			if(m_signInBtnAni!=null)
			{
				Destroy (m_signInBtnAni);
			}
			
		}
		if (m_BGSprite != null) {
			Destroy (m_BGSprite);
			m_BGSprite = null;
		}
		if (m_signInBtn != null) 
		{
			Destroy(m_signInBtn);
			m_signInBtn=null;
		}
		// The button text shows ended, signed or sign-in state for today, plus the total signed
		// days.
		if (todaydate > 26) {
			displaystr = "已结束" + "\n" + "day" + daytimes;
		} else if((int)Daystate1[todaydate] == 1) {
			displaystr = "已签" + "\n" + "day" + daytimes;
		} else if ((int)Daystate1[todaydate] == 0) {
			displaystr = "签到" + "\n" + "day" + daytimes;
		} 
		m_signInBtn = NGUIComponentFactory.createLabelButton (NGUIPanelObjects.s_activityBtnsPanel, "signinlabel", SigninAtlas, bgname, new Vector3 (67f, 66f, 1f), new Vector3 (344.8008f, 0f,20f), displaystr, GlobalFont.font, UIWidget.Pivot.Center, 16, 0xFFFFFF00, UILabel.Effect.Outline, 0xFF484848);
		// Clicking the button drops any animation and opens or rebuilds the activity panel.
		m_signInBtn.AddComponent<ButtonBaseBehaviour_mono> ().clickHander = delegate(GameObject target) {
			if (m_signInBtnAni != null) {
				Destroy (m_signInBtnAni);
			}
			createActivityUI();
		};
	}


	public void createActivityUI()
	{
		// Replacing an open panel releases its mouse hold first, so AddMouse and ReleaseMouse stay
		// paired.
		if (m_activitypanel != null)
		{
			GameLogicUtil.ReleaseMouse();
			Destroy (m_activitypanel);
			m_activitypanel = null;
		}
		GameLogicUtil.AddMouse();
		m_activitypanel = NGUIComponentFactory.createPanel (base.gameObject, "activitypanel", new Vector3 (0f, 0f, 20f), false);
		
		m_activitysprite = NGUIComponentFactory.createSprite<UISprite>(m_activitypanel, "activitysprite", SigninAtlas, "zbackgroundpanel", new Vector3(440f,467f,1f),new Vector3(-15f, 0f, 0f),UIWidget.Pivot.Center,true);

		
		//close按钮
		NGUIComponentFactory.createButton (m_activitypanel, "closebutton", SigninAtlas, "btnClose", new Vector3 (26f, 24.2f, 1f), new Vector3 (179.3f, 176.7f, -1f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target) 
			{
			// Closing releases the mouse hold taken when the panel was opened.
			if (m_activitypanel != null)
			{
				GameLogicUtil.ReleaseMouse();
				Destroy (m_activitypanel);
				m_activitypanel = null;
			}
			};
		
		//活动规则
		NGUIComponentFactory.createSprite<UISprite> (m_activitypanel, "tip", SigninAtlas, "wdetial1", new Vector3 (33f, 11f, 1f), new Vector3(-129.88f,22.1f,-1),UIWidget.Pivot.Center, true);
		// Opens the activity rules page in the browser through Application.OpenURL.
		NGUIComponentFactory.createImageButton (m_activitypanel, "detialbutton", SigninAtlas, "zdetial2", "zdetial1", "zdetial3", new Vector3 (71.7f, 27f, 1f), new Vector3 (-98.6f,-41.3f,-1), null,null,true).AddComponent<ButtonBaseBehaviour_mono> ().clickHander = delegate(GameObject target) {	
			Application.OpenURL("http://www.pusher-arcade.example/activities/CoinPusher/ForestTest/index.html");
		};
		m_totalDayLabel=NGUIComponentFactory.createLabel (m_activitypanel,"totalDaylabel", GlobalFont.font, new Vector3 (106.95f, 122.74f, -1f), 197, UIWidget.Pivot.BottomLeft, 24,0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();
		// Pads the total to two digits, so 7 shows as "07" and 12 as "12".
		if (daytimes < 10) {
			m_totalDayLabel.text="0"+daytimes;}
		else{
			m_totalDayLabel.text=string.Empty+daytimes;}
		
		NGUIComponentFactory.createSprite<UISprite> (m_activitypanel, "datesprite", SigninAtlas, "wdate1", new Vector3 (205f, 129f, 1f), new Vector3 (64.3f, 11.6f, -1f), UIWidget.Pivot.Center, true);
				// Draws a stamp only on signed days; Dateposition and Daystate1 both hold 27
				// entries.
				for (int i = 0; i < Dateposition.Count; i++) {
						if ((int)Daystate1 [i] == 1) {
								NGUIComponentFactory.createSprite<UISprite> (m_activitypanel, "datetipsprite" + i, SigninAtlas, "wdatetip", new Vector3 (205f, 129f, 1f), (Vector3)Dateposition [i], UIWidget.Pivot.Center, true);
						}
				}

		// Icon names run from wd0 to wd4, and condition(i) picks each tier's can/cannot label.
		for (int i = 0; i < Day1.Count; i++) {
			NGUIComponentFactory.createSprite<UISprite> (m_activitypanel, "daysprite" + i, SigninAtlas, "wd" + i, new Vector3 (30f, 24f, 1f), (Vector3)Day1 [i], UIWidget.Pivot.Center, true);
			NGUIComponentFactory.createSprite<UISprite> (m_activitypanel, "condition" + i, SigninAtlas, condition (i), new Vector3 (33f, 11f, 1f), (Vector3)Day3 [i], UIWidget.Pivot.Center, true);
		}

		// Each tooltip label lives in its own sub-panel so that hover-out can hide it by
		// deactivating the panel.
		m_btnpanel3=NGUIComponentFactory.createPanel (m_activitypanel, "btnpanel3", new Vector3 (0f, 0f, 10f), false);
		m_btnpanel7=NGUIComponentFactory.createPanel (m_activitypanel, "btnpanel7", new Vector3 (0f, 0f, 10f), false);
		m_btnpanel15=NGUIComponentFactory.createPanel (m_activitypanel, "btnpanel15", new Vector3 (0f, 0f, 10f), false);
		m_btnpanel20=NGUIComponentFactory.createPanel (m_activitypanel, "btnpanel20", new Vector3 (0f, 0f, 10f), false);
		m_btnpanel25=NGUIComponentFactory.createPanel (m_activitypanel, "btnpanel25", new Vector3 (0f, 0f, 10f), false);
		btn3 = NGUIComponentFactory.createButton (m_activitypanel, "btn3", SigninAtlas, "wgift", new Vector3 (44f, 50f, 1f), new Vector3 (-170.29f, -143.6f, 0f), true);
		// The label is created on first hover and reused afterwards; tier 0 reads proplist[0] and
		// shows a coin amount when the type field is "0".
		btn3.AddComponent<ButtonBaseBehaviour_mono> ().hoverOver = delegate(GameObject target) {

			if(m_btnLabel3 == null)
			{	m_btnLabel3 = NGUIComponentFactory.createLabel (m_btnpanel3, "btnLabel3", GlobalFont.font, new Vector3 (-198.1f, -112.2f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();}
			m_btnpanel3.SetActive(true);
			String[] today;
			today=proplist[0].ToString().Split(':');
			if(today[0]=="0")
			{
				m_btnLabel3.text=today[1].ToString()+"金币";
				// labelstr keeps the last hovered tooltip; createTipUI shows it in the reward popup
				// only when the claimed gift has no tooltip of its own.
				labelstr=m_btnLabel3.text;
			}
		};
		btn3.AddComponent<ButtonBaseBehaviour_mono> ().hoverOut = delegate(GameObject target) {
			if(m_btnLabel3 != null)
			{	
				m_btnpanel3.SetActive(false);
			}
		};
		// Condition sprite names match the names created in the loop above, because judgebtn looks
		// them up by name in the scene.
		judgebtn (btn3, "condition0", 3,0);
		btn7 = NGUIComponentFactory.createButton (m_activitypanel, "btn7", SigninAtlas, "wgift", new Vector3 (44f, 50f, 1f), new Vector3 (-92.1f, -143.6f, 0f), true);
		btn7.AddComponent<ButtonBaseBehaviour_mono> ().hoverOver = delegate(GameObject target) {
			
			if(m_btnLabel7 == null)
			{	m_btnLabel7 = NGUIComponentFactory.createLabel (m_btnpanel7, "btnLabel7", GlobalFont.font, new Vector3 (-123.4f, -112.2f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();}
			m_btnpanel7.SetActive(true);
			String[] sunday;
			sunday=proplist[1].ToString().Split(':');
			if(sunday[0]=="0")
			{
				m_btnLabel7.text=sunday[1].ToString()+"金币";
				labelstr=m_btnLabel7.text;
			}
		};
		btn7.AddComponent<ButtonBaseBehaviour_mono> ().hoverOut = delegate(GameObject target) {
			if(m_btnLabel7 != null)
			{	
				m_btnpanel7.SetActive(false);
			}
		};
		judgebtn (btn7, "condition1", 5,1);

		btn15 = NGUIComponentFactory.createButton (m_activitypanel, "btn15", SigninAtlas, "wgift", new Vector3 (44f, 50f, 1f), new Vector3 (-15f, -143.6f, 0f), true);
		btn15.AddComponent<ButtonBaseBehaviour_mono> ().hoverOver = delegate(GameObject target) {
			
			if(m_btnLabel15 == null)
			{	
				// The tooltip position depends on the reward layout; the label is created only
				// when proplist holds 5 or 7 entries.
				if(proplist.Count==5)
				{m_btnLabel15 = NGUIComponentFactory.createLabel (m_btnpanel15, "btnLabel15", GlobalFont.font, new Vector3 (-54f, -112.2f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();}
				if(proplist.Count==7)					
				{m_btnLabel15 = NGUIComponentFactory.createLabel (m_btnpanel15, "btnLabel15", GlobalFont.font, new Vector3 (-49.9f, -132.3f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();}
			}

			m_btnpanel15.SetActive(true);
			// With 7 entries the middle tier has three rewards in proplist[2] to [4]; only entries
			// of type "17" with subtype 1, 2 or 3 add a gem line.
			if(proplist.Count==7)
			{
				bonus=true;
				m_btnLabel15.text=string.Empty;
				for(int i=2;i<5;i++){
					String[] test;
					test=proplist[i].ToString().Split(':');
					if(test[0]=="17")
					{
						if(test[1]=="1")
						{
							string say="红宝石*"+test[2].ToString()+"\n";
							m_btnLabel15.text+=say;
						}
						if(test[1]=="2")
						{
							string say="绿宝石*"+test[2].ToString()+"\n";
							m_btnLabel15.text+=say;
						}
						if(test[1]=="3")
						{
							string say="蓝宝石*"+test[2].ToString()+"\n";
							m_btnLabel15.text+=say;
						}
					}
				}
				labelstr=m_btnLabel15.text;
			}else if(proplist.Count==5){
				bonus=false;
				String[] thursday;
				thursday=proplist[2].ToString().Split(':');
				if(thursday[0]=="1")
				{
					m_btnLabel15.text=thursday[1].ToString()+"奖券";
					labelstr=m_btnLabel15.text;
				}
			}
			labelstr=m_btnLabel15.text;
		};
		btn15.AddComponent<ButtonBaseBehaviour_mono> ().hoverOut = delegate(GameObject target) {
			if(m_btnLabel15 != null)
			{	
				m_btnpanel15.SetActive(false);
			}
		};
		judgebtn (btn15, "condition2", 10,2);

		btn20 = NGUIComponentFactory.createButton (m_activitypanel, "btn20", SigninAtlas, "wgift", new Vector3 (44f, 50f, 1f), new Vector3 (62.5f, -143.6f, 0f), true);
		btn20.AddComponent<ButtonBaseBehaviour_mono> ().hoverOver = delegate(GameObject target) {
			
			if(m_btnLabel20 == null)
			{
				m_btnLabel20 = NGUIComponentFactory.createLabel (m_btnpanel20, "btnLabel20", GlobalFont.font, new Vector3 (29.4f, -112.2f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();
			}
			m_btnpanel20.SetActive(true);
			String[] thursday;
			// Tier 3 always reads the second-to-last entry, so it works for both 5- and 7-entry
			// layouts; type "17" with subtype 101, 102 or 103 gives a pearl name and count.
			thursday=proplist[proplist.Count-2].ToString().Split(':');
			if(thursday[0]=="17")
			{		
				if(thursday[1]=="101")
				{
					m_btnLabel20.text="绿宝珠*"+thursday[2].ToString();
				}
				if(thursday[1]=="102")
				{
					m_btnLabel20.text="黄宝珠*"+thursday[2].ToString();
				}
				if(thursday[1]=="103")
				{
					m_btnLabel20.text="红宝珠*"+thursday[2].ToString();
				}
				labelstr=m_btnLabel20.text;
				
			}

		};
		btn20.AddComponent<ButtonBaseBehaviour_mono> ().hoverOut = delegate(GameObject target) {
			if(m_btnLabel20 != null)
			{	
				m_btnpanel20.SetActive(false);
			}
		};
		judgebtn (btn20, "condition3", 20,3);

		btn25 = NGUIComponentFactory.createButton (m_activitypanel, "btn25", SigninAtlas, "wgift", new Vector3 (44f, 50f, 1f), new Vector3 (139.9f, -143.6f, 0f), true);
		btn25.AddComponent<ButtonBaseBehaviour_mono> ().hoverOver = delegate(GameObject target) {
			
			if(m_btnLabel25 == null)
			{	m_btnLabel25 = NGUIComponentFactory.createLabel (m_btnpanel25, "btnLabel25", GlobalFont.font, new Vector3 (104.6f, -112.2f, -12f), 150, UIWidget.Pivot.BottomLeft, 17, 0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();}
			m_btnpanel25.SetActive(true);
			String[] thursday;
			// Tier 4 reads the last entry, shown as coins for type "0" or tickets for type "1".
			thursday=proplist[proplist.Count-1].ToString().Split(':');
			if(thursday[0]=="0")
			{
				m_btnLabel25.text=thursday[1].ToString()+"金币";
			}
			else if(thursday[0]=="1")
			{
				m_btnLabel25.text=thursday[1].ToString()+"奖券";
			}
			labelstr=m_btnLabel25.text;

		};
		btn25.AddComponent<ButtonBaseBehaviour_mono> ().hoverOut = delegate(GameObject target) {
			if(m_btnLabel25 != null)
			{	
				m_btnpanel25.SetActive(false);
			}
		};
		judgebtn (btn25, "condition4", 24,4);
	}
	/// <summary>
	/// Sets a gift button's click and its condition sprite from daytimes against the tier threshold
	/// and the tier's claimed bit. Each call adds another ButtonBaseBehaviour_mono, separate from
	/// the one holding the hover handlers.
	/// </summary>
	void judgebtn(GameObject btn,string name, int number,int btnID){
		// GameObject.Find searches the whole scene by name, so the condition sprite must already
		// exist and be active.
		GameObject prop=GameObject.Find(name);

		// Below the threshold the button does nothing and the label is hidden.
		if (daytimes < number) {
			
			btn.AddComponent<ButtonBaseBehaviour_mono> ().clickHander =null;
			prop.SetActive(false);
		}
		else if(daytimes >= number && (int)giftstate1[btnID] == 0){
			
			// The click sends a remote package whose only payload is the tier index; the claim
			// result comes back elsewhere.
			btn.AddComponent<ButtonBaseBehaviour_mono> ().clickHander = delegate(GameObject target) {
				int test=btnID;

				IPCPackageWritter sendPackage=new IPCPackageWritter(100,0x04C2);
				sendPackage.write(test);
				GameKernalObjects.remoteConnection.sendRemotePackage(sendPackage);

			};
			prop.SetActive(true);
		}else if (daytimes > number && (int)giftstate1[btnID] == 1) {
			
			
			btn.AddComponent<ButtonBaseBehaviour_mono> ().clickHander = null;
			prop.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the label sprite for tiers 0 to 4, "wcan" when the tier's entry is 0, and null for
	/// any other index.
	/// </summary>
	private string condition(int i){
				if (i == 0) {
						if ((int)giftstate1 [i] == 0) {
								return "wcan";
						} else {
								return "wcannot";
						}				
				}else if (i == 1) {
						if ((int)giftstate1 [i] == 0) {
								return "wcan";
						} else {
								return "wcannot";
						}				
				}else if (i == 2) {
						if ((int)giftstate1 [i] == 0) {
								return "wcan";
						} else {
								return "wcannot";
						}
				}else if (i == 3) {
						if ((int)giftstate1 [i] == 0) {
								return "wcan";
						} else {
								return "wcannot";
						}
				}else if (i == 4) {
						if ((int)giftstate1 [i] == 0) {
								return "wcan";
						} else {
								return "wcannot";
						}
				}
				return null;
    } 
/// <summary>
/// Shows the reward popup with the claimed gift's text and a sent notice. A popup that is already open is
/// replaced, and its mouse is released first.
/// </summary>
public void createTipUI(int bonusID){
				if (m_popuppanel != null) {
						GameLogicUtil.ReleaseMouse();
						Destroy (m_popuppanel);
						m_popuppanel = null;
				}
				GameLogicUtil.AddMouse();
				// The popup is parented to the right panel, not to this object, so it is separate
				// from the activity panel.
				m_popuppanel = NGUIComponentFactory.createPanel (NGUIPanelObjects.s_rightPanel, "popuppanel", new Vector3 (0, 0, -1), false);
				m_popupsprite=NGUIComponentFactory.createSprite<UISprite> (m_popuppanel, "popupsprite", SigninAtlas, "wgoodluck", new Vector3 (293.5f, 187.7f, 1f), new Vector3 (-18.5f,-18.8f,0),UIWidget.Pivot.Center, true);
				m_popupLabel=NGUIComponentFactory.createLabel (m_popuppanel, "popuplabel", GlobalFont.font, new Vector3 (-16.3f, -3.7f, -1f), 197, UIWidget.Pivot.Center, 17,0xFFFFFF00, UILabel.Effect.None, 0xFF484848, true).GetComponent<UILabel> ();
				// The gift's own tooltip (filled when its button was hovered), not the one hovered last.
				UILabel[] giftLabels = { m_btnLabel3, m_btnLabel7, m_btnLabel15, m_btnLabel20, m_btnLabel25 };
				UILabel gift = bonusID >= 0 && bonusID < giftLabels.Length ? giftLabels[bonusID] : null;
				m_popupLabel.text =  (gift != null ? gift.text : labelstr)+"\n"+"提示:已发送到账";

				NGUIComponentFactory.createImageButton (m_popuppanel, "btnEnsure", SigninAtlas, "wsurebutton2", "wsurebutton1", "wsurebutton3", new Vector3 (55.73f, 27.1f, 1f), new Vector3 (-21.3f,-66.6f,-1), null,null,true).AddComponent<ButtonBaseBehaviour_mono> ().clickHander = delegate(GameObject target){
								if (m_popuppanel != null) {
										GameLogicUtil.ReleaseMouse();
										Destroy (m_popuppanel);
										m_popuppanel = null;
								}
						};
	}

}
