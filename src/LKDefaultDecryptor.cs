// Decryptor of the platform's .lk resource files. Their encoding is not part of this code: the bytes pass through unchanged.
public class LKDefaultDecryptor : IResourceDecryptor
{
	private static readonly LKDefaultDecryptor s_instance = new LKDefaultDecryptor();

	public static LKDefaultDecryptor instance
	{
		get { return s_instance; }
	}

	public byte[] decrypt(byte[] rawBytes)
	{
		return rawBytes;
	}
}
