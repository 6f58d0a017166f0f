namespace GlobalDef
{
	// What bullets are paid with; the debug window's "count,payKind" uses 0 for gold.
	public enum PriceType
	{
		GoldCoin = 0,
	}
}
