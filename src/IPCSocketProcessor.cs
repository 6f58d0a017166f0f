using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IPC_MAIN_SOCKET from the host: game-server packets it relays (IPC_SUB_SOCKET_RECV). The body is a CMD_Command (main, sub) and
/// the inner body, the same layout as a package, so it is read as one and handed to the sub-processor of the inner main command.
/// </summary>
public class IPCSocketProcessor : GameMessageProcessor
{
	private readonly Dictionary<ushort, GameMessageProcessor> m_subProcessors = new Dictionary<ushort, GameMessageProcessor>();

	public IPCSocketProcessor(GameStatics gameStatics)
		: base(GlobalFrame.IPC_MAIN_SOCKET, gameStatics)
	{
	}

	protected override void init()
	{
		m_processTable.Add(GlobalFrame.IPC_SUB_SOCKET_RECV, processSocketRecv);
		addSubProcessor(new SocketVerifyAccountProcessor(m_gameStatics));
		addSubProcessor(new SocketOtherProcessor(m_gameStatics));
		addSubProcessor(new SocketFrameProcessor(m_gameStatics));
		addSubProcessor(new SocketGameProcessor(m_gameStatics));
	}

	public void addSubProcessor(GameMessageProcessor processor)
	{
		m_subProcessors[processor.mainCmd] = processor;
	}

	public GameMessageProcessor getSubProcessor(ushort innerMainCmd)
	{
		GameMessageProcessor processor;
		m_subProcessors.TryGetValue(innerMainCmd, out processor);
		return processor;
	}

	private void processSocketRecv(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		byte[] inner = pkg.reader.ReadBytes(pkg.remaining);
		IPCPackageReader innerPkg = new IPCPackageReader(inner, inner.Length);
		GameMessageProcessor processor = getSubProcessor(innerPkg.mainCmd);
		if (processor == null)
		{
			Debug.LogWarning(string.Format("no processor for server package {0}/{1}; dropped", innerPkg.mainCmd, innerPkg.subCmd));
			return;
		}
		processor.processPackage(innerPkg.mainCmd, innerPkg.subCmd, innerPkg);
	}
}
