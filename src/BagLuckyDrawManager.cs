using System.Collections.Generic;
using System.Xml;

// The bag's lucky draws, from the BagLuckyDraw config: for each item that can be opened for a draw, the prizes it may give,
// as "type:count" lists (SyntheMaterial; types as DropItem.rawType: 0..16 plain kinds, above 16 client item ids):
//   <bagLuckyDraw><draw id="500025" prizes="0:1000,1:10,500004:1"/>...</bagLuckyDraw>
public class BagLuckyDrawManager
{
	public static readonly BagLuckyDrawManager instance = new BagLuckyDrawManager();

	private readonly Dictionary<uint, List<SyntheMaterial>> m_draws = new Dictionary<uint, List<SyntheMaterial>>();

	public void initialize(XmlDocument doc)
	{
		m_draws.Clear();
		if (doc == null)
		{
			return;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("draw"))
		{
			m_draws[uint.Parse(e.GetAttribute("id"))] = SyntheMaterial.parseList(e.GetAttribute("prizes"));
		}
	}
}
