// Atlas id of the handsel (lucky wheel) screen; new.
public enum GUI_ATLAS
{
	HANDSEL = 256,
}
