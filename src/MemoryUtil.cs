using System.IO;
using System.Text;

/// <summary>
/// Fixed-width GB2312 string fields of the host's packets.
/// </summary>
public static class MemoryUtil
{
	public static readonly Encoding gb2312encoding;

	static MemoryUtil()
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		gb2312encoding = Encoding.GetEncoding("gb2312");
	}

	/// <summary>
	/// Reads a field of the given width; the text ends at the first NUL.
	/// </summary>
	public static string readString(BinaryReader reader, int bytes)
	{
		byte[] buf = reader.ReadBytes(bytes);
		int len = System.Array.IndexOf(buf, (byte)0);
		return gb2312encoding.GetString(buf, 0, len < 0 ? buf.Length : len);
	}

	/// <summary>
	/// Writes a field of the given width, padded with NULs; longer text is cut at a whole character
	/// so that at least one NUL ends it.
	/// </summary>
	public static void writeString(BinaryWriter writer, string text, int bytes)
	{
		text = text ?? string.Empty;
		byte[] buf = gb2312encoding.GetBytes(text);
		int chars = text.Length;
		while (buf.Length > bytes - 1 && chars > 0)
		{
			buf = gb2312encoding.GetBytes(text.Substring(0, --chars));
		}
		writer.Write(buf);
		writer.Write(new byte[bytes - buf.Length]);
	}
}
