using UnityEngine;

/// <summary>
/// One token pack of the buy window, on its background sprite: shows the pack's tokens, the gift tokens that come with
/// it (none when 0) and its price in the current price type (cellScore gold a token plus the 2% surcharge).
/// </summary>
public class BuyBulletCoinItem_mono : MonoBehaviour
{
	private int m_giftNum;
	private int m_coinNum;
	private UILabel m_lbCoinNum;
	private UILabel m_lbCoinGift;
	private UILabel m_lbCost;
	private GlobalDef.PriceType m_priceType = GlobalDef.PriceType.GoldCoin;

	public void setProperties(GameObject background, int giftNum, UILabel lbCoinNum, UILabel lbCoinGift, UILabel lbCost)
	{
		m_giftNum = giftNum;
		m_lbCoinNum = lbCoinNum;
		m_lbCoinGift = lbCoinGift;
		m_lbCost = lbCost;
		refresh();
	}

	public int coinNumWithoutGift
	{
		get { return m_coinNum; }
		set
		{
			m_coinNum = value;
			refresh();
		}
	}

	public void setPriceType(GlobalDef.PriceType priceType)
	{
		m_priceType = priceType;
		refresh();
	}

	private void refresh()
	{
		if (m_lbCoinNum != null)
		{
			m_lbCoinNum.text = string.Format("{0}代币", m_coinNum);
		}
		if (m_lbCoinGift != null)
		{
			m_lbCoinGift.text = m_giftNum > 0 ? string.Format("赠{0}代币", m_giftNum) : string.Empty;
		}
		// Gold is the only price type.
		if (m_lbCost != null && m_priceType == GlobalDef.PriceType.GoldCoin)
		{
			m_lbCost.text = string.Format("消耗 {0} 金币", m_coinNum * GameStatics.instance.cellScore * 1.02f);
		}
	}
}
