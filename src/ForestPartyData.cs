/*
 * Holds the client state of one betting round: per-item odds, the player's current and previous
 * bets, table-wide bet totals, the 24-slot animal and color layouts, and a FpGameRetData for the
 * result. Setting colors, odds or bets fires the matching delegate so listeners can refresh, while
 * setting the animal layout fires nothing. Arrays indexed by BetItem_E have Cnt (15) entries, and
 * layout arrays have Animal_Max (24).
 */
using UnityEngine;

public class ForestPartyData {

	/// <summary>
	/// Items 0-11 are three groups of four animals, 12-14 are the bookmaker outcomes, and Cnt sizes
	/// every per-item array.
	/// </summary>
	public enum BetItem_E
	{
		Rlion 		= 0,
		Rpanda 		= 1,
		Rmonkey 	= 2,
		Rhare 		= 3,
		Glion 		= 4,
		Gpanda 		= 5,
		Gmonkey 	= 6,
		Ghare 		= 7,
		Ylion 		= 8,
		Ypanda 		= 9,
		Ymonkey 	= 10,
		Yhare 		= 11,
		BookmakerWin 	= 12,
		DeadHeat 	= 13,
		BookmakerLost 	= 14,
		
		Cnt 	= 15,
		
	};
	
	
	public delegate void OnLossRatioArrayChanged();
	public delegate void OnBetChanged(BetItem_E type, int val);
	public delegate void OnColorsChanged();
	
	public OnLossRatioArrayChanged onLossRatioArrayChanged = null;
	public OnBetChanged onBetChanged = null;
	public OnColorsChanged onColorsChanged = null;

	public const string Name_Scene = "ForestPartyScene";
	
	// 动物总数
	public const int Animal_Max = 24;
	
	public const float Color_Indicator_Radius = 9f;
	public const float Animal_Generator_Radius = 12f;

	// 下注时间
	public const float BetTime = 30f;
	
	private bool m_isEnable;
	
	private bool m_canBet;
	
	
	private int m_gameDelay;
	
	// 赔率
	private int[] m_lossRatioArray;
	
	// 当前下注数值
	private int[] m_betValArray;
	// 上局下注数值
	private int[] m_lastBetValArray;

	// 总下注数额
	private int[] m_allBetArray;
	
	// 动物位置顺序
	private int[] m_animalArray;
	
	// 颜色顺序
	private int[] m_colorArray;

	private FpGameRetData m_gameRetData;
	
	//========================
	
	public ForestPartyData()
	{
		m_canBet = false;
		
		m_gameRetData = new FpGameRetData();
		
		m_betValArray 	= new int[(int)BetItem_E.Cnt];
		m_allBetArray	= new int[(int)BetItem_E.Cnt];
		m_lastBetValArray = new int[(int)BetItem_E.Cnt];
		
				
		// Default odds of 10 for all 15 items, kept until SetLossRatioArray replaces them.
		m_lossRatioArray = new int[]{	10	,10	,10	,10,
										10	,10	,10	,10,
										10	,10	,10	,10,
										10	,10	,10	};
										
		
		// Default colors are 1 for slots 0-7, 2 for 8-15 and 3 for 16-23. The animal array below
		// cycles 1-4 over slots 0-19 and fills 20-23 with 1.
		m_colorArray 	= new int[]{	1, 	1, 	1, 	1,
										1, 	1, 	1, 	1,
									 	2, 	2, 	2, 	2,
									 	2, 	2, 	2, 	2,
									 	3, 	3, 	3, 	3,
									 	3, 	3, 	3, 	3	};
		
		
		// lion, panda, monkey, hare
		m_animalArray = new int[]{		1, 	2, 	3, 	4,
										1, 	2, 	3, 	4,
									 	1, 	2, 	3, 	4,
									 	1, 	2, 	3, 	4,
									 	1, 	2, 	3, 	4,
										1, 	1, 	1, 	1	};
									  
	}
	
	
	//===== Animal
	// animal sequence
	public void SetAnimalsTypeArray(int[] array)
	{
		Com.Assert( array != null, "array == null" ); 
		
		Com.Assert( array.Length == Animal_Max, "Length not match." );
		
		// Stores the caller's array reference, so later changes by the caller show through
		// GetAnimalsTypeArray.
		m_animalArray = array;
	}
	
