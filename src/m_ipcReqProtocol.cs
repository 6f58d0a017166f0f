// Lottery sub commands under 100 (requests 1074 paid, 1077 free); "scratch finished" is new (1075).
public enum m_ipcReqProtocol : ushort
{
	OPENING_END = 1075,
}
