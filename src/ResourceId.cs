// Prefab ids by name: the AUI sprite atlas of ItemGetAnimation; new.
public enum ResourceId
{
	PIC_UI_SPRITE_ATLAS = 111,
}
