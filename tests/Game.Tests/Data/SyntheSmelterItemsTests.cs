/*
 * Loads a one-category, two-item XML document into the static SyntheSmelterItemsManager and then
 * queries it. Known ids give their category, name or sprite; an unknown id gives a null category
 * and an empty name instead of throwing.
 */
using System.Xml;
using Xunit;

public class SyntheSmelterItemsTests
{
	[Fact]
	public void ParsesCategoriesAndItemsAndAnswersUnknownIds()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml("<items><category id='7001' name='stones' categoryPos='0,0,0' itemStartPos='0,0,0' originScale='1,1,1' xoffset='10' yoffset='5' scaleFactor='1'>"
			+ "<item id='7101' name='Green' spriteName='greenStone' formula='101:3' synthetic='1'/>"
			+ "<item id='7102' name='Blue' spriteName='blueStone' formula='101:5' synthetic='0'/></category></items>");
		SyntheSmelterItemsManager.Initialize(doc);

		Assert.NotNull(SyntheSmelterItemsManager.GetCategory(7001));
		Assert.Equal("Blue", SyntheSmelterItemsManager.GetItemNameById(7102));
		Assert.Equal("greenStone", SyntheSmelterItemsManager.GetItemSpriteNameById(7101));
		Assert.Null(SyntheSmelterItemsManager.GetCategory(7999));
		Assert.Equal(string.Empty, SyntheSmelterItemsManager.GetItemNameById(7999));
	}
}
