// Room cell scores (GameStatics.cellScore) of the three rooms.
public enum CellScore_E
{
	TwoRMB = 10,
	SixRMB = 2000,
	ThirtyRMB = 10000,
}
