using System;
using System.IO;
using System.Linq;
using Xunit;

// The Collect Flower activity under the host (GameRun); its server packets are ColloctFlowerServerPackets' (100/1401-1406).
public class CollectFlowerTests
{
	// Four task flowers (101, 102 for task A; 103, 104 for B), the album (flower 101 + i: owned when i is even, i + 1 of it),
	// medal 2, task A 12 of 30, task B 5 of 40, rank 17 risen by 3.
	const string Init = "send 1 2 u16:100 u16:1401 u8:4 u16:101 u16:8 u8:1 u16:102 u16:20 u8:1 u16:103 u16:1 u8:0 u16:104 u16:6 u8:0 u8:1 u16:1 u8:0 u16:2 u8:1 u16:3 u8:0 u16:4 u8:1 u16:5 u8:0 u16:6 u8:1 u16:7 u8:0 u16:8 u8:1 u16:9 u8:0 u16:10 u8:1 u16:11 u8:0 u16:12 u8:1 u16:13 u8:0 u16:14 u8:1 u16:15 u8:0 u16:16 u8:1 u16:17 u8:0 u16:18 u8:1 u16:19 u8:0 u16:20 u8:1 u16:21 u8:0 u16:22 u8:1 u16:23 u8:0 u16:24 u8:2 u8:30 u8:12 u8:40 u8:5 u16:17 u16:3";

	static string Open(GameRun game)
	{
		game.Boot();
		// The server sends the activity's data when it chooses, here before the window was ever opened (and a task's
		// progress); the window's panels, built when its book animation first finishes, show what has come.
		game.Do(Init, "frames 2");
		game.Do("send 1 2 u16:100 u16:1403 u8:0 u8:7 u8:0", "frames 2");
		return game.Do("click colloctFlowerBtn", "frames 60");
	}

	[Fact]
	public void HostDataShowsTheTasksAndTheAlbum()
	{
		using (GameRun game = new GameRun())
		{
			string dump = Open(game);
			Assert.Contains("/FlowerDetail/playName label=\"小明\"", dump);
			Assert.Contains("/FlowerDetail/tesk1 label=\"[5f5f5f]收集4枚欧洲印花  [ff00ff][12/30]\"", dump);
			Assert.Contains("[ff00ff][7/40]\"", GameRun.Line(dump, "/FlowerDetail/tesk2"));
			Assert.Contains("/FlowerDetail/curRank label=\"17\"", dump);
			Assert.Contains("/FlowerDetail/frontNums label=\"16\"", dump);
			// The task flowers: odd keys ride their task's bar, even keys stand above it.
			Assert.Contains("/FlowerDetail/flowerSlider1/flower101 sprite=flower101", dump);
			Assert.Contains("/FlowerDetail/flower104 sprite=flower104", dump);
			// Task A's progress.
			dump = game.Do("send 1 2 u16:100 u16:1403 u8:1 u8:14 u8:0", "frames 2");
			Assert.Contains("/FlowerDetail/tesk1 label=\"[5f5f5f]收集4枚欧洲印花  [ff00ff][14/30]\"", dump);
			Assert.Contains("/cfDeclareP/cfDeclare1", game.Do("click checkBtn2", "frames 5"));
			dump = game.Do("click curbtn1", "frames 10");
			Assert.Contains("/FlowerAchievement/leftPageNum label=\"第 1 页\"", dump);
			Assert.Contains("/FlowerAchievement/flower112_S sprite=flower112", dump);
		}
	}

	[Fact]
	public void ClaimIsSentAndAStampRewardGoesIntoTheAlbum()
	{
		using (GameRun game = new GameRun())
		{
			Open(game);
			game.Do("click getBtn1", "frames 5");
			Assert.Contains("recv 100 1400 01", game.Sent());
			// Stamp 10000 + 102 (France), 5 of them; task A now 13 of 30.
			string dump = game.Do("send 1 2 u16:100 u16:1402 u8:1 u8:102 u8:5 u8:0 u8:1 u8:4 str4:ABCD u8:30 u8:13", "frames 60");
			Assert.Contains("/RewardPlane/label1 label=\"[ff00ff]获得 法国 印花:5个\"", dump);
			Assert.Contains("/FlowerDetail/tesk1 label=\"[5f5f5f]ABC  [ff00ff][13/30]\"", dump);
			// A second reward (3 of 108) credits only its own stamps.
			game.Do("send 1 2 u16:100 u16:1402 u8:1 u8:108 u8:3 u8:0 u8:1 u8:4 str4:ABCD u8:30 u8:14", "frames 60");
			dump = game.Do("click curbtn1", "frames 10");
			string[] lines = dump.Split('\n');
			int i = Array.FindIndex(lines, l => l.Contains("/flower102_S sprite=flower102"));
			Assert.Contains("flowerNum label=\"7\"", lines[i + 1]);
		}
	}

	[Fact]
	public void RankingAndHonourRankLoadTheirJson()
	{
		string folder = Path.Combine(Path.GetTempPath(), "cf_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		try
		{
			// The windows read these files from drive F: (the engine stand-in's UNITY_WWW_MAP points it here).
			File.WriteAllText(Path.Combine(folder, "54.htm"), "{\"ScratchCardDetail\":[[\"小明\",\"10\",\"2\",\"300\",\"2026-12-01\"],[\"小红\",\"9\",\"1\",\"200\",\"2026-12-02\"]]}");
			File.WriteAllText(Path.Combine(folder, "HonorRank.htm"), "{\"ScratchCardDetail\":[[\"小明\",\"300\",\"花王\"],[],[\"小红\",\"200\",\"花仙\"]]}");
			using (GameRun game = new GameRun("F:=" + folder))
			{
				game.Boot();
				game.Do("click colloctFlowerBtn", "frames 60");
				string dump = game.Do("click curFlowerRankBtn2", "frames 60");
				for (int i = 0; i < 20 && !dump.Contains("label=\"[00ff00]小红\""); i++)
					dump = game.Do("frames 10");
				Assert.Contains("/FlowerRankWnd/playerName label=\"[00ff00]小红\"", dump);
				dump = game.Do("click flowerHonorBtn2", "frames 60");
				for (int i = 0; i < 20 && !dump.Split('\n').Any(l => l.Contains("/flowerHonorRank/") && l.Contains("花王")); i++)
					dump = game.Do("frames 10");
				Assert.Contains("花王", dump.Split('\n').First(l => l.Contains("/flowerHonorRank/") && l.Contains("花王")));
				// The entry after an empty one is shown too.
				Assert.Contains("花仙", dump);
			}
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}
}
