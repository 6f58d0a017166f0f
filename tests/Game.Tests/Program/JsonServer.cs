using System;
using System.Net;
using System.Text;
using System.Threading;

// Answers one request with a JSON text, on 127.0.0.1 (a web address the game names is pointed here through GameRun's
// wwwMap); keeps the path and query that were asked.
public sealed class JsonServer : IDisposable
{
	readonly HttpListener m_listener = new HttpListener();
	public readonly int port;
	public string asked;

	public JsonServer(int basePort, string json)
	{
		port = basePort + Environment.ProcessId % 1000;
		m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_listener.Start();
		new Thread(() =>
		{
			try
			{
				HttpListenerContext c = m_listener.GetContext();
				asked = c.Request.Url.PathAndQuery;
				byte[] body = Encoding.UTF8.GetBytes(json);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
			catch (HttpListenerException)
			{
			}
		}).Start();
	}

	public void Dispose()
	{
		m_listener.Close();
	}
}
