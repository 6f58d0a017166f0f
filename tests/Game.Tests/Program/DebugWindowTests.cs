using System;
using System.Linq;
using Xunit;

// The debug window (Com.GUI_VISUAL) under the host (GameRun): its tabs, the bullet purchase and the table buttons.
public class DebugWindowTests
{
	[Fact]
	public void TabsShowTheLogThePlayerAndTheTableAndItsButtonsAct()
	{
		using (GameRun game = new GameRun())
		{
			game.Boot();
			string dump = game.Do("gui Debug Window", "frames 2");
			Assert.Contains("gui \"CommandLine Args:", dump);
			Assert.DoesNotContain("gui \"CommandLine Args:", game.Do("gui clearlog", "frames 2"));

			dump = game.Do("gui local", "frames 2");
			Assert.Contains("gui \"Nick: 小明\"", dump);
			// The field is focused by its text (a click), then typed into.
			game.Do("gui 160000,0", "frames 2", "type 300,0", "frames 2", "gui buy bullet", "frames 2");
			Assert.Contains("recv 100 1002 2c01000000000000", game.Sent());

			Assert.Contains("gui \"No one is playing here!\"", game.Do("gui table", "frames 2"));

			// "Clear Coins" fires until no shot is left: five single shots go out in one sync.
			game.Do("send 1 2 u16:100 u16:1020 u16:2 i32:5", "frames 50", "gui Clear Coins", "frames 3");
			Assert.Contains("recv 100 1001 05000000", game.Sent());

			// "Other test" plays the item-get animation (drawn by the AUI stage) with a sample drop: 1000 crystals first.
			string shown = game.Do("gui Other test", "frames 60");
			Assert.Contains("gui \"1000水晶\"", shown);

			Assert.Equal("", GameRun.Line(game.Do("gui Toggle Lights", "frames 2"), "/Directional light"));
			// The coin chart samples once a second and draws over the main camera.
			Assert.Contains("gl lines ", game.Do("gui Toggle Coin Chart", "frames 70"));
		}
	}
}
