/*
 * Debug overlay showing coin and bullet statistics, a draggable window that simulates monster
 * drops, and toolbar panels for the local player and the table. initGUI sets the toolbar and the
 * default texts. drawInfoOnScreen draws the always-visible parts, and drawOtherContents picks a
 * panel by toolbar index. Every panel re-reads live state from GameStatics on each GUI pass. Text
 * input is parsed only when its button is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugWindowImpl_mono : DebugWindow_mono {

	// buy bullet section
	private string m_bulletBuyCount;
	
	// bullet buy operation
	private BulletBuyOperation m_bulletBuyOperation;
	
	
	//==================area for monster drop data simulator
	
	private Rect m_monsterDropWndRect = new Rect(100, 100, 300, 200);
	
	/// <summary>
	/// IMGUI text fields need their text kept between frames, so these strings hold the drop
	/// simulator inputs until Drop! parses them.
	/// </summary>
	private string m_szPullparLayer = "1";
	private string m_szListCount = "1";
	private string m_szItemCount = "1";
	private string m_szSubType = "0";
	private string m_szDropToTable = "0";
	
	private string m_szClientItemId = "0";
	
	//==================
	
	protected override void initGUI()
	{
		m_toolbarRect = new Rect(10, 20, 200, 20);
		// Titles map to toolbar index 0 log, 1 local and 2 table, matching the cases in
		// drawOtherContents.
		m_toolbarTitles = new string[] {"log","local","table"};
		
		// Default buy text in the "count,payKind" form that _buyBulletSection splits.
		m_bulletBuyCount = "160000,0";
	}

	
	protected override void drawInfoOnScreen()
	{
		// When Com.GUI_VISUAL is false, the resolution label, coin stats and drop window are all
		// skipped.
		if( !Com.GUI_VISUAL )
			return;	
		
		GUI.Label(new Rect(10, 10, 100, 20), string.Format("{0},{1}", Screen.width, Screen.height) );
		
		drawBulletConsumeInfo();
		_drawMonsterDropSimulatorWnd();
	}
	
	
	void _drawMonsterDropSimulatorWnd( )
	{
		// GUI.Window returns the rect after any drag, so storing it back keeps the window where it
		// was left. 100 is its window id.
		m_monsterDropWndRect = GUI.Window( 100, m_monsterDropWndRect, _monsterDropWndFunc, "Monster Drop" );
	}
	
	private void _monsterDropWndFunc(int windowID)
	{
		GUILayout.BeginVertical();
		{
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("Pullpar Layer:");
				m_szPullparLayer = GUILayout.TextField(m_szPullparLayer, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("ListCount:");
				m_szListCount = GUILayout.TextField(m_szListCount, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("SubType:");
				m_szSubType = GUILayout.TextField(m_szSubType, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("ItemCount:");
				m_szItemCount = GUILayout.TextField(m_szItemCount, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("DropToTable:");
				m_szDropToTable = GUILayout.TextField(m_szDropToTable, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			{
				GUILayout.Label("ClientItemID:");
				m_szClientItemId = GUILayout.TextField(m_szClientItemId, GUILayout.MaxWidth(100));
			}
			GUILayout.EndHorizontal();
			
			if( GUILayout.Button("Drop!") )
			{
				// Each field goes through int.Parse or uint.Parse, so empty or non-numeric text,
				// or a negative ItemCount or ClientItemID, throws and nothing is dropped.
				int layer = int.Parse(m_szPullparLayer);
				int list = int.Parse(m_szListCount);
				DropItemSubType sub = (DropItemSubType)int.Parse(m_szSubType);
				uint cnt = uint.Parse(m_szItemCount);
				// Any DropToTable value other than 0 means true.
				bool d2tab = int.Parse(m_szDropToTable)==0?false:true;
				uint clientId = uint.Parse(m_szClientItemId);
				
				List<PullparDropItem> sets = new List<PullparDropItem>();
				// Builds ListCount identical items: ListCount 3 with ItemCount 5 gives three
				// items, each with count 5 and the same client id.
				for( int i = 0; i < list; ++i )
				{
					PullparDropItem item = new PullparDropItem(layer, DropItemSource.DropItemSource_Pullpar, 
						                                       sub, 0, cnt, d2tab );
					item.clientItemId = clientId;
					
					sets.Add( item );
				}
				
				// Hands the whole batch to the Pullpar component on the scene object named
				// "pullpar".
				GameObject.Find("pullpar").GetComponent<Pullpar>().StartPullpar( sets  );
			}
			
		}
		GUILayout.EndVertical();

		// Called last so the whole window area acts as a drag handle.
		GUI.DragWindow();
	}
	
	
	protected override void drawOtherContents()
	{
		// Index 0 draws nothing in this override.
		switch( m_toolBarIndex )
		{
		case 1: _ShowLocalInfoPanel(); 	break;
		case 2: _showTableInfoPanel();	break;
		}	
	}
	
	
	void drawBulletConsumeInfo()
	{
        GameStatics gs = GameStatics.instance;

        GUI.Label(new Rect(10, 180, Screen.width, 20), "temLaunched: " + gs.DEBUG_temLaunched );
        GUI.Label(new Rect(10, 200, Screen.width, 20), string.Format("TotalCoins:{0}, ReturnedCoins:{1}, DestroyedCoins: {2}, GetGoldCoin:{3}",
            gs.DEBUG_coinLaunched, gs.DEBUG_coinReturned, gs.DEBUG_coinDestroyed, gs.DEBUG_getGoldCoinTotal));
        GUI.Label(new Rect(10, 220, Screen.width, 20), string.Format("flyPig hitTime:{0}, totalCoin:{1}", gs.DEBUG_flyPigTime, gs.DEBUG_flyPigCoin));
        GUI.Label(new Rect(10, 240, Screen.width, 20), string.Format("SERVER betIn:{0}, betOut:{1} bulletLeft:{2} bulletOnTable:{3} (update in 10s)", gs.DEBUG_betIn, gs.DEBUG_betOut, gs.DEBUG_bulletLeft, gs.DEBUG_bulletOnTable));
        // The last row reads the table bullet count from SyncRestoredBullet instead of
        // GameStatics.
        GUI.Label(new Rect(10, 260, Screen.width, 20), string.Format("CLIENT Table bullets:{0}", SyncRestoredBullet.Instance.getBulletsOnTable() ));
	}
	
	
	// local info
	void _ShowLocalInfoPanel()
	{
		_buyBulletSection();
		
		// local player head info
		_showPlayerInfo( GameStatics.instance.mechairID, new Rect(10, 60, 100, 25) );
		
		GUI.Label(new Rect(10, 150, 100, 20), "GoldCoin: " );
		// Each value re-fetches the local player from GameStatics on every GUI pass.
		GUI.Label(new Rect(120, 150, 200, 20), GameStatics.instance.getLocalPlayer().userData.lGoldCoin.ToString() );
		GUI.Label(new Rect(10, 170, 100, 20), "Crystal: " );
		GUI.Label(new Rect(120, 170, 200, 20), GameStatics.instance.getLocalPlayer().userData.lCrystal.ToString() );
		GUI.Label(new Rect(10, 190, 100, 20), "KCoin: " );
		GUI.Label(new Rect(120, 190, 80, 20), GameStatics.instance.getLocalPlayer().userData.dbKCoin.ToString() );
		
		GUI.Label(new Rect(10, 210, 100, 20), "Bullet Left:" );
		GUI.Label(new Rect(120, 210, 200, 20), GameStatics.instance.getLocalPlayer().bulletLeft.ToString() );
		GUI.Label(new Rect(10, 230, 100, 20), "Bullet Type:" );
		GUI.Label(new Rect(120, 230, 200, 20), GameStatics.instance.getLocalPlayer().bulletType.ToString() );
		GUI.Label(new Rect(10, 250, 100, 20), "Game Heat:" );
		GUI.Label(new Rect(120, 250, 200, 20), GameStatics.instance.getLocalPlayer().gameHeat.ToString() );
	}
	
	
	void _buyBulletSection()
	{
		// buy bullet section
		GUI.Label(new Rect(10, 20, 100, 20), "Buy Bullet:" );
		m_bulletBuyCount = GUI.TextField(new Rect(120, 20, 200, 20), m_bulletBuyCount );
		if( GUI.Button(new Rect(330, 20, 100, 20), "buy bullet") )
		{
			// The text must be "count,payKind": "160000,0" buys 160000 bullets with PriceType 0.
			// Without a comma, bs[1] is out of range and the click throws.
			string[] bs = m_bulletBuyCount.Split(new char[] {','});

            int count = int.Parse(bs[0]);
            GlobalDef.PriceType payKind = (GlobalDef.PriceType)(int.Parse(bs[1]));

            // Created on the first click and reused for later purchases.
            if (m_bulletBuyOperation == null)
            {
                m_bulletBuyOperation = new BulletBuyOperation(GameStatics.instance, GameKernalObjects.remoteConnection);
            }

            m_bulletBuyOperation.buyBullet(payKind, count);
		}
	}
	
	
	void _showPlayerInfo( int chairid, Rect headRect )
	{
		GUI.Label( headRect, string.Format("ChairId: {0}", chairid ) );
		
		PlayerInfo pi = GameStatics.instance.getPlayerInfo(chairid);
		// A missing or invalid PlayerInfo prints a placeholder beside the chair label and skips
		// the rest.
		if( pi == null || !pi.valid )
		{
			GUI.Label(new Rect(headRect.x + 70, headRect.y, 300, headRect.height), 
				string.Format("No one is playing here!"));
				
			return;
		}

		// Columns advance by headRect.width and then by 140. With headRect (10,60,100,25), UserId
		// starts at x 80, Name at 180 and Nick at 320. The rows below reuse these columns at +30
		// and +60.
		float x_offset = headRect.x + 70;
		Rect id_rect = new Rect( x_offset, headRect.y, headRect.width, headRect.height);
		GUI.Label( id_rect, string.Format("UserId: {0}", pi.userData.dwUserID));
		
		
		x_offset += headRect.width;
		Rect name_rect = new Rect( x_offset, headRect.y, 140, headRect.height);
		GUI.Label( name_rect, string.Format("Name: {0}", pi.userData.szName));
		
		x_offset += 140;
		Rect nick_rect = new Rect( x_offset, headRect.y, headRect.width, headRect.height);
		GUI.Label( nick_rect, string.Format("Nick: {0}", pi.userData.szNickName));
		
		
		GUI.Label( new Rect(id_rect.x, id_rect.y + 30, id_rect.width, id_rect.height), 
			string.Format("R-Level: {0}", pi.gameLevel) );
		GUI.Label( new Rect(name_rect.x, name_rect.y + 30, name_rect.width, name_rect.height), 
			string.Format("GameExp: {0}", pi.gameExp) );
		GUI.Label( new Rect(nick_rect.x, nick_rect.y + 30, nick_rect.width, nick_rect.height), 
			string.Format("C-Level: {0}", LevelConstraint.instance.getLevelByExp(pi.gameExp)) );
		
		bool bMaxLevel;
		GUI.Label( new Rect(id_rect.x, id_rect.y + 60, id_rect.width + 80, id_rect.height), 
			string.Format("%-Level: {0}", LevelConstraint.instance.getPercentOfThisLevel(pi.gameExp, out bMaxLevel)) );
		
		GUI.Label( new Rect(name_rect.x+90, name_rect.y + 60, name_rect.width, name_rect.height), 
			string.Format("DiffNextLevel: {0}", LevelConstraint.instance.getExpDiffToNextLevel(pi.gameExp, out bMaxLevel)) );
	}
	
	void _showTableInfoPanel()
	{
		GUI.Label(new Rect(10, 20, 100, 20), "Handsel:" );
		GUI.Label(new Rect(120, 20, 200, 20), GameStatics.instance.handsel.ToString() );
		int mecID = GameStatics.instance.mechairID;
		Rect head_rect = new Rect(10, 60, 100, 25);
		// Walks chairs 0-3 and skips the local one. Each other seat gets a block 95 pixels lower,
		// so three blocks sit at y 60, 155 and 250.
		for( int i = 0; i < 4; ++i)
		{
			if( i == mecID )
				continue;
			
			_showPlayerInfo( i, head_rect );
			head_rect.y += 95;
			
		}
	}

}
