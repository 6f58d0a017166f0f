using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's connection to the host: makes the remote connection that getInitParam names, and hands each received package
/// to the processor of its main command (m_msgProcessorTable, filled by initProcessorTable).
/// </summary>
public class GameConnectionBase : IRemoteConnection, IRemoteConnectionListener
{
	// Default channels, used when the host gives none (fewer than nine command-line arguments). Each channel's mutex, event and
	// mapping are named <channel>_Mutex, <channel>_Event and <channel>_Mapping.
	public const string DEFAULT_TO_HOST = "CoinPusherGame_ToHost";
	public const string DEFAULT_TO_GAME = "CoinPusherGame_ToGame";
	public const int DEFAULT_MAPPING_SIZE = 65536;

	protected Dictionary<ushort, GameMessageProcessor> m_msgProcessorTable = new Dictionary<ushort, GameMessageProcessor>();
	private IRemoteConnection m_connection;
	private RemoteConnectionType m_connectionType;
	private readonly List<IRemoteConnectionListener> m_listeners = new List<IRemoteConnectionListener>();

	public static RemoteConnectionParam channelParam(string channel, int size)
	{
		RemoteConnectionParam param = new RemoteConnectionParam();
		param.addParam("mutexName", channel + "_Mutex");
		param.addParam("msgEventName", channel + "_Event");
		param.addParam("fileMappingName", channel + "_Mapping");
		param.addParam("fileMappingSize", size.ToString());
		return param;
	}

	// The default channels as the game (hostSide false) or the host (true) sees them.
	public static RemoteConnectionParam defaultConnectionParam(bool hostSide)
	{
		RemoteConnectionParam toHost = channelParam(DEFAULT_TO_HOST, DEFAULT_MAPPING_SIZE);
		RemoteConnectionParam toGame = channelParam(DEFAULT_TO_GAME, DEFAULT_MAPPING_SIZE);
		RemoteConnectionParam param = new RemoteConnectionParam();
		param.addParam("readParams", hostSide ? toHost : toGame);
		param.addParam("writeParams", hostSide ? toGame : toHost);
		return param;
	}

	public void initialize()
	{
		initProcessorTable();
		GameConnectionInitParam init = getInitParam();
		m_connectionType = init.connectionType;
		m_connection = (IRemoteConnection)Activator.CreateInstance(init.connectionClass);
		m_connection.setConnectionParam(init.param);
		m_connection.addRemoteConnectionListener(this);
	}

	protected virtual void initProcessorTable()
	{
	}

	protected virtual GameConnectionInitParam getInitParam()
	{
		return new GameConnectionInitParam(typeof(SharedMemoryRemoteConnection), RemoteConnectionType.SharedMemory, defaultConnectionParam(false));
	}

	public GameMessageProcessor getProcessor(ushort mainCmd)
	{
		GameMessageProcessor processor;
		m_msgProcessorTable.TryGetValue(mainCmd, out processor);
		return processor;
	}

	#region IRemoteConnection

	public void setConnectionParam(RemoteConnectionParam param)
	{
		m_connection.setConnectionParam(param);
	}

	public void sendRemotePackage(IPCPackageWritter pkg)
	{
		if (m_connection == null)
		{
			Debug.LogWarning("package " + pkg.mainCmd + "/" + pkg.subCmd + " sent before the connection exists; dropped");
			return;
		}
		m_connection.sendRemotePackage(pkg);
	}

	public bool startConnection()
	{
		bool started = m_connection.startConnection();
		if (!started)
		{
			Debug.LogError("the connection to the host did not start");
		}
		return started;
	}

	public void close()
	{
		if (m_connection != null)
		{
			m_connection.close();
		}
	}

	public RemoteConnectionType getRemoteConnectionType()
	{
		return m_connectionType;
	}

	public void update()
	{
		if (m_connection != null)
		{
			m_connection.update();
		}
	}

	public void addRemoteConnectionListener(IRemoteConnectionListener listener)
	{
		if (!m_listeners.Contains(listener))
		{
			m_listeners.Add(listener);
		}
	}

	#endregion

	#region IRemoteConnectionListener

	// An unknown main command, or a processor that throws, is logged; the pump goes on. Added listeners get the package after.
	public void onRemoteData(IPCPackageReader package)
	{
		try
		{
			GameMessageProcessor processor = getProcessor(package.mainCmd);
			if (processor == null)
			{
				Debug.LogWarning(string.Format("no processor for package {0}/{1}; dropped", package.mainCmd, package.subCmd));
			}
			else
			{
				processor.processPackage(package.mainCmd, package.subCmd, package);
			}
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("package {0}/{1} failed: {2}", package.mainCmd, package.subCmd, e));
		}
		foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
		{
			package.rewind();
			listener.onRemoteData(package);
		}
	}

	public void onRemoteConnected()
	{
		foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
		{
			listener.onRemoteConnected();
		}
	}

	public void onRemoteClosed(bool closedByServer)
	{
		foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
		{
			listener.onRemoteClosed(closedByServer);
		}
	}

	#endregion
}
