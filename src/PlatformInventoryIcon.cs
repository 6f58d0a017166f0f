using System.Collections.Generic;
using System.IO;
using UnityEngine;

// An item picture of the platform's inventory (<data>/../inventory/items/<name>, e.g. item500010.png.lk), one per name and
// shared. getIcon starts loading it through the resource manager as an external resource; normalTexture is null until the
// file is read, decrypted (.lk) and decoded by the platform's image codec (UCI), and inventoryLoaded is raised then.
// A picture that cannot be read or decoded stays null and raises nothing.
public class PlatformInventoryIcon : IResourceLoadSubscriber
{
	public delegate void InventoryLoaded(PlatformInventoryIcon inventoryIcon);

	public InventoryLoaded inventoryLoaded;
	public Texture2D normalTexture;

	private static readonly Dictionary<string, PlatformInventoryIcon> s_icons = new Dictionary<string, PlatformInventoryIcon>();

	private readonly string m_name;
	private bool m_requested;

	private PlatformInventoryIcon(string name)
	{
		m_name = name;
	}

	public static PlatformInventoryIcon getIcon(string name)
	{
		PlatformInventoryIcon icon;
		if (!s_icons.TryGetValue(name, out icon))
		{
			icon = new PlatformInventoryIcon(name);
			s_icons.Add(name, icon);
		}
		// Asked again until the resource manager exists to take the request.
		if (!icon.m_requested)
		{
			icon.load();
		}
		return icon;
	}

	private void load()
	{
		ResourceManagerBase manager = GameKernalObjects.resourceManager;
		if (manager == null)
		{
			Debug.LogWarning("PlatformInventoryIcon: no resource manager for " + m_name);
			return;
		}
		m_requested = true;
		string path = ResourcePathBuilder.buildLKPlatformInventoryItemPath(m_name);
		// A missing folder would throw inside the manager's loader, which only catches a missing file.
		if (!File.Exists(path))
		{
			Debug.LogWarning("PlatformInventoryIcon: no file " + path);
			return;
		}
		manager.load(new ResourceItem(manager.getExternalResourceId(path), path, false), this);
	}

	public void onLoadStart(ResourceItem item)
	{
	}

	public void onLoadProgress(ResourceItem item, float progress)
	{
	}

	public void onLoadError(ResourceItem item, string error)
	{
		Debug.LogWarning("PlatformInventoryIcon: " + m_name + ": " + error);
	}

	public void onLoadEnd(ResourceItem item, AssetBundle bundle)
	{
	}

	public void onLoadEnd(ResourceItem item, Object obj)
	{
	}

	public void onLoadEnd(ResourceItem item, byte[] fileRawBytes)
	{
		if (fileRawBytes == null)
		{
			return;
		}
		byte[] bytes = item.path.EndsWith(".lk") ? LKDefaultDecryptor.instance.decrypt(fileRawBytes) : fileRawBytes;
		Texture2D texture = decode(bytes);
		if (texture == null)
		{
			Debug.LogWarning("PlatformInventoryIcon: cannot decode " + m_name);
			return;
		}
		normalTexture = texture;
		if (inventoryLoaded != null)
		{
			inventoryLoaded(this);
		}
	}

	// The codec gives rows top first, each pixel B,G,R (and A at 32 bits) as Windows bitmaps hold them; Unity's rows go bottom first.
	private static Texture2D decode(byte[] bytes)
	{
		UCIDecoder.UCIDecoderParam param = new UCIDecoder.UCIDecoderParam();
		byte[] pixels = bytes == null || bytes.Length == 0 ? null : UCIDecoder.instance.decode(bytes, param);
		int size = param.bpp / 8;
		if (pixels == null || param.w <= 0 || param.h <= 0 || size < 3 || param.stride * param.h > pixels.Length)
		{
			return null;
		}
		Color32[] colors = new Color32[param.w * param.h];
		for (int row = 0; row < param.h; ++row)
		{
			for (int x = 0; x < param.w; ++x)
			{
				int i = row * param.stride + x * size;
				byte a = size >= 4 ? pixels[i + 3] : (byte)255;
				colors[(param.h - 1 - row) * param.w + x] = new Color32(pixels[i + 2], pixels[i + 1], pixels[i], a);
			}
		}
		Texture2D texture = new Texture2D(param.w, param.h, TextureFormat.ARGB32, false);
		texture.SetPixels32(colors);
		texture.Apply();
		return texture;
	}
}
