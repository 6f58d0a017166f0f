// Collect-flower ids: the stamp rewards run 10101-10124; task keys are the letters of the tasks.
public static class colloctFlowerEnum
{
	public const int ENGLAND_STAMP = 10101;
	public const int CUBA_STAMP = 10124;

	public enum TESK_CHARS
	{
		TESK_B = 'B',
	}
}
