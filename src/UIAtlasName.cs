// Atlas id by name: the activity atlas (same id as GUIAtlasType_Activity).
public static class UIAtlasName
{
	public const int ACTIVITY = GUIAtlasType.GUIAtlasType_Activity;
}
