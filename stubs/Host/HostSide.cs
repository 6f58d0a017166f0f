// Part of the stand-in for the platform host ("monitor"): the host's end of the two shared-memory channels and the liveness mutex,
// through the project's own SharedMemoryRemoteConnection with the channels swapped.
using System;
using System.Collections.Generic;
using System.Threading;

public class HostSide : IRemoteConnectionListener, IDisposable
{
	// The game's command-line arguments 1-8: game-to-host mutex, event, mapping; host-to-game mutex, event, mapping; mapping size;
	// liveness mutex (null when there is none).
	public readonly string[] gameArguments;

	private readonly SharedMemoryRemoteConnection m_connection = new SharedMemoryRemoteConnection();
	private readonly List<IPCPackageReader> m_incoming = new List<IPCPackageReader>();
	private readonly string m_livenessName;
	private Mutex m_liveness;

	// The game's default channels (what the game takes with fewer than nine arguments); no liveness mutex.
	public HostSide()
		: this(GameConnectionBase.DEFAULT_TO_HOST, GameConnectionBase.DEFAULT_TO_GAME, GameConnectionBase.DEFAULT_MAPPING_SIZE, null)
	{
	}

	public HostSide(string toHostChannel, string toGameChannel, int mappingSize, string livenessMutex)
	{
		RemoteConnectionParam toHost = GameConnectionBase.channelParam(toHostChannel, mappingSize);
		RemoteConnectionParam toGame = GameConnectionBase.channelParam(toGameChannel, mappingSize);
		RemoteConnectionParam param = new RemoteConnectionParam();
		param.addParam("readParams", toHost);
		param.addParam("writeParams", toGame);
		param.addParam("clearOnStart", true);
		m_connection.setConnectionParam(param);
		m_connection.addRemoteConnectionListener(this);
		m_livenessName = livenessMutex;
		gameArguments = new string[]
		{
			toHost.getString("mutexName"), toHost.getString("msgEventName"), toHost.getString("fileMappingName"),
			toGame.getString("mutexName"), toGame.getString("msgEventName"), toGame.getString("fileMappingName"),
			mappingSize.ToString(), livenessMutex
		};
	}

	// Takes the liveness mutex (held until Dispose, which must run on the same thread) and makes both channels, emptied.
	public bool Start()
	{
		if (m_livenessName != null && m_liveness == null)
		{
			m_liveness = new Mutex(true, m_livenessName, out bool created);
			if (!created)
			{
				try
				{
					m_liveness.WaitOne();
				}
				catch (AbandonedMutexException)
				{
				}
			}
		}
		return m_connection.startConnection();
	}

	public bool connected
	{
		get { return m_connection.connected; }
	}

	// Sent packages that the game has not taken into the channel yet (it takes one a frame).
	public int pendingCount
	{
		get { return m_connection.pendingCount; }
	}

	public void Send(IPCPackageWritter pkg)
	{
		m_connection.sendRemotePackage(pkg);
	}

	// A "send <main> <sub> <field>..." line (HostCommands.BuildPackage).
	public void Send(string sendLine)
	{
		Send(HostCommands.BuildPackage(sendLine));
	}

	// Puts waiting packages out and returns every package the game has sent since the last call, in order.
	public List<IPCPackageReader> Poll()
	{
		int before;
		do
		{
			before = m_incoming.Count;
			m_connection.update();
		}
		while (m_incoming.Count > before);
		List<IPCPackageReader> list = new List<IPCPackageReader>(m_incoming);
		m_incoming.Clear();
		return list;
	}

	public void onRemoteData(IPCPackageReader package)
	{
		m_incoming.Add(package);
	}

	public void onRemoteConnected()
	{
	}

	public void onRemoteClosed(bool closedByServer)
	{
	}

	// Closes the channels and releases the liveness mutex, which tells the game that the host has gone.
	public void Dispose()
	{
		m_connection.close();
		if (m_liveness != null)
		{
			try
			{
				m_liveness.ReleaseMutex();
			}
			catch (ApplicationException)
			{
			}
			m_liveness.Dispose();
			m_liveness = null;
		}
	}
}
