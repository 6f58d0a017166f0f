/// <summary>
/// Contracts for a link to another process. IIPCPackage types decode from an IPCPackageReader, or
/// produce an IPCPackageWritter tagged with a main and a sub command. IRemoteConnection takes its
/// parameters, starts, sends writers and is updated by its owner, and it reports incoming data,
/// connection and closing to each IRemoteConnectionListener that has been added. Enums name the
/// connection kinds, the results of creating shared memory, and the file-mapping flags.
/// </summary>
public interface IResUser
{
    void Use();
}

/// @brief IPC数据包，可读取也可转换为写入包
public interface IIPCPackage {
    IPCPackageWritter toPackageWritter( ushort ipcMainCmd, ushort ipcSubCmd );
    void readFrom( IPCPackageReader reader );
};

/// @brief 共享内存中读取到数据时的回调
public delegate void processIPCPackage( ushort mainCmd, ushort subCmd, IPCPackageReader reader );

/// @brief 共享内存读取到数据块时的回调接口
public interface ISharedMemoryReadCaller {
    void onMemoryRead( byte[] blockArr, int blockSize );
};

/// @brief 远程连接的类型
public enum RemoteConnectionType {
    None = 0,
    SharedMemory = 1,
    Pipe = 2,
    MailSlot = 3,
    Socket = 4,
};

/// @brief 远程连接
public interface IRemoteConnection {
    void setConnectionParam( RemoteConnectionParam param );
    void sendRemotePackage( IPCPackageWritter pkg );
    bool startConnection();
    void close();
    RemoteConnectionType getRemoteConnectionType();
    void update();
    void addRemoteConnectionListener( IRemoteConnectionListener listener );
};

/// @brief 远程连接事件的监听者
public interface IRemoteConnectionListener {
    void onRemoteData( IPCPackageReader package );
    void onRemoteConnected();
    /// <summary>
    /// The flag tells a close that came from the server apart from one started on this side.
    /// </summary>
    void onRemoteClosed( bool closedByServer );
};

/// @brief 创建共享内存的结果
public enum SharedMemoryCreateRet {
    /// <summary>
    /// Zero means success, and each nonzero value names the step that failed: mutex, event or file
    /// mapping.
    /// </summary>
    SharedMemoryCreateRet_succ = 0,
    SharedMemoryCreateRet_mutexCreateError = 1,
    SharedMemoryCreateRet_eventCreateError = 2,
    SharedMemoryCreateRet_fileMappingError = 3,
};

/// @brief 文件映射的访问权限
public enum MapAccess {
    FileMapCopy = 0x0001,
    FileMapWrite = 0x0002,
    FileMapRead = 0x0004,
    /// <summary>
    /// 0x001f contains the Copy, Write and Read bits, because 0x1 | 0x2 | 0x4 is 0x7, with more
    /// bits set besides.
    /// </summary>
    FileMapAllAccess = 0x001f,
};

/// @brief 文件映射的保护属性
public enum MapProtection {
    PageNone = 0x00000000,
    PageReadOnly = 0x00000002,
    PageReadWrite = 0x00000004,
    PageWriteCopy = 0x00000008,
    /// <summary>
    /// Section flags sit in high bits apart from the page values, so one of each can be ORed
    /// together. For example, PageReadWrite | SecCommit gives 0x08000004.
    /// </summary>
    SecImage = 0x01000000,
    SecReserve = 0x04000000,
    SecCommit = 0x08000000,
    SecNoCache = 0x10000000,
};
