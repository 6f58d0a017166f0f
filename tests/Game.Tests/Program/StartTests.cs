/*
 * Drives a GameRun through text commands and checks the frame dumps and sent messages it returns.
 * Each test owns one GameRun in a using block, boots it, issues commands with Do, and then
 * inspects the text with Line, Contains or index comparisons. The tips test deletes tipsConfig.xml
 * both before and after, so its second run sees only what the first run wrote.
 */
using System;
using System.IO;
using Xunit;

// The program as the host starts it (GameRun): the boot chain, the host's liveness and the start-up jobs.
public class StartTests
{
	[Fact]
	public void BootShowsSplashThenMainUiAndTheSceneRemovesTheSplash()
	{
		using (GameRun game = new GameRun())
		{
			// After five frames the loading panel is drawn, and no recv message has gone out yet.
			string first = game.Do("frames 5");
			Assert.NotEqual("", GameRun.Line(first, "/loadingPanel/loadingBg"));
			Assert.DoesNotContain("recv", game.Sent());

			string booted = game.Boot(2000);
			Assert.Contains("/pfMainPanel(Clone)/mainGamePanel/bottomPanel/Image Button (buy coin)", booted);
			Assert.Contains("playerName label=\"小明\"", booted);
			// Only the final dump must lack the splash, since earlier frames in the boot output
			// may still show it.
			string last = booted.Substring(booted.LastIndexOf("dump frame"));
			Assert.Equal("", GameRun.Line(last, "/loadingPanel/loadingBg"));
			Assert.Equal("", GameRun.Line(last, "/colloctFlowerWindow/topPlane"));
			Assert.Contains("/pfPullpar2000(Clone)/pullpar", booted);
			// No window is built before the room and the local player are known.
			Assert.DoesNotContain("Exception", first + booted);
			string sent = game.Sent();
			// The message ending 65535 must be sent before the one ending 65534.
			Assert.True(sent.IndexOf("recv 65535 65535") < sent.IndexOf("recv 65535 65534"));
		}
	}

	[Fact]
	public void HostReleasingItsMutexEndsTheGame()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			Assert.True(game.HostEnds());
		}
	}

	[Fact]
	public void AccountVerifiedGreysTheRechargeButton()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("send 1 2 u16:2 u16:514", "frames 2");
			Assert.Contains("button=recharge2 collider=off", GameRun.Line(dump, "/Image Button (recharge)"));
		}
	}

	[Fact]
	public void TipsFlagsAreSavedAtTheEndAndReadBackForTheSameUser()
	{
		string file = Path.Combine(GameRun.Root, "Assets", "StreamingAssets", "tipsConfig.xml");
		// With no saved file, the booted user is unknown to the saved tips.
		File.Delete(file);
		try
		{
			using (GameRun game = new GameRun())
			{
				game.Boot();
				string options = game.Do("click Image Button (setting)", "frames 10");
				// A user the saved tips do not hold yet gets every question asked.
				Assert.DoesNotContain("alpha=0", GameRun.Line(options, "/cbQuitTips/Checkmark"));
				game.Do("click cbQuitTips", "click confirmBtn", "frames 2");
				Assert.True(game.HostEnds());
			}
			// The file is read only after disposal, once the host has ended and the run has
			// written it.
			Assert.Contains("7001", File.ReadAllText(file));
			using (GameRun game = new GameRun())
			{
				game.Boot();
				string options = game.Do("click Image Button (setting)", "frames 10");
				// The second run reads the file back, so the checkmark now shows alpha 0.
				Assert.Contains("alpha=0", GameRun.Line(options, "/cbQuitTips/Checkmark"));
			}
		}
		finally
		{
			File.Delete(file);
		}
	}
}
