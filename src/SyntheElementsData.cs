/// <summary>
/// Tracks the local player's counts of four coloured stones, three chip cards and three fish items
/// for the synthesis smelter. SetSyntheElements loads every count in one call. The stone and chip
/// properties each write a single count. Both routes notify GameStatics player-info subscribers,
/// passing the local player's chair ID, the SyntheSmelter change code and this object. IsEnough
/// compares a required amount with one held count, and Pay subtracts each element of a
/// SyntheSmelterItem through the notifying properties, so each paid element raises its own
/// notification. The three fish counters are plain fields whose setters notify nobody.
/// </summary>
public class SyntheElementsData
{
	/// <summary>
	/// Stone counts change only through SetSyntheElements, their properties or Pay, and Pay's
	/// asserts are the only place here that checks them against zero.
	/// </summary>
	private int m_redStoneNum;
	private int m_greStoneNum;
	private int m_bluStoneNum;
	private int m_yelStoneNum;
	
	/// <summary>
	/// Chip card counts, matched to the CardChip10, CardChip50 and CardChip100 item ids in IsEnough
	/// and Pay.
	/// </summary>
	private int m_cardChip10;
	private int m_cardChip50;
	private int m_cardChip100;
    /// <summary>
    /// The fish counters have no item-id case in IsEnough or Pay, and SetSyntheElements resets them
    /// to zero.
    /// </summary>
    private int m_sharkNum;
    private int m_lanternFishNum;
    private int m_batFish;

    /// <summary>
    /// 初始化炼金礼包
    /// </summary>
    /// <param name="gre"></param>
    /// <param name="blu"></param>
    /// <param name="red"></param>
    /// <param name="yel"></param>
    /// <param name="chip10"></param>
    /// <param name="chip50"></param>
    /// <param name="chip100"></param>
	public void SetSyntheElements(int gre,int blu,int red,int yel,int chip10,int chip50,int chip100)
    {
        // Arguments come in the order green, blue, red, yellow, which differs from the field
        // order, so callers must follow this signature rather than the field layout.
        this.m_greStoneNum = gre;
        this.m_bluStoneNum = blu;
        this.m_redStoneNum = red;
        this.m_yelStoneNum = yel;
        this.m_cardChip10 = chip10;
        this.m_cardChip50 = chip50;
        this.m_cardChip100 = chip100;
        // The fish counters are not parameters, so every full load resets them to zero.
        this.m_batFish = 0;
        this.m_lanternFishNum = 0;
        this.m_sharkNum = 0;

        // A single notification follows all the writes, so subscribers see the complete new state
        // instead of one change per field.
        GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
	}

