using System.Collections.Generic;
using System.Xml;

// The bag's synthesis recipes, from the BagSynthe config: the item that each recipe makes and what it takes, as
// "type:count" lists (SyntheMaterial; types as DropItem.rawType: 0..16 plain kinds, above 16 client item ids):
//   <bagSynthe><recipe id="500010" materials="101:3,102:2"/>...</bagSynthe>
public class BagSyntheManager
{
	public static readonly BagSyntheManager instance = new BagSyntheManager();

	private readonly Dictionary<uint, List<SyntheMaterial>> m_recipes = new Dictionary<uint, List<SyntheMaterial>>();

	public void initialize(XmlDocument doc)
	{
		m_recipes.Clear();
		if (doc == null)
		{
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("recipe"))
		{
			m_recipes[uint.Parse(e.GetAttribute("id"))] = SyntheMaterial.parseList(e.GetAttribute("materials"));
		}
	}
}