	public int[] GetAnimalsTypeArray()
	{
		return m_animalArray;
	}
	//=====    
	

	// animal color sequence
	public void SetColorsArray( int[] array )
	{
		Com.Assert( array != null, "array == null" ); 
		
		Com.Assert( array.Length == Animal_Max, "Length not match." );
		
		m_colorArray = array;
		
		if( onColorsChanged != null )
			onColorsChanged();
	}
	
	public int[] GetColorsArray()
	{
		return m_colorArray;
	}
	
	// lossratio
	public void SetLossRatioArray(int[] array) 
	{
		Com.Assert( array != null, "array == null" ); 
		
		Com.Assert( array.Length == (int)BetItem_E.Cnt, "Length not match." );
		
		m_lossRatioArray = array;
		
		if( onLossRatioArrayChanged != null )
			onLossRatioArrayChanged();
	}

	public int[] GetLossRatioArray()
	{
		return m_lossRatioArray;
	}
	
	public int GetLossRatio(BetItem_E item)
	{
		Com.Assert( (int)(item) < (int)BetItem_E.Cnt, " id error.");
		
		return m_lossRatioArray[(int)item];
	}
	
	// bet
	public void SetBet( BetItem_E type, int val, int betTotal = -1 )
	{
		// Out-of-range types log an error and skip the store. betTotal defaults to -1, so a call
		// can change only the player's bet and leave the table total as it was.
		if( (int)(type) < (int)BetItem_E.Cnt )
		{
			m_betValArray[(int)type] = val;
			if( betTotal >= 0 )
				m_allBetArray[(int)type] = betTotal;	
		}
		else
		{
			Debug.LogError("overflow");
		}
		
		// Listeners receive the player's own bet for the item, not the table total.
		if( onBetChanged != null )
			onBetChanged( type, m_betValArray[(int)type] );
	}

	public void SetBetsTotal(BetItem_E type, int val)
	{
		// The callback passes the player's bet for this item, not val.
		m_allBetArray[(int)type] = val;
		
		if( onBetChanged != null )
			onBetChanged( type, m_betValArray[(int)type] );
	}
	
	public int GetBet(BetItem_E type)
	{
		if( (int)(type) < (int)BetItem_E.Cnt )
		{
			return m_betValArray[(int)type];
		}
		else
		{
			Debug.LogError("overflow");
			
			return 0;
		}
	}
	
	public int GetBetAmount()
	{
		int sum = 0;
		for( int i = 0; i < (int)BetItem_E.Cnt; ++i )
		{
			sum += m_betValArray[i];		
		}
		
		return sum;
	}
	
	public int GetLastBet( BetItem_E type)
	{
		if( (int)(type) < (int)BetItem_E.Cnt )
		{
			return m_lastBetValArray[(int)type];
		}
		else
		{
			Debug.LogError("overflow");
			
			return 0;
		}
	}
	
	public int[] GetBetsTotal()
	{
		return m_allBetArray;
	}
	
	public void ZeroBets()
	{
		// Previous bets are overwritten only if some bet is non-zero, so a round with no bets
		// keeps the earlier round for GetLastBet.
		bool had_bet = false;
		for( int i = 0; i < m_betValArray.Length; ++i )
		{
			if( 0 != m_betValArray[i] )
			{
				had_bet = true; break;
			}
		}
		
		for( int i = 0; i < m_betValArray.Length; ++i )
		{
			if( had_bet )
				m_lastBetValArray[i] = m_betValArray[i];
			
			// Zeroes both the player's bet and the table total for each item, firing onBetChanged
			// once per item, 15 times in all.
			SetBet((BetItem_E)i, 0, 0 );	
		}
	}

	// getter, setter
	public bool isEnable {
		get {
			return this.m_isEnable;
		}
		set {
			m_isEnable = value;
		}
	}

	public bool CanBet {
		get {
			return this.m_canBet;
		}
		set {
			m_canBet = value;
		}
	}

	public FpGameRetData gameRetData {
		get {
			return this.m_gameRetData;
		}
	}

	public int GameDelay {
		get {
			return m_gameDelay;
		}
		set {
			m_gameDelay = value;
		}
	}

}
