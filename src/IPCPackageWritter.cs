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
		switch ((object)value)
		{
			case bool v: writer.Write(v); break;
			case byte v: writer.Write(v); break;
			case sbyte v: writer.Write(v); break;
			case short v: writer.Write(v); break;
			case ushort v: writer.Write(v); break;
			case int v: writer.Write(v); break;
			case uint v: writer.Write(v); break;
			case long v: writer.Write(v); break;
			case ulong v: writer.Write(v); break;
			case float v: writer.Write(v); break;
			case double v: writer.Write(v); break;
			case byte[] v: writer.Write(v); break;
			default: throw new ArgumentException("IPCPackageWritter cannot write a " + typeof(T).Name);
		}
	}

	// The whole package (command head and body) as it goes on the wire.
	public byte[] toBytes()
	{
		writer.Flush();
		return m_stream.ToArray();
	}
}
