// Resource ids by file. ATLAS: synthesis atlas 102 (literal elsewhere); the other two are new.
public static class ResFile
{
	public enum ATLAS
	{
		RES_SYNTHE_1 = 102,
		RES_NEWBUTTON_1 = 103,
		RES_ITEM_SUIPIAN = 106,
	}
}
