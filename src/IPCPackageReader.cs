using System.IO;

/// <summary>
/// A received package: main and sub command (ushort, little-endian), then the body, which reader is positioned at.
/// </summary>
public class IPCPackageReader
{
	public readonly BinaryReader reader;
	private readonly ushort m_mainCmd;
	private readonly ushort m_subCmd;

	public IPCPackageReader(byte[] buffer, int size)
		: this(buffer, 0, size)
	{
	}

	public IPCPackageReader(byte[] buffer, int offset, int size)
	{
		if (size < 4)
		{
			throw new InvalidDataException("IPC package shorter than its 4-byte command head: " + size);
		}
		reader = new BinaryReader(new MemoryStream(buffer, offset, size, false));
		m_mainCmd = reader.ReadUInt16();
		m_subCmd = reader.ReadUInt16();
	}

	public ushort mainCmd
	{
		get { return m_mainCmd; }
	}

	public ushort subCmd
	{
		get { return m_subCmd; }
	}

	// Back to the start of the body.
	public void rewind()
	{
		reader.BaseStream.Position = 4;
	}

	// Body bytes not read yet.
	public int remaining
	{
		get { return (int)(reader.BaseStream.Length - reader.BaseStream.Position); }
	}
}
