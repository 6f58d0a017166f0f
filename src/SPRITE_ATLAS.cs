// Atlas ids: PROMPT_WINDOW is the foundation atlas (200, holds "playerDetailsBg"); POWDER is new.
public static class SPRITE_ATLAS
{
	public const int PROMPT_WINDOW = 200;
	public const int POWDER = 255;
}
