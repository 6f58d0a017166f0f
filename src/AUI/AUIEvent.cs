/// <summary>
/// An AUI event: its type (AUIEventType / SPRITE_EVENT numbers) and the object that dispatched it.
/// </summary>
public class AUIEvent
{
	public delegate void AUIEventListener(AUIEvent auiEvent);

	public int type;
	public AUIDisplayObject target;

	public AUIEvent(int type)
	{
		this.type = type;
	}
}