    /// <summary>
    /// 绿色碎片数量
    /// </summary>
	public int GreenStoneNum
    {
		get { return this.m_greStoneNum; }
		set {
            this.m_greStoneNum = value;
            // Every write notifies, even when the value is unchanged, and the other stone and chip
            // setters work the same way.
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 黄色碎片数量	
 /// </summary>
	public int YellowStoneNum
    {
		get { return this.m_yelStoneNum; }
		set {
            this.m_yelStoneNum = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 红色碎片数量	
 /// </summary>
	public int RedStoneNum
    {
		get { return this.m_redStoneNum; }
		set {
            this.m_redStoneNum = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 蓝色碎片数量	
 /// </summary>
	public int BlueStoneNum
    {
		get { return this.m_bluStoneNum; }
		set {
            this.m_bluStoneNum = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 10卷数量	
 /// </summary>
	public int CardChip10
    {
		get { return this.m_cardChip10; }
		set {
            this.m_cardChip10 = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 50卷数量	
 /// </summary>
	public int CardChip50
    {
		get { return this.m_cardChip50; }
		set {
            this.m_cardChip50 = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}
	/// <summary>
 /// 100券数量	
 /// </summary>
	public int CardChip100
    {
		get { return this.m_cardChip100; }
		set {
            this.m_cardChip100 = value;
            GameStatics.instance.invokePlayerInfoSubscribers(GameStatics.instance.getLocalPlayer().userData.wChairID, GameInfoChangeTypeCode.SyntheSmelter, this);
        }
	}

	/// <summary>
 /// 数量是否够了	
 /// </summary>
 /// <param name="id">item id</param>
 /// <param name="num">需要的数量</param>
    /// <param name="needNum">还需要的数量</param>
    /// <returns>足不足</returns>
	public bool IsEnough(int id,int num, out int needNum)
	{
        // needNum is the shortfall, num minus the held count, and it is zero or negative when
        // there is enough. Example: holding 3 green stones and needing 5 gives needNum 2 and
        // false, while holding 7 gives needNum -2 and true.
        switch (id)
        {
            case (int)ClientItem_E.GreenStone:
                needNum = num - m_greStoneNum;
                return this.m_greStoneNum >= num;
                
			case (int)ClientItem_E.YellowStone:
                needNum = num - m_yelStoneNum;
                return this.m_yelStoneNum >= num;
                
			case (int)ClientItem_E.RedStone:
                needNum = num - m_redStoneNum;
                return this.m_redStoneNum >= num;
                
			case (int)ClientItem_E.CardChip10:
                needNum = num - m_cardChip10;
                return this.m_cardChip10 >= num;

			case (int)ClientItem_E.CardChip50:
                needNum = num - m_cardChip50;
                return this.m_cardChip50 >= num;

			case (int)ClientItem_E.CardChip100:
                needNum = num - m_cardChip100;
                return this.m_cardChip100 >= num;

			// Ids outside the six listed cases return false with needNum 0, the same shortfall
			// that an exactly sufficient count gives with true.
			default:
                needNum = 0;
                return false;
        }
	}

	/// <summary>
 /// 支付花费	
 /// </summary>
	public void Pay(SyntheSmelterItem item)
	{
		// Pay does not call IsEnough, so a count can go below zero, and the assert after each
		// subtraction only reports that case.
		System.Collections.Generic.List<SyntheSmelterElement> elements = item.GetElements();
		foreach(SyntheSmelterElement element in elements)
        {
			switch (element.Id)
            {
				case (int)ClientItem_E.GreenStone:
					// Subtracting through the property instead of the field sends a subscriber
					// notification for this element.
					GreenStoneNum -= element.Count;
					Com.Assert(m_greStoneNum >= 0,"m_greStoneNum < 0");
					break;
				case (int)ClientItem_E.YellowStone:
					YellowStoneNum -= element.Count;
					Com.Assert(m_yelStoneNum >= 0,"m_yelStoneNum < 0");
					break;
					case (int)ClientItem_E.RedStone:
					RedStoneNum -= element.Count;
					Com.Assert(m_redStoneNum >= 0,"m_redStoneNum < 0");
					break;
					case (int)ClientItem_E.CardChip10:
					CardChip10 -= element.Count;
					Com.Assert(m_cardChip10 >= 0,"m_cardChip10 < 0");
					break;
					case (int)ClientItem_E.CardChip50:
					CardChip50 -= element.Count;
					Com.Assert(m_cardChip50 >= 0,"m_cardChip50 < 0");
					break;
					case (int)ClientItem_E.CardChip100:
					CardChip100 -= element.Count;
					Com.Assert(m_cardChip100 >= 0,"m_cardChip100 < 0");
					break;
				// Elements with any other id are skipped and cost nothing.
				default:
					break;
			}
			}
	}

    /// <summary>
    /// 鱼骨
    /// </summary>
    public int sharkNum
    {
        // Writes here send no notification, unlike the stone and chip properties.
        get { return this.m_sharkNum; }
        set { this.m_sharkNum = value; }
    }

    /// <summary>
    /// 灯笼鱼
    /// </summary>
    public int lanternFishNum
    {
        get { return this.m_lanternFishNum; }
        set { this.m_lanternFishNum = value; }
    }

    /// <summary>
    /// 枯骨
    /// </summary>
    public int batFishNum
    {
        get { return this.m_batFish; }
        set { this.m_batFish = value; }
    }
}
