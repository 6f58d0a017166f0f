/*
 * Queues resource load requests and runs them one at a time with coroutines, caching each result
 * by resource id and mapping file paths to ids. load enqueues a request and starts loadNext only
 * if the queue was empty. loadNext peeks at the head and answers from the cache or reads the file,
 * then dequeues and restarts itself while requests remain. Subscribers get onLoadStart at once and
 * onLoadEnd or onLoadError a frame later through the notify coroutines. getExternalResourceId
 * shares the path map that successful loads fill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResourceManagerBase : MonoBehaviour {
    
	/**
	 * 外部的资源(比如，头像)不在LK的协议中，这部分资源id从固定起点开始递增分配
	 * */
	static int Min_External_Resource_Id = 100000;
	
	/// <summary>
	/// Keyed by resource id; holds the AssetBundle or raw bytes of each loaded item, which
	/// getResource returns as stored.
	/// </summary>
	protected Dictionary<int, ResourceLoadResult> m_cachedMap;
	
	/**
	 * 读取结果缓存
	 **/
	protected Dictionary<string, int> m_pathToResourceIDMap = null;
	/// <summary>
	/// The head stays queued while it loads, so Count == 1 in load means no loadNext chain is
	/// running.
	/// </summary>
	protected Queue<ResourceLoadWrapper> m_loadQueue;
	protected int m_currentResourceID;
	
	protected virtual void Awake() {
		m_cachedMap = new Dictionary<int, ResourceLoadResult>();
        m_loadQueue = new Queue<ResourceLoadWrapper>();
        m_pathToResourceIDMap = new Dictionary<string, int>();
		m_currentResourceID = Min_External_Resource_Id;
	}
	
	/**
	 * 读取操作入口方法
	 **/
	public void load(ResourceItem item, IResourceLoadSubscriber subscriber) {
		m_loadQueue.Enqueue(new ResourceLoadWrapper(item, subscriber));
		// A count of 1 means the new request is the only one and nothing is loading; otherwise the
		// running chain reaches it after the earlier items.
		if (m_loadQueue.Count == 1) {
			StartCoroutine(loadNext());
		}
	}

    /**
     * 获得资源
     * */
    public object getResource(int resourceID) {
        object resource = null;
        // Unknown ids give null, which loadNext takes to mean the item is not loaded yet.
        if (m_cachedMap.ContainsKey(resourceID)) {
            resource = m_cachedMap[resourceID].resourceData;
        }
        return resource;
    }

	
	/**
	 * 通过文件路径获取资源
	 * */
	public object getResourceFromPath(string path) {
		int relativeResId;
		// Only paths recorded by getExternalResourceId or by a successful packed load are found;
		// any other path gives null.
		if (m_pathToResourceIDMap.TryGetValue(path, out relativeResId)) {
			return getResource(relativeResId);
		}
		return null;
	}

    /**
     * 对外部资源（即不在lk协议列表里面的资源）生成一个资源ID
     * */
    public int getExternalResourceId(string path) {
		int resId;
		// A path that already has an id keeps it, so repeated calls for the same path return the
		// same value.
		if (m_pathToResourceIDMap.TryGetValue(path, out resId)) {
			return resId;
		}
		m_pathToResourceIDMap.Add(path, m_currentResourceID);
		// Post-increment returns the id just stored and advances the counter: the first call
		// returns 100000 and leaves 100001.
		return m_currentResourceID++;
	}
		
	/**
	 * 读取下一个资源
	 * */
	private IEnumerator loadNext() {
		ResourceLoadWrapper wrapper = m_loadQueue.Peek();
		DebugMsg.instance.appendMessage("Start loading: " + wrapper.resourceItem.path);
		wrapper.loadSubscriber.onLoadStart(wrapper.resourceItem);
		// A cached value goes back in the form it was stored: an AssetBundle for bundle items when
		// packing, otherwise a UnityEngine.Object or a byte array.
		object cache = getResource(wrapper.resourceItem.id);
		//资源已经加载，直接回调
		if (cache != null) {
			if (wrapper.resourceItem.assetBundle) {
				if (Com.USE_PACK) {
					StartCoroutine(notifyLoadEnd(wrapper, cache as AssetBundle));
				} else {
					StartCoroutine(notifyLoadEnd(wrapper, (UnityEngine.Object)cache));
				}
			} else {
				StartCoroutine(notifyLoadEnd(wrapper, cache as byte[]));
			}
		//资源未加载
		} else {
			if (Com.USE_PACK) {
				byte[] fileBytes = null;
				try {
					FileStream fs = new FileStream(wrapper.resourceItem.path, FileMode.Open);
					fileBytes = new byte[fs.Length];
					fs.Read(fileBytes, 0, (int)fs.Length);
					fs.Close();
				} catch (System.IO.IOException e) {
                    StartCoroutine(notifyLoadError(wrapper, e.Message));
                } catch (System.UnauthorizedAccessException e) {
                    StartCoroutine(notifyLoadError(wrapper, e.Message));
                }
                if (fileBytes != null) {
                    if (wrapper.resourceItem.assetBundle) {
                        AssetBundleCreateRequest req = AssetBundle.CreateFromMemory(fileBytes);
                        // Yielding waits until the bundle built from memory is ready before
                        // req.assetBundle is read.
                        yield return req;
                        if (m_cachedMap.ContainsKey(wrapper.resourceItem.id)) {
                            Debug.LogError("same key: " + wrapper.resourceItem.path);
                        }
                        m_cachedMap.Add(wrapper.resourceItem.id, new ResourceLoadResult(wrapper.resourceItem, req.assetBundle));
                        StartCoroutine(notifyLoadEnd(wrapper, req.assetBundle));
                    } else {
                        if (m_cachedMap.ContainsKey(wrapper.resourceItem.id)) {
                            Debug.LogError("same key: " + wrapper.resourceItem.path);
                        }
                        m_cachedMap.Add(wrapper.resourceItem.id, new ResourceLoadResult(wrapper.resourceItem, fileBytes));
                        StartCoroutine(notifyLoadEnd(wrapper, fileBytes));
                    }
                    // Records the path on its first successful load so getResourceFromPath can
                    // find it; a path already present keeps its first id.
                    if (!m_pathToResourceIDMap.ContainsKey(wrapper.resourceItem.path)) {
                        m_pathToResourceIDMap.Add(wrapper.resourceItem.path, wrapper.resourceItem.id);
                    }
                }
			}
		}
		// The head is removed only after it has been fully handled, which keeps the Count check in
		// load correct while this item loads.
		m_loadQueue.Dequeue();
        DebugMsg.instance.appendMessage("dequeue download queue..");
		// Starts a fresh coroutine for the next request until the queue is empty.
		if (m_loadQueue.Count > 0) {
			StartCoroutine(loadNext());
		}
	}
	
	/**
	 * 资源加载结束
	 * */
	private IEnumerator notifyLoadEnd(ResourceLoadWrapper wrapper, AssetBundle assetBundle) {
        DebugMsg.instance.appendMessage("Succ loading: " + wrapper.resourceItem.path + " time: " + Time.realtimeSinceStartup);
        // StartCoroutine runs this method up to the yield at once, so the message is logged at
        // once and the subscriber is called on a later frame.
        yield return null;
		wrapper.loadSubscriber.onLoadEnd(wrapper.resourceItem, assetBundle);
	}
	
	/**
	 * 资源加载结束
	 * */
	private IEnumerator notifyLoadEnd(ResourceLoadWrapper wrapper, byte[] fileRawBytes) {
        DebugMsg.instance.appendMessage("Succ loading: " + wrapper.resourceItem.path + " time: " + Time.realtimeSinceStartup);
        yield return null;
		wrapper.loadSubscriber.onLoadEnd(wrapper.resourceItem, fileRawBytes);
	}
	
	/**
	 * 资源加载结束
	 * */
	private IEnumerator notifyLoadEnd(ResourceLoadWrapper wrapper, UnityEngine.Object obj) {
        DebugMsg.instance.appendMessage("Succ loading: " + wrapper.resourceItem.path + " time: " + Time.realtimeSinceStartup);
        yield return null;
		wrapper.loadSubscriber.onLoadEnd(wrapper.resourceItem, obj);
	}

	/**
	 * 资源加载失败
	 **/
	private IEnumerator notifyLoadError(ResourceLoadWrapper wrapper, string errorMessage) {
        DebugMsg.instance.appendMessage(string.Format("Error loading: {0} > {1}", wrapper.resourceItem.path, errorMessage));
        // Same one-frame delay as the success path, so errors also reach the subscriber after
        // loadNext has moved on.
        yield return null;
		wrapper.loadSubscriber.onLoadError(wrapper.resourceItem, errorMessage);
	}

}
