using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

/// <summary>
/// The host connection over two shared-memory channels: readParams (the other side to this one) and writeParams (this side out),
/// each with mutexName, msgEventName, fileMappingName and fileMappingSize. A channel is a memory-mapped file named fileMappingName
/// in the temp folder, guarded by the named mutex mutexName, laid out as
/// [int32 flag: 1 = a message is waiting][int32 length][length bytes: main u16, sub u16, body], little-endian.
/// Named events don't exist on Linux, so the flag stands for msgEventName's "ready to read" event and update() polls it.
/// A sent package waits in a queue until the reader has taken the previous one (flag 0). The host side uses this class too,
/// with the channels swapped; the param "clearOnStart" (bool) empties both channels on start, for the side that makes them.
/// </summary>
public class SharedMemoryRemoteConnection : IRemoteConnection
{
	public const int HEAD_SIZE = 8;
	private const int MUTEX_TIMEOUT_MS = 1000;

	private RemoteConnectionParam m_param;
	private Channel m_readChannel;
	private Channel m_writeChannel;
	private readonly Queue<byte[]> m_outgoing = new Queue<byte[]>();
	private readonly List<IRemoteConnectionListener> m_listeners = new List<IRemoteConnectionListener>();

	public void setConnectionParam(RemoteConnectionParam param)
	{
		m_param = param;
	}

	public bool startConnection()
	{
		closeChannels();
		try
		{
			m_readChannel = new Channel(m_param.getChild("readParams"));
			m_writeChannel = new Channel(m_param.getChild("writeParams"));
			if (m_param.getBool("clearOnStart"))
			{
				m_readChannel.clear();
				m_writeChannel.clear();
			}
		}
		catch (Exception e)
		{
			log("cannot open the channels: " + e.Message);
			closeChannels();
			return false;
		}
		foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
		{
			listener.onRemoteConnected();
		}
		flush();
		return true;
	}

	public bool connected
	{
		get { return m_readChannel != null; }
	}

	// Packages sent but not yet taken into the channel.
	public int pendingCount
	{
		get { return m_outgoing.Count; }
	}

	public void sendRemotePackage(IPCPackageWritter pkg)
	{
		if (pkg != null)
		{
			m_outgoing.Enqueue(pkg.toBytes());
			flush();
		}
	}

	// Puts the next waiting package out if the channel is free, then takes one incoming package, if any, to the listeners.
	public void update()
	{
		if (m_readChannel == null)
		{
			return;
		}
		flush();
		byte[] data = m_readChannel.take();
		if (data == null)
		{
			return;
		}
		foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
		{
			listener.onRemoteData(new IPCPackageReader(data, data.Length));
		}
	}

	public void close()
	{
		bool wasOpen = m_readChannel != null;
		closeChannels();
		m_outgoing.Clear();
		if (wasOpen)
		{
			foreach (IRemoteConnectionListener listener in m_listeners.ToArray())
			{
				listener.onRemoteClosed(false);
			}
		}
	}

	public RemoteConnectionType getRemoteConnectionType()
	{
		return RemoteConnectionType.SharedMemory;
	}

	public void addRemoteConnectionListener(IRemoteConnectionListener listener)
	{
		if (!m_listeners.Contains(listener))
		{
			m_listeners.Add(listener);
		}
	}

	private void flush()
	{
		while (m_writeChannel != null && m_outgoing.Count > 0)
		{
			byte[] data = m_outgoing.Peek();
			if (data.Length > m_writeChannel.capacity)
			{
				log("package " + BitConverter.ToUInt16(data, 0) + "/" + BitConverter.ToUInt16(data, 2) + " of " + data.Length + " bytes does not fit the channel; dropped");
			}
			else if (!m_writeChannel.put(data))
			{
				return;
			}
			m_outgoing.Dequeue();
		}
	}

	private void closeChannels()
	{
		if (m_readChannel != null)
		{
			m_readChannel.Dispose();
		}
		if (m_writeChannel != null)
		{
			m_writeChannel.Dispose();
		}
		m_readChannel = m_writeChannel = null;
	}

	private static void log(string text)
	{
		Console.Error.WriteLine("[SharedMemoryRemoteConnection] " + text);
	}

	// Keeps letters, digits, '_', '-' and '.', so that a Windows name such as "Global\\x" names a file and a mutex here.
	private static string safeName(string name)
	{
		if (name.StartsWith("Global\\") || name.StartsWith("Local\\"))
		{
			name = name.Substring(name.IndexOf('\\') + 1);
		}
		StringBuilder sb = new StringBuilder(name.Length);
		foreach (char c in name)
		{
			sb.Append(char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.' ? c : '_');
		}
		return sb.ToString();
	}

	// One direction: the mapped file and its mutex.
	private class Channel : IDisposable
	{
		private readonly Mutex m_mutex;
		private readonly MemoryMappedFile m_file;
		private readonly MemoryMappedViewAccessor m_view;
		private readonly int m_size;

		public Channel(RemoteConnectionParam p)
		{
			string path = Path.Combine(Path.GetTempPath(), safeName(p.getString("fileMappingName")));
			FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
			m_size = (int)Math.Max(p.getInt("fileMappingSize"), fs.Length);
			if (m_size <= HEAD_SIZE + 4)
			{
				fs.Dispose();
				throw new ArgumentException("fileMappingSize too small: " + m_size);
			}
			m_file = MemoryMappedFile.CreateFromFile(fs, null, m_size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
			m_view = m_file.CreateViewAccessor(0, m_size);
			// "Global\" makes the mutex machine-wide, as the host may run in another session.
			m_mutex = new Mutex(false, "Global\\" + safeName(p.getString("mutexName")));
		}

		// The longest package that fits.
		public int capacity
		{
			get { return m_size - HEAD_SIZE; }
		}

		// The waiting package, or null; the flag goes back to 0 so the writer may put the next one.
		public byte[] take()
		{
			if (!acquire())
			{
				return null;
			}
			try
			{
				if (m_view.ReadInt32(0) != 1)
				{
					return null;
				}
				int length = m_view.ReadInt32(4);
				m_view.Write(0, 0);
				if (length < 4 || length > capacity)
				{
					log("bad package length " + length + "; dropped");
					return null;
				}
				byte[] data = new byte[length];
				m_view.ReadArray(HEAD_SIZE, data, 0, length);
				return data;
			}
			finally
			{
				m_mutex.ReleaseMutex();
			}
		}

		// False while the previous package is still waiting.
		public bool put(byte[] data)
		{
			if (!acquire())
			{
				return false;
			}
			try
			{
				if (m_view.ReadInt32(0) != 0)
				{
					return false;
				}
				m_view.Write(4, data.Length);
				m_view.WriteArray(HEAD_SIZE, data, 0, data.Length);
				m_view.Write(0, 1);
				return true;
			}
			finally
			{
				m_mutex.ReleaseMutex();
			}
		}

		public void clear()
		{
			if (acquire())
			{
				m_view.Write(0, 0);
				m_view.Write(4, 0);
				m_mutex.ReleaseMutex();
			}
		}

		// An abandoned mutex (the other side died holding it) is ours now.
		private bool acquire()
		{
			try
			{
				return m_mutex.WaitOne(MUTEX_TIMEOUT_MS);
			}
			catch (AbandonedMutexException)
			{
				return true;
			}
		}

		public void Dispose()
		{
			m_view.Dispose();
			m_file.Dispose();
			m_mutex.Dispose();
		}
	}
}
