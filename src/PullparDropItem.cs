// A drop that the pullpar gives: a DropItem and the ring (PullarLayer_E, 1 = outer) of the pullpar that it sits on.
public class PullparDropItem : DropItem
{
	public int layer;

	public PullparDropItem(int layer, DropItemSource source, DropItemSubType subType, int param, uint count, bool toTable)
		: base(source, subType, param, count, toTable)
	{
		this.layer = layer;
	}
}
