// Stand-in for Unity's WWW (UnityEngine), for running the game's scripts outside the engine.
// http(s) goes through HttpClient, file:// reads the disk. A host or drive that the code names is pointed at this
// machine by UNITY_WWW_MAP, e.g. "www.rank.example=http://127.0.0.1:8080;F:=/tmp/pages": the replacement is a base
// address or a local folder. Without a mapping only localhost and 127.0.0.1 are reached (no outside network).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IYieldWait
	{
		static readonly HttpClient s_http = new HttpClient();
		byte[] m_bytes = new byte[0];
		string m_error, m_charset;
		volatile bool m_done;

		public WWW(string url)
		{
			try
			{
				Start(url);
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
			}
		}

		public bool isDone { get { return m_done; } }
		bool IYieldWait.keepWaiting { get { return !m_done; } }
		public string error { get { return m_done ? m_error : null; } }

		public string text
		{
			get
			{
				if (!m_done)
					return "";
				Encoding enc = Encoding.UTF8;
				if (!string.IsNullOrEmpty(m_charset))
				{
					try { enc = Encoding.GetEncoding(m_charset); }
					catch (ArgumentException) { }
				}
				string s = enc.GetString(m_bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		void Finish(byte[] data, string err)
		{
			m_bytes = data ?? new byte[0];
			m_error = err;
			m_done = true;
		}

		static string Lookup(string key)
		{
			string map = Environment.GetEnvironmentVariable("UNITY_WWW_MAP") ?? "";
			foreach (string entry in map.Split(';'))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0 && string.Equals(entry.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return entry.Substring(eq + 1).Trim();
			}
			return null;
		}

		void Start(string address)
		{
			if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string rest = address.Substring(7).Replace('\\', '/');
				if (rest.Length >= 2 && rest[1] == ':' && char.IsLetter(rest[0]))
				{
					string drive = rest.Substring(0, 2), folder = Lookup(drive);
					// An unmapped drive letter ends the request with an error here, unlike Unity,
					// which reads the path from the local disk as given.
					if (folder == null)
					{
						Finish(null, "drive not mapped: " + drive);
						return;
					}
					ReadFile(Path.Combine(folder, rest.Substring(2).TrimStart('/')));
				}
				else
					ReadFile(Uri.UnescapeDataString(rest));
				return;
			}
			Uri uri = new Uri(address);
			string target = Lookup(uri.Authority) ?? Lookup(uri.Host);
			if (target == null)
			{
				if (uri.Host != "localhost" && uri.Host != "127.0.0.1")
				{
					Finish(null, "host not mapped: " + uri.Host);
					return;
				}
				target = uri.GetLeftPart(UriPartial.Authority);
			}
			if (!target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(Path.Combine(target, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/')));
				return;
			}
			Task.Run(() => Fetch(target.TrimEnd('/') + uri.PathAndQuery));
		}

		void ReadFile(string path)
		{
			if (File.Exists(path))
				Finish(File.ReadAllBytes(path), null);
			else
				Finish(null, "Couldn't open file " + path);
		}

		async Task Fetch(string address)
		{
			try
			{
				using (HttpResponseMessage resp = await s_http.GetAsync(address))
				{
					byte[] data = await resp.Content.ReadAsByteArrayAsync();
					m_charset = resp.Content.Headers.ContentType?.CharSet?.Trim('"');
					Finish(data, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
				}
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
			}
		}
	}
}
