using System;
using System.Collections.Generic;
using Xunit;

public class ProbeTests
{
	[Fact]
	public void Probe()
	{
		string[] steps = Environment.GetEnvironmentVariable("PROBE").Split(";;");
		using (GameRun game = new GameRun())
		{
			HashSet<string> prev = new HashSet<string>(game.Boot().Split('\n'));
			int sent = game.received.Count;
			foreach (string step in steps)
			{
				string[] lines = game.Do(step.Split(";")).Split('\n');
				Console.WriteLine("=== " + step);
				foreach (string l in lines) if (!prev.Contains(l) && !l.StartsWith("dump frame") && !l.Contains("gameCoin (") && !l.Contains("Image Button (chat)")) Console.WriteLine("+ " + l);
				HashSet<string> now = new HashSet<string>(lines);
				foreach (string l in prev) if (!now.Contains(l) && l.StartsWith("/") && !l.Contains("gameCoin (") && !l.Contains("Image Button (chat)") && !l.Contains("loadingPanel")) Console.WriteLine("- " + l);
				prev = now;
				for (; sent < game.received.Count; sent++) Console.WriteLine("SENT " + HostCommands.Format(game.received[sent]));
			}
		}
	}
}
