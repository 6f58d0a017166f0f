/*
 * Configures the link to the host process. initProcessorTable registers message handlers keyed by
 * message id for config, socket and user messages. getInitParam logs the command line and builds a
 * shared-memory connection from it. Arguments 4 to 6 name the read channel, 1 to 3 the write
 * channel, and 7 the shared mapping size. With fewer than 9 arguments it falls back to the base
 * parameters.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

/// <summary>
/// 进程间通讯管理器
/// </summary>
public class GameConnectionImpl : GameConnectionBase
{
    protected override void initProcessorTable()
    {
        GameStatics gameStatic = GameStatics.instance;
        m_msgProcessorTable.Add((ushort)GameMessageID.CONFIG, new IPCConfigProcessor(gameStatic));
        m_msgProcessorTable.Add((ushort)RoomControlMessageType.SOCKET_MESSAGE, new IPCSocketProcessor(gameStatic));
        m_msgProcessorTable.Add((ushort)RoomControlMessageType.USER_MESSAGE, new IPCUserProcessor(gameStatic));
    }

    protected override GameConnectionInitParam getInitParam()
    {
        string[] commands = System.Environment.GetCommandLineArgs();
        DebugMsg.instance.appendMessage("CommandLine Args:");
        for (int i = 0, f = commands.Length; i < f; ++i)
        {
            DebugMsg.instance.appendMessage("$>" + commands[i]);
        }

        // Index 8 is not read here, but nine entries are required. Index 0 is the program itself,
        // and index 8 is read by StartupEntryImpl_mono as the parent mutex name.
        if (commands.Length < 9)
        {
            Debug.Log("commands.Length < 9");
            return base.getInitParam();
        }

        string monitorToLogicMutex = commands[4];
        string monitorToLogicEventReadyToRead = commands[5];
        string monitorToLogicFileMapping = commands[6];
        string logicToMinitorMutex = commands[1];
        string logicToMinitorEventReadyToRead = commands[2];
        string logicToMinitorFileMapping = commands[3];
        string fileMappingSize = commands[7];


        RemoteConnectionParam connectParam = new RemoteConnectionParam();
        RemoteConnectionParam readerParam = new RemoteConnectionParam();

        // The reader uses the monitor-to-logic names, which are the channel the host writes into.
        readerParam.addParam("mutexName", monitorToLogicMutex);
        readerParam.addParam("msgEventName", monitorToLogicEventReadyToRead);
        readerParam.addParam("fileMappingName", monitorToLogicFileMapping);
        readerParam.addParam("fileMappingSize", fileMappingSize);

        RemoteConnectionParam wriiterParam = new RemoteConnectionParam();
        wriiterParam.addParam("mutexName", logicToMinitorMutex);
        wriiterParam.addParam("msgEventName", logicToMinitorEventReadyToRead);
        wriiterParam.addParam("fileMappingName", logicToMinitorFileMapping);
        // Both directions share the same mapping size taken from argument 7.
        wriiterParam.addParam("fileMappingSize", fileMappingSize);

        connectParam.addParam("readParams", readerParam);
        connectParam.addParam("writeParams", wriiterParam);

        return new GameConnectionInitParam(typeof(SharedMemoryRemoteConnection), RemoteConnectionType.SharedMemory, connectParam);
    }
}
