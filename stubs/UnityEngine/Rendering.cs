// Stand-in for Unity's rendering classes (Camera, Light, Renderer, Material, Shader, Texture, Texture2D, Font, RenderSettings, Cursor) (UnityEngine), for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float far = 1000f, depth, fov = 60f;
		Rect m_viewport = new Rect(0, 0, 1, 1);

		// The first enabled camera, on an active object tagged "MainCamera".
		public static Camera mainCamera
		{
			get
			{
				foreach (Object o in PlayerLoop.SceneObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(m_viewport.x * Screen.width, m_viewport.y * Screen.height, m_viewport.width * Screen.width, m_viewport.height * Screen.height); }
			set { m_viewport = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
	}

	public class Light : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material m_material;

		// As in Unity, reading `material` gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (m_material == null || m_material.m_owner != this)
				{
					m_material = m_material != null ? new Material(m_material) : new Material((Shader)null);
					m_material.m_owner = this;
				}
				return m_material;
			}
		}
	}

	public class Material : Object
	{
		internal Renderer m_owner;
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		public Shader shader;

		public Material(string contents)
		{
			// Only the name inside Shader "..." is read from the text, and Shader.Find always
			// yields a shader. Unity compiles the whole shader source given here.
			Match m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
			shader = Shader.Find(m.Success ? m.Groups[1].Value : "");
		}
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_colors = new Dictionary<string, Color>(source.m_colors);
			m_textures = new Dictionary<string, Texture>(source.m_textures);
			mainTextureOffset = source.mainTextureOffset;
		}

		public Vector2 mainTextureOffset { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture
		{
			get { Texture t; return m_textures.TryGetValue("_MainTex", out t) ? t : null; }
			set { m_textures["_MainTex"] = value; }
		}
		public void SetColor(string propertyName, Color c) { m_colors[propertyName] = c; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
		/// <summary>
		/// This returns true and does nothing, while Unity's SetPass activates the pass for drawing
		/// and returns false when nothing should be drawn.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	// The stand-in has no shader library: every name finds a shader of that name.
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!s_shaders.TryGetValue(name, out s))
				s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		protected int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	// Pixels are kept row by row from the bottom, as Unity does. A new texture is opaque white.
	public class Texture2D : Texture
	{
		Color32[] m_pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			// format and mipmap are ignored, so every texture keeps four 8-bit channels and any
			// mip level can be read. In Unity an RGB24 texture has no alpha, and a texture without
			// mipmaps has only level 0.
			m_width = Math.Max(0, width);
			m_height = Math.Max(0, height);
			m_pixels = new Color32[m_width * m_height];
			Array.Fill(m_pixels, new Color32(255, 255, 255, 255));
		}

		public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != m_pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels32: array size does not match the texture");
			Array.Copy(colors, m_pixels, colors.Length);
		}

		// Mip level n is the texture halved n times, each texel the mean of the 2x2 block beneath.
		public Color[] GetPixels(int miplevel)
		{
			// The levels are worked out from the current pixels on each call, so they follow
			// SetPixels with no Apply. In Unity they change only when Apply updates the mipmaps.
			int w = m_width, h = m_height;
			Color[] cur = new Color[w * h];
			for (int i = 0; i < cur.Length; i++)
				cur[i] = m_pixels[i];
			for (int level = 0; level < miplevel && (w > 1 || h > 1); level++)
			{
				int nw = Math.Max(1, w >> 1), nh = Math.Max(1, h >> 1);
				Color[] next = new Color[nw * nh];
				for (int y = 0; y < nh; y++)
					for (int x = 0; x < nw; x++)
					{
						int x0 = Math.Min(2 * x, w - 1), x1 = Math.Min(2 * x + 1, w - 1), y0 = Math.Min(2 * y, h - 1), y1 = Math.Min(2 * y + 1, h - 1);
						Color s = cur[y0 * w + x0];
						s = Add(Add(Add(s, cur[y0 * w + x1]), cur[y1 * w + x0]), cur[y1 * w + x1]);
						next[y * nw + x] = new Color(s.r / 4, s.g / 4, s.b / 4, s.a / 4);
					}
				cur = next;
				w = nw;
				h = nh;
			}
			return cur;
		}
		static Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != m_pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture");
			for (int i = 0; i < colors.Length; i++)
				m_pixels[i] = colors[i];
		}

		/// <summary>
		/// This is empty because GetPixels reads the stored array directly, whereas Unity's Apply
		/// uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }

		// Nothing is rendered in the stand-in, so the screen read is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int tx = destX + x, ty = destY + y;
					if (tx >= 0 && tx < m_width && ty >= 0 && ty < m_height)
						m_pixels[ty * m_width + tx] = new Color32(0, 0, 0, 255);
				}
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = m_height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < m_width; x++)
					{
						Color32 c = m_pixels[y * m_width + x];
						z.Write(new byte[] { c.r, c.g, c.b, c.a }, 0, 4);
					}
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBE(ihdr, 0, (uint)m_width);
			PutBE(ihdr, 4, (uint)m_height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void PutBE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			byte[] tail = new byte[4];
			PutBE(tail, 0, ~crc);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(tail, 0, 4);
		}
	}

	public class Font : Object
	{
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
	}

	public enum CursorMode { Auto = 0, ForceSoftware = 1 }

	// There is no pointer to draw.
	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}
}
