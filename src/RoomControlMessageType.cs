// Host main commands of relayed server packets and user messages (GlobalFrame IPC_MAIN_*).
public enum RoomControlMessageType : ushort
{
	SOCKET_MESSAGE = GlobalFrame.IPC_MAIN_SOCKET,
	USER_MESSAGE = GlobalFrame.IPC_MAIN_USER,
}
