using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Loads config XML from a bundle's text asset or from a file; null (and a log line) when absent or bad.
/// </summary>
public static class XMLUtil
{
	static XMLUtil()
	{
		// Lets an XML declaration name GB2312.
		System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
	}

	public static XmlDocument getXMLFromAssetBundle(AssetBundle bundle, string name)
	{
		if (bundle == null)
		{
			Debug.LogError("getXMLFromAssetBundle: no bundle for " + name);
			return null;
		}
		TextAsset asset = bundle.Load(name) as TextAsset;
		if (asset == null || asset.bytes == null)
		{
			Debug.LogError("getXMLFromAssetBundle: no text asset " + name);
			return null;
		}
		return parse(asset.bytes, name);
	}

	public static XmlDocument getXMLFromFile(string path)
	{
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
		{
			Debug.LogError("getXMLFromFile: no file " + path);
			return null;
		}
		return parse(File.ReadAllBytes(path), path);
	}

	// From bytes, so a BOM or an encoding declaration (GB2312 included) is honoured.
	private static XmlDocument parse(byte[] bytes, string what)
	{
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(new MemoryStream(bytes));
			return doc;
		}
		catch (XmlException e)
		{
			Debug.LogError("bad XML in " + what + ": " + e.Message);
			return null;
		}
	}
}
