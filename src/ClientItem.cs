// One entry of the ClientItems config: an item that the host can give the player.
public class ClientItem
{
	public int id;
	public string name;
	public string iconName;
	public string description;
}
