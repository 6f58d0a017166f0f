using System.Collections;
using UnityEngine;

// Loads a list of ResourceItems through the resource manager and tells its subscriber once all of them have loaded.
// An item that fails is reported by batchError and the batch then never completes.
public class BatchResourceLoader : MonoBehaviour, IResourceLoadSubscriber
{
	public ResourceManagerBase resourceManager;

	private IBatchResourceLoadSubscriber m_subscriber;
	private int m_left;
	private bool m_failed;

	public void startLoad(ArrayList items, IBatchResourceLoadSubscriber subscriber)
	{
		m_subscriber = subscriber;
		m_left = items.Count;
		m_failed = false;
		subscriber.batchStart();
		if (m_left == 0)
		{
			// Even an empty batch completes in a later frame, as a loaded one does.
			StartCoroutine(completeLater());
			return;
		}
		foreach (ResourceItem item in items)
		{
			resourceManager.load(item, this);
		}
	}

	private IEnumerator completeLater()
	{
		yield return null;
		m_subscriber.batchComplete();
	}

	private void itemDone()
	{
		if (--m_left == 0 && !m_failed)
		{
			m_subscriber.batchComplete();
		}
	}

	public void onLoadStart(ResourceItem item)
	{
	}

	public void onLoadProgress(ResourceItem item, float progress)
	{
	}

	public void onLoadError(ResourceItem item, string error)
	{
		m_failed = true;
		m_subscriber.batchError(item.path + ": " + error);
		itemDone();
	}

	public void onLoadEnd(ResourceItem item, AssetBundle bundle)
	{
		itemDone();
	}

	public void onLoadEnd(ResourceItem item, byte[] fileRawBytes)
	{
		itemDone();
	}

	public void onLoadEnd(ResourceItem item, Object obj)
	{
		itemDone();
	}
}
