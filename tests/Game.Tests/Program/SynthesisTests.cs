/*
 * Drives the synthesis screen through GameRun scripts. Each test boots a fresh run and feeds Do a
 * list of clicks, hovers, host messages and frame waits. It then checks the scene dump that Do
 * returns, often one node's line picked out with GameRun.Line, and the outgoing traffic from Sent.
 * The tests cover browsing recipes, refusing a request with too few materials, the paid request
 * with its success panel, and closing the screen while that panel is up.
 */
using System;
using Xunit;

// The synthesis screen (window 1002) under the host (GameRun): the materials come as SocketGameProcessor's 100/1027,
// the request goes out as 100/1100, the host's success is CornucopiaView's 100/1101.
public class SynthesisTests
{
	[Fact]
	public void CategoriesShowTheirRecipesAndIngredientsTheirTips()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("click Image Button (compose)", "frames 10");
			Assert.Contains("/categoryPanel/itemPanel/10元充值卡/10元充值卡 sprite=synthe401", dump);
			dump = game.Do("click diamondSyntheBtn", "frames 10");
			Assert.Contains("/categoryPanel/itemPanel/红钻石/红钻石 sprite=synthe411", dump);
			// The red diamond's formula: 5 red stones (103), 3 yellow (102).
			Assert.Contains("label=\"0/5\"", GameRun.Line(dump, "/curItemPanel/panel0/num"));
			Assert.Contains("sprite=item102", GameRun.Line(dump, "/curItemPanel/panel1/element"));
			// Hovering an ingredient tells what it is and what it makes.
			dump = game.Do("click phoneCardBtn", "frames 10", "hover panel0/element", "frames 3");
			Assert.Contains("label=\"10元卡片碎片\"", GameRun.Line(dump, "/curItemPanel/elementtips/title"));
			Assert.Contains("label=\"可用于合成10元充值卡\"", GameRun.Line(dump, "/elementtips/canSynthe"));
		}
	}

	[Fact]
	public void TooFewMaterialsAreRefused()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("click Image Button (compose)", "frames 10", "click syntheBtn", "frames 5");
			// With no materials sent, the refusal names the ingredient and the required 10 behind
			// a colour tag, and no 1100 request goes out.
			Assert.Contains("10元卡片碎片 * [ff0000]10", dump);
			Assert.DoesNotContain("recv 100 1100", game.Sent());
		}
	}

	[Fact]
	public void SynthesisPaysSendsTheFormulaHoldsTheButtonAndShowsTheSuccess()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			// 12 chips of 10: the 10-yuan card (formula 401) needs 10.
			string dump = game.Do("click Image Button (compose)", "frames 10",
				"send 1 2 u16:100 u16:1027 i32:0 i32:0 i32:0 i32:0 i32:12 i32:0 i32:0", "frames 5");
			Assert.Contains("label=\"12/10\"", GameRun.Line(dump, "/curItemPanel/panel0/num"));
			dump = game.Do("click syntheBtn", "frames 5");
			Assert.Contains("recv 100 1100 91010000", game.Sent());
			// The count falls from 12 to 2 right after the click and before any 1101 reply, so the
			// cost is deducted when the request is sent.
			Assert.Contains("label=\"2/10\"", GameRun.Line(dump, "/curItemPanel/panel0/num"));
			// The button stays without a collider until the success panel is confirmed, which
			// blocks a second request in the meantime.
			Assert.Contains("collider=off", GameRun.Line(dump, "/CornucopiaWindow/syntheBtn"));
			dump = game.Do("send 1 2 u16:100 u16:1101 i32:401", "frames 30");
			Assert.Contains("label=\"10元充值卡\"", GameRun.Line(dump, "/synthSccuessPanel/itemName"));
			Assert.Contains("/synthSccuessPanel/weiboBtn", dump);
			dump = game.Do("click synthSccuessPanel/confirmBtn", "frames 5");
			// An empty Line result means the panel's node is gone from the dump.
			Assert.Equal("", GameRun.Line(dump, "/synthSccuessPanel/itemName"));
			Assert.DoesNotContain("collider=off", GameRun.Line(dump, "/CornucopiaWindow/syntheBtn"));
		}
	}

	[Fact]
	public void ClosingTheScreenOverTheSuccessLeavesTheCategoriesWorking()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			game.Do("click Image Button (compose)", "frames 10", "send 1 2 u16:100 u16:1027 i32:0 i32:0 i32:0 i32:0 i32:12 i32:0 i32:0", "frames 5",
				"click syntheBtn", "frames 5", "send 1 2 u16:100 u16:1101 i32:401", "frames 30");
			// Reopening after closing over the success panel must still switch categories, so that
			// close path has to leave the category buttons working.
			string dump = game.Do("click CornucopiaWindow/btnClose", "frames 30", "click Image Button (compose)", "frames 30", "click diamondSyntheBtn", "frames 10");
			Assert.Contains("/categoryPanel/itemPanel/红钻石/红钻石 sprite=synthe411", dump);
		}
	}
}
