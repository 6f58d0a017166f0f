using System.Collections.Generic;
using System.Xml;

// The ClientItems config: <items><item id="101" name="..." icon="sprite name" description="..."/>...</items>
public static class ClientItemsManager
{
	// What a synthesis formula yields (its "isProp" field in syntheSmelterItems).
	public enum ItemType_E
	{
		CardChip = 1,
		Toy = 2,
	}

	private static readonly Dictionary<int, ClientItem> s_items = new Dictionary<int, ClientItem>();

	public static void Initialize(XmlDocument doc)
	{
		s_items.Clear();
		if (doc == null)
		{
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("item"))
		{
			ClientItem item = new ClientItem();
			item.id = int.Parse(e.GetAttribute("id"));
			item.name = e.GetAttribute("name");
			item.iconName = e.GetAttribute("icon");
			item.description = e.GetAttribute("description");
			s_items[item.id] = item;
		}
	}

	// Null for an id that the config lacks.
	public static ClientItem GetClientItem(int id)
	{
		ClientItem item;
		s_items.TryGetValue(id, out item);
		return item;
	}

	public static string GetClientItemName(int id)
	{
		ClientItem item = GetClientItem(id);
		return item == null ? string.Empty : item.name;
	}

	public static string GetClientItemIconName(int id)
	{
		ClientItem item = GetClientItem(id);
		return item == null ? string.Empty : item.iconName;
	}
}
