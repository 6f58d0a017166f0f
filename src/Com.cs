using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The build's flags and a few shared helpers.
/// </summary>
public static class Com
{
	// Player build: configs come from StreamingAssets/Config/gameConfig.bin.
	public static bool USE_PACK = true;
	public static bool isStandaloneEnabled = false;
	// Shows the debug buttons and graphs.
	public static bool GUI_VISUAL = true;
	// Set while the desktop is being initialised; nothing in the game sets it, so it starts clear.
	public static bool IS_INIT_DESKTOP = false;
	// Set while a balance request is out.
	public static bool PAUSE_STRIKE = false;
	public static bool PAUSE_MOVE = false;
	public static bool AUTO_RUN = false;
	// The 10/30-shot auto attacks are the "10 s"/"30 s" drop items, so one shot a second.
	public static float AUTO_RUN_TIME = 1.0f;
	// Shortest time between two shots; below AUTO_RUN_TIME so auto-fire is never refused.
	public static float BULLET_INTERVAL = 0.2f;
	// Set with the play guide in a player's first game (no experience yet); the first shot or the guide's end clears it.
	public static bool FIRST_GAME = false;
	public static DropItemSubType smallGameType = DropItemSubType.DropItemSubType_None;

	public static void Assert(bool condition, string message)
	{
		if (!condition)
		{
			Debug.LogError("Assert failed: " + message);
		}
	}

	/// <summary>
	/// A file saved beside the pack (StreamingAssets/name) wins over the pack's entry of that name;
	/// null when neither exists.
	/// </summary>
	public static XmlDocument GetXmlDocumentFromPack(string name)
	{
		string saved = Application.streamingAssetsPath + "/" + name;
		if (File.Exists(saved))
		{
			return XMLUtil.getXMLFromFile(saved);
		}
		string pack = Application.streamingAssetsPath + "/Config/gameConfig.bin";
		AssetBundle bundle = File.Exists(pack) ? AssetBundle.CreateFromFile(pack) : null;
		if (bundle == null)
		{
			Debug.LogError("GetXmlDocumentFromPack: no " + name + " and no pack " + pack);
			return null;
		}
		// Bundle assets are named without their extension.
		XmlDocument doc = XMLUtil.getXMLFromAssetBundle(bundle, Path.GetFileNameWithoutExtension(name));
		bundle.Unload(false);
		return doc;
	}
}
