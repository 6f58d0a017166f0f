// Atlas ids of the lobby event strip and activity window (spriteAtlas config ids; unnamed elsewhere, so new).
public static class GUIAtlasType
{
	public const int GUIAtlasType_Misc = 251;
	public const int GUIAtlasType_LobbyPopupBtns = 252;
	public const int GUIAtlasType_ActivityAni = 253;
	public const int GUIAtlasType_Activity = 254;
}
