// AUI sprite-sheet event types (AUIEventType numbering): end of play, and stop (new, 107).
public static class SPRITE_EVENT
{
	public const int PLAY_END = AUIEventType.AnimationEnd;
	public const int STOP = 107;
}
