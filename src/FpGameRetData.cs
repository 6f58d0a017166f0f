/// <summary>
/// Holds one round's result: result type, odds, animal and color per winner slot, bookmaker state
/// and jackpot. onGameRetDataChanged fires after either SetData overload writes them.
/// </summary>
public class FpGameRetData
{
	public delegate void OnGameRetDataChanged();
	public enum BookMakerState_E { Win = 1, DeadHeat = 2, Lost = 3 };
	
	public OnGameRetDataChanged onGameRetDataChanged;
	
	public enum FpResult_E
	{
    	Normal              	= 0,
    	Jackpot             	= 1,
    	ThreeAutoFire       	= 2,
    	ColorfulLotus       	= 3,
    	CaptureAllInOneNet  	= 4
	};

	// 奖池奖金
	private int m_bonus;
	
	private bool m_isGotRet;
		
	// 中奖赔率
	int[] m_lossRatio;
	
		// 中奖动物
		int[] m_aniType;
		
	// 缤纷颜色
	int[] m_colorType;
	
		
	// 庄家状态
	private int m_BMSType;
	
	private int m_fpRetType;
	
	private int m_jackpot;

	public FpGameRetData()
	{
	
		// The bonus starts at 10000000 until fpBonus is set.
		m_bonus = 10000000;
		
		// Three slots each. The single-winner SetData writes only slot 0 and leaves slots 1-2 as
		// they were.
		m_lossRatio = new int[3];
		m_aniType = new int[3];
		m_colorType = new int[3];
		
		m_BMSType = (int)FpResult_E.Normal;
		
		onGameRetDataChanged = null;
	}
	
	public int fpBonus {
		get {
			return this.m_bonus;
		}
		set {
			m_bonus = value;
		}
	}
	
	
	public void SetData( int retType, int lossratio, 
						  int animalType, int colorType, int bms, int jackpot )
	{
		m_fpRetType = retType;
		
		m_lossRatio[0] = lossratio;
		m_aniType[0] = animalType;
		m_colorType[0] = colorType;
		m_BMSType = bms;
		
		m_jackpot = jackpot;
		
		if( onGameRetDataChanged != null )
			onGameRetDataChanged();
		
	}
	
	public void SetData( int retType, int[] lossratioArray, 
						  int[] animalTypeArray, int[] colorTypeArray, int bms )
	{
		m_fpRetType = retType;
		
		// Takes the caller's arrays as they are, so their lengths now bound the Get* lookups, and
		// m_jackpot keeps its previous value.
		m_lossRatio = lossratioArray;
		m_aniType = animalTypeArray;
		m_colorType = colorTypeArray;
		
		m_BMSType = bms;
		
		if( onGameRetDataChanged != null )
			onGameRetDataChanged();
	}
	
	public int LossRatio {
		get {
			// The single-value properties read slot 0 of whichever array is current.
			return m_lossRatio[0];
		}
	}

	public int AnimalType {
		get {
			return m_aniType[0];
		}
	}

	public int ColorType {
		get {
			return m_colorType[0];
		}
	}
	
	
	public int GetLossRatio(int id)
	{
		// After the single-winner SetData, ids 0-2 pass this check, but only id 0 holds the values
		// that call wrote.
		Com.Assert( id < m_lossRatio.Length, "lossratio id error. error id: " + id);
		return m_lossRatio[id];
	}
	
	public int GetAniType(int id)
	{
		Com.Assert( id < m_aniType.Length, "ani id error.");
		return m_aniType[id];
	}
	
	public int GetColorType(int id)
	{
		Com.Assert( id < m_colorType.Length, "color id error.");
		return m_colorType[id];
	}
	
	

	public int BookMakerState {
		get {
			return m_BMSType;
		}
	}
	
	public int ResultType {
		get {
			return m_fpRetType;
		}

	}
	
	public int Jackpot {
		get {
			return m_jackpot;
		}
	}
	
}
