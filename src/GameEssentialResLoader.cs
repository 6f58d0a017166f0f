using System.Collections;
using System.Xml;
using UnityEngine;

// Loads what the client needs before its UI is built, for the starting object on the same GameObject: the config pack
// (Com.USE_PACK: the asset bundle StreamingAssets + configPath, else the .bytes files), the resource table into
// GameKernalObjects.resourceItems, then configFileLoaded(pack), then the essential resources through the resource manager
// (pack mode only: the resource manager reads files only then), then batchComplete().
// The resource table ("resources"): <resources><resource id="112" path="Texture/Cursor/gameCursor.bundle" essential="true"/></resources>
//   path: below StreamingAssets; assetBundle="false": kept as raw bytes (default: a bundle); essential="true": loaded first.
public class GameEssentialResLoader : MonoBehaviour, IBatchResourceLoadSubscriber
{
	private StartupEntryBase_mono m_entry;
	private BatchResourceLoader m_batch;

	public void startLoad(string configPath, StartupParam param)
	{
		m_entry = GetComponent<StartupEntryBase_mono>();
		StartCoroutine(load(configPath, param));
	}

	private IEnumerator load(string configPath, StartupParam param)
	{
		AssetBundle pack = null;
		XmlDocument resources;
		if (Com.USE_PACK)
		{
			pack = AssetBundle.CreateFromFile(Application.streamingAssetsPath + configPath);
			if (pack == null)
			{
				Debug.LogError("GameEssentialResLoader: no config pack " + configPath);
				yield break;
			}
			resources = XMLUtil.getXMLFromAssetBundle(pack, param.gameResourceXMLName);
		}
		else
		{
			resources = XMLUtil.getXMLFromFile(param.gameResourceXMLName);
		}
		yield return null;

		ArrayList essential = readResourceTable(resources);
		m_entry.configFileLoaded(pack);
		if (pack != null)
		{
			pack.Unload(false);
		}
		if (!Com.USE_PACK || essential.Count == 0)
		{
			batchComplete();
			yield break;
		}
		m_batch = gameObject.AddComponent<BatchResourceLoader>();
		m_batch.resourceManager = GameKernalObjects.resourceManager;
		m_batch.startLoad(essential, this);
	}

	// Fills the resource table; returns the essential items.
	private static ArrayList readResourceTable(XmlDocument doc)
	{
		ArrayList essential = new ArrayList();
		if (doc == null)
		{
			return essential;
		}
		foreach (XmlElement e in doc.GetElementsByTagName("resource"))
		{
			ResourceItem item = new ResourceItem(XmlConvert.ToInt32(e.GetAttribute("id")),
				Application.streamingAssetsPath + "/" + e.GetAttribute("path"), e.GetAttribute("assetBundle") != "false");
			GameKernalObjects.resourceItems[item.id] = item;
			if (e.GetAttribute("essential") == "true")
			{
				essential.Add(item);
			}
		}
		return essential;
	}

	public void batchStart()
	{
	}

	// The UI is built all the same; what failed stays missing.
	public void batchError(string error)
	{
		Debug.LogError("GameEssentialResLoader: " + error);
		batchComplete();
	}

	public void batchComplete()
	{
		if (m_batch != null)
		{
			Destroy(m_batch);
			m_batch = null;
		}
		if (m_entry != null)
		{
			StartupEntryBase_mono entry = m_entry;
			m_entry = null;
			entry.batchComplete();
		}
	}
}
