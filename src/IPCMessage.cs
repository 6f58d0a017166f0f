// Sub commands under main 100; the May-Day card result is new (1078, after the lottery's 1074-1077).
public static class IPCMessage
{
	public const ushort SUB_C_SCRATCH_CARD_FOR_51RESULT = 1078;
}
