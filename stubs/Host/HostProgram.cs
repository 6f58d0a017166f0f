// Stand-in for the platform host ("monitor") process: makes the channels and the liveness mutex, starts the Player with the eight
// arguments, prints what the game sends and sends what it is told. It has no game rules and answers nothing by itself.
// Usage: dotnet run --project stubs/Host [-- --script <file>] [--player <Player.dll>] [--no-player]
// Lines (standard input, after the script): send <main> <sub> <field>... | sleep <ms> | wait <main> <sub> [timeout ms] | exit |
// # comment; any other line goes to the Player's standard input (dump, click X, quit, ...).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

public static class HostProgram
{
	public const int DEFAULT_WAIT_MS = 30000;

	public static int Main(string[] args)
	{
		string script = null, playerDll = null;
		bool startPlayer = true;
		for (int i = 0; i < args.Length; ++i)
		{
			if (args[i] == "--script" && i + 1 < args.Length) script = args[++i];
			else if (args[i] == "--player" && i + 1 < args.Length) playerDll = args[++i];
			else if (args[i] == "--no-player") startPlayer = false;
			else
			{
				Console.Error.WriteLine("usage: Host [--script <file>] [--player <Player.dll>] [--no-player]");
				return 2;
			}
		}
		Queue<string> scriptLines = new Queue<string>(script != null ? File.ReadAllLines(script) : new string[0]);

		string tag = "CoinPusherHost_" + Environment.ProcessId;
		using HostSide host = new HostSide(tag + "_ToHost", tag + "_ToGame", GameConnectionBase.DEFAULT_MAPPING_SIZE, tag + "_Alive");
		if (!host.Start())
		{
			Console.Error.WriteLine("host: cannot make the channels");
			return 1;
		}

		string root = FindRoot();
		List<string> cmd = new List<string> { "dotnet" };
		if (playerDll != null)
		{
			cmd.Add(Path.GetFullPath(playerDll));
		}
		else
		{
			cmd.AddRange(new[] { "run", "--project", Path.Combine(root, "stubs", "Player"), "--no-build", "--" });
			startPlayer &= Directory.Exists(Path.Combine(root, "stubs", "Player"));
		}
		cmd.AddRange(host.gameArguments);

		Process player = null;
		if (startPlayer)
		{
			ProcessStartInfo psi = new ProcessStartInfo(cmd[0]) { UseShellExecute = false, RedirectStandardInput = true, WorkingDirectory = root };
			cmd.GetRange(1, cmd.Count - 1).ForEach(psi.ArgumentList.Add);
			player = Process.Start(psi);
			Console.Error.WriteLine("host: started the player, pid " + player.Id);
		}
		else
		{
			Console.Error.WriteLine("host: start the game by hand, in " + root + ":");
			Console.Error.WriteLine(string.Join(" ", cmd.ConvertAll(a => a.Contains(' ') ? "\"" + a + "\"" : a)));
		}

		BlockingCollection<string> input = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null) input.Add(line);
		});
		reader.IsBackground = true;
		reader.Start();

		bool quit = false;
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit = true; };

		List<IPCPackageReader> history = new List<IPCPackageReader>();
		int waitCursor = 0;
		DateTime blockedUntil = DateTime.MinValue;
		int[] waitFor = null;
		while (!quit)
		{
			foreach (IPCPackageReader pkg in host.Poll())
			{
				Console.WriteLine(HostCommands.Format(pkg));
				history.Add(pkg);
			}
			if (player != null && player.HasExited)
			{
				Console.Error.WriteLine("host: the game exited, code " + player.ExitCode);
				break;
			}
			if (waitFor != null)
			{
				int i = history.FindIndex(waitCursor, p => p.mainCmd == waitFor[0] && p.subCmd == waitFor[1]);
				if (i >= 0 || DateTime.Now >= blockedUntil)
				{
					if (i >= 0) waitCursor = i + 1;
					else Console.Error.WriteLine("host: wait " + waitFor[0] + " " + waitFor[1] + " timed out");
					waitFor = null;
					blockedUntil = DateTime.MinValue;
				}
			}
			while (!quit && waitFor == null && DateTime.Now >= blockedUntil)
			{
				string line;
				if (scriptLines.Count > 0) line = scriptLines.Dequeue();
				else if (!input.TryTake(out line)) break;
				quit = Run(line.Trim(), host, player, ref blockedUntil, ref waitFor);
			}
			Thread.Sleep(5);
		}

		int code = player != null && player.HasExited ? player.ExitCode : 0;
		foreach (IPCPackageReader pkg in host.Poll())
		{
			Console.WriteLine(HostCommands.Format(pkg));
		}
		// Releasing the liveness mutex tells the game to quit; a game that does not is stopped.
		host.Dispose();
		if (player != null && !player.WaitForExit(5000))
		{
			Console.Error.WriteLine("host: the game is still running; stopping it");
			player.Kill(true);
		}
		foreach (int i in new[] { 2, 5 })
		{
			File.Delete(Path.Combine(Path.GetTempPath(), host.gameArguments[i]));
		}
		return code;
	}

	// One command line; true for exit.
	private static bool Run(string line, HostSide host, Process player, ref DateTime blockedUntil, ref int[] waitFor)
	{
		List<string> t = HostCommands.Tokenize(line);
		try
		{
			if (t.Count == 0 || t[0].StartsWith("#")) return false;
			switch (t[0])
			{
				case "exit":
					return true;
				case "send":
					host.Send(line);
					return false;
				case "sleep":
					blockedUntil = DateTime.Now.AddMilliseconds(int.Parse(t[1]));
					return false;
				case "wait":
					waitFor = new[] { (int)HostCommands.Integer(t[1], 0, ushort.MaxValue), (int)HostCommands.Integer(t[2], 0, ushort.MaxValue) };
					blockedUntil = DateTime.Now.AddMilliseconds(t.Count > 3 ? int.Parse(t[3]) : DEFAULT_WAIT_MS);
					return false;
			}
		}
		catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
		{
			Console.Error.WriteLine("host: " + e.Message + ": " + line);
			return false;
		}
		if (player == null || player.HasExited)
		{
			Console.Error.WriteLine("host: no player to take: " + line);
		}
		else
		{
			try
			{
				player.StandardInput.WriteLine(line);
				player.StandardInput.Flush();
			}
			catch (IOException e)
			{
				Console.Error.WriteLine("host: " + e.Message);
			}
		}
		return false;
	}

	// The checkout's root (the folder holding Game.csproj): the Player's working folder.
	private static string FindRoot()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
			}
		}
		return Directory.GetCurrentDirectory();
	}
}
