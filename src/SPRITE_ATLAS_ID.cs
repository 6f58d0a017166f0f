// Atlas ids: the common atlas (literal 100 elsewhere).
public enum SPRITE_ATLAS_ID
{
	COMMON = 100,
}
