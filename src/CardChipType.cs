// Card-chip client item ids (ClientItem_E.CardChip10/50/100).
public enum CardChipType
{
	CHIP_GREEN = 201,
	CHIP_BLUE = 202,
	CHIP_ORANGE = 203,
}
