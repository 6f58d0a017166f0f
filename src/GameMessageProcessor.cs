using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the packages of one main command: init() fills m_processTable (sub command to handler); others may add with setHandler.
/// </summary>
public class GameMessageProcessor
{
	protected Dictionary<ushort, processIPCPackage> m_processTable = new Dictionary<ushort, processIPCPackage>();
	protected GameStatics m_gameStatics;
	private readonly ushort m_mainCmd;

	public GameMessageProcessor(ushort mainCmd, GameStatics gameStatics)
	{
		m_mainCmd = mainCmd;
		m_gameStatics = gameStatics;
		init();
	}

	public ushort mainCmd
	{
		get { return m_mainCmd; }
	}

	protected virtual void init()
	{
	}

	public void setHandler(ushort subCmd, processIPCPackage handler)
	{
		m_processTable[subCmd] = handler;
	}

	// Calls the handler of the sub command with reader at the body; an unknown sub command is logged and dropped.
	public virtual void processPackage(ushort mainCmd, ushort subCmd, IPCPackageReader reader)
	{
		processIPCPackage handler;
		if (!m_processTable.TryGetValue(subCmd, out handler))
		{
			Debug.LogWarning(string.Format("{0}: no handler for package {1}/{2}; dropped", GetType().Name, mainCmd, subCmd));
			return;
		}
		handler(mainCmd, subCmd, reader);
	}
}
