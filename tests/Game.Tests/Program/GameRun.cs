using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

// The program as the host starts it: the Player stand-in in a child process with the eight arguments of a host side
// (HostSide) that the test holds. The Player runs in fast mode: a frame runs only when a line asks for it.
public sealed class GameRun : IDisposable
{
	public static readonly string Root = FindRoot();
	public readonly HostSide host;
	public readonly List<IPCPackageReader> received = new List<IPCPackageReader>();
	readonly Process m_player;
	readonly BlockingCollection<string> m_output = new BlockingCollection<string>();
	readonly string m_toGameFile;

	// wwwMap: the engine stand-in's UNITY_WWW_MAP for the Player (a host the code names, pointed at this machine).
	public GameRun(string wwwMap = null)
	{
		string tag = "GameTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		host = new HostSide(tag + "_ToHost", tag + "_ToGame", GameConnectionBase.DEFAULT_MAPPING_SIZE, tag + "_Alive");
		Assert.True(host.Start());
		m_toGameFile = Path.Combine(Path.GetTempPath(), host.gameArguments[5]);
		ProcessStartInfo psi = new ProcessStartInfo("dotnet")
		{
			WorkingDirectory = Root, UseShellExecute = false, RedirectStandardInput = true,
			RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8
		};
		psi.ArgumentList.Add(PlayerDll());
		foreach (string a in host.gameArguments)
			psi.ArgumentList.Add(a);
		psi.Environment["PLAYER_FAST"] = "1";
		if (wwwMap != null)
			psi.Environment["UNITY_WWW_MAP"] = wwwMap;
		m_player = Process.Start(psi);
		m_player.OutputDataReceived += (s, e) =>
		{
			if (e.Data != null)
				m_output.Add(e.Data);
			else
				m_output.CompleteAdding();
		};
		m_player.BeginOutputReadLine();
	}

	// Boots: frames until the ready packet has come, then the host's room (its server id), local user (chair 2) and scene
	// of that cell score (sceneFields: the scene body's other fields). Returns all that the Player printed.
	public string Boot(int cellScore = 2000, int serverId = 300, string sceneFields = "")
	{
		string output = "";
		for (int i = 0; i < 30 && !Sent().Contains("recv 65535 65535"); i++)
			output += Do("frames 10");
		Assert.Contains("recv 65535 65535", Sent());
		return output + Do("send 2 1 u32:7001 u16:1 u16:2 u16:200 u16:" + serverId + " u16:1 u16:4 u8:0 bytes:000000 u32:0 str32:pusher str32:room",
			"send 3 1 u32:7001 u16:2 u16:1 str32:p7001 str32:小明 i32:500000 i32:30 f64:1.5",
			"send 1 2 u16:101 u16:101 i32:" + cellScore + sceneFields, "frames 200");
	}

	// Each "send" line goes through the host side and is given frames until the game has taken it; other lines go to the
	// Player. Then a "dump": returns what the Player printed up to its end.
	public string Do(params string[] lines)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string line in lines)
		{
			if (line.StartsWith("send "))
			{
				host.Send(line);
				for (int i = 0; i < 100 && (host.pendingCount > 0 || SlotFull()); i++)
				{
					Write("frames 1");
					for (int t = 0; t < 200 && SlotFull(); t++)
						Thread.Sleep(5);
					Poll();
				}
			}
			else
				Write(line);
		}
		Write("dump");
		DateTime end = DateTime.Now.AddSeconds(60);
		string got;
		while (DateTime.Now < end && !m_output.IsCompleted)
		{
			Poll();
			if (!m_output.TryTake(out got, 10))
				continue;
			sb.AppendLine(got);
			if (got == "end dump")
				break;
		}
		Poll();
		return sb.ToString();
	}

	public bool Exited
	{
		get { return m_player.WaitForExit(3000); }
	}

	// The dump's line of the object whose path ends with pathEnd (its label, sprite and marks after it); "" if none.
	public static string Line(string dump, string pathEnd)
	{
		return dump.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith("/") && (l + " ").Contains(pathEnd + " ")) ?? "";
	}

	// What the game has sent so far, as the host prints it.
	public string Sent()
	{
		Poll();
		return string.Join("\n", received.ConvertAll(HostCommands.Format));
	}

	// Releases the liveness mutex, as a host that ends does, and gives the game frames; true when it has exited.
	public bool HostEnds()
	{
		if (m_player.HasExited)
			return true;
		host.Dispose();
		for (int i = 0; i < 50 && !m_player.HasExited; i++)
		{
			Write("frames 1");
			m_player.WaitForExit(100);
		}
		return m_player.WaitForExit(5000);
	}

	void Poll()
	{
		received.AddRange(host.Poll());
	}

	void Write(string line)
	{
		if (m_player.HasExited)
			return;
		m_player.StandardInput.WriteLine(line);
		m_player.StandardInput.Flush();
	}

	// The flag word at the head of the host-to-game mapping: 1 while a package waits for the game.
	bool SlotFull()
	{
		using (FileStream fs = new FileStream(m_toGameFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
		{
			byte[] flag = new byte[4];
			return fs.Read(flag, 0, 4) == 4 && BitConverter.ToInt32(flag, 0) == 1;
		}
	}

	// The host ends (the game asks before it quits otherwise); a game that stays is stopped.
	public void Dispose()
	{
		if (!HostEnds())
			m_player.Kill(true);
		File.Delete(Path.Combine(Path.GetTempPath(), host.gameArguments[2]));
		File.Delete(m_toGameFile);
	}

	static string PlayerDll()
	{
		string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
		return Path.Combine(Root, "stubs", "Player", "bin", config, "net10.0", "Player.dll");
	}

	static string FindRoot()
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
				return d.FullName;
		throw new InvalidOperationException("no Game.csproj above " + AppContext.BaseDirectory);
	}
}
