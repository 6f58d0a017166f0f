// Atlas ids. COMMON is the collect-flower stamp animation, also loaded as a resource id (2050 fills
// the 2047-2053 series); AID_WEIBO_SHARE1 is the weibo atlas 238; the others are new.
public enum ATLAS_ID
{
	COMMON = 2050,
	AID_WEIBO_SHARE1 = 238,
	AID_WEIBO_SHARE2 = 257,
	AID_WEIBO_SHARE_WAITANIME = 258,
}
