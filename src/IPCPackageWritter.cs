using System;
using System.IO;

/// <summary>
/// A package to send: main and sub command (ushort, little-endian), then what is written to writer.
/// </summary>
public class IPCPackageWritter
{
	public readonly BinaryWriter writer;
	private readonly MemoryStream m_stream = new MemoryStream();
	private readonly ushort m_mainCmd;
	private readonly ushort m_subCmd;

	public IPCPackageWritter(ushort mainCmd, ushort subCmd)
	{
		m_mainCmd = mainCmd;
		m_subCmd = subCmd;
		writer = new BinaryWriter(m_stream);
		writer.Write(mainCmd);
		writer.Write(subCmd);
	}

	public ushort mainCmd
	{
		get { return m_mainCmd; }
	}

	public ushort subCmd
	{
		get { return m_subCmd; }
	}

	// Writes one value in its own width; only the plain number types, bool and byte arrays have a wire form.
	public void write<T>(T value)
	{
		object boxed = value;
		if (boxed is bool) writer.Write((bool)boxed);
		else if (boxed is byte) writer.Write((byte)boxed);
		else if (boxed is sbyte) writer.Write((sbyte)boxed);
		else if (boxed is short) writer.Write((short)boxed);
		else if (boxed is ushort) writer.Write((ushort)boxed);
		else if (boxed is int) writer.Write((int)boxed);
		else if (boxed is uint) writer.Write((uint)boxed);
		else if (boxed is long) writer.Write((long)boxed);
		else if (boxed is ulong) writer.Write((ulong)boxed);
		else if (boxed is float) writer.Write((float)boxed);
		else if (boxed is double) writer.Write((double)boxed);
		else if (boxed is byte[]) writer.Write((byte[])boxed);
		else throw new ArgumentException("IPCPackageWritter cannot write a " + typeof(T).Name);
	}

	// The whole package (command head and body) as it goes on the wire.
	public byte[] toBytes()
	{
		writer.Flush();
		return m_stream.ToArray();
	}
}
