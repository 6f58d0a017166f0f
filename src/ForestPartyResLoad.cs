/*
 * Collects the resource items that the forest party scene needs and supplies the subscribers that
 * react when those items finish loading. GetAssets turns each needed prefab ID into a resource ID
 * with PrefabManager, looks up the matching ResourceItem and keeps only the ones it finds.
 * ForestPartySceneBuild.loadRes passes that list to a BatchResourceLoader together with a
 * ForestPartyBatchResLoadSubscriber. When the batch completes, the subscriber destroys the
 * loader's GameObject and calls Use on its IResUser, which in the scene builder runs Build again.
 * FpMonsterManager must already be initialized, because GetAssets reads monster prefab IDs from
 * it.
 */
using UnityEngine;
using System.Collections;

public class ForestPartyResLoad
{
    private static ForestPartyResLoad s_instance;

    private ForestPartyResLoad()
    {
    }

    /// <summary>
    /// Gathers the prefabs for monster IDs 1–8, then fixed prefab IDs, then prefabs found through
    /// sprite atlas IDs. The fixed IDs 118, 114, 119 and 120–124 are the ones ForestPartySceneBuild
    /// and FpSpecialEventLogic later request with getPrefab, so a new prefab requested there needs
    /// a matching entry here.
    /// </summary>
    public ArrayList GetAssets()
    {
        int resID = 0;
        ArrayList resArray = new ArrayList();

        for (int i = 1; i <= 8; i++)
        {
            // getPrefabID returns -1 for a monster ID with no config, and that -1 is passed on to
            // getResID unchanged.
            resID = PrefabManager.instance.getResID(FpMonsterManager.instance.getPrefabID(i));
            addResourceItem(resID, ref resArray);
        }

        resID = PrefabManager.instance.getResID(118);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(114);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(119);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(116);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(120);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(121);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(122);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(123);
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(124);
        addResourceItem(resID, ref resArray);

        // For these entries the number is an atlas ID, and SpriteAtlasManager maps it to a prefab
        // ID before the resource lookup.
        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(107));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(108));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(234));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(235));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(236));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(239));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(241));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(242));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(243));
        addResourceItem(resID, ref resArray);

        resID = PrefabManager.instance.getResID(SpriteAtlasManager.instance.GetPrefabID(244));
        addResourceItem(resID, ref resArray);

        return resArray;
    }

    /// <summary>
    /// Adds the item only if GameKernalObjects knows the resource ID; otherwise it logs the ID and
    /// skips it, so the returned list can be shorter than the number of requests. There is no
    /// duplicate check, so two requests that resolve to the same item both add it.
    /// </summary>
    private void addResourceItem(int resourceID, ref ArrayList al)
    {
        ResourceItem item = GameKernalObjects.getResourceItem(resourceID);

        if (item != null)
            al.Add(item);
        else
            Debug.LogError("resourceItem == null + resID: " + resourceID);
    }

    /// <summary>
    /// The single instance is created on first access and then reused; it holds no state between
    /// calls.
    /// </summary>
    public static ForestPartyResLoad instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new ForestPartyResLoad();

            return s_instance;
        }
    }
}

/// <summary>
/// Handles single-item loads; a load that ends with either an Object or an AssetBundle calls Use on
/// the stored user.
/// </summary>
public class ForestPartyResLoadSubscriber : IResourceLoadSubscriber
{
    private IResUser m_resUser;

    public ForestPartyResLoadSubscriber(IResUser user)
    {
        m_resUser = user;
    }

    #region IResourceLoadSubscriber 成员

    public void onLoadStart(ResourceItem item)
    {
    }

    public void onLoadProgress(ResourceItem item, float progress)
    {
    }

    /// <summary>
    /// A load that ends with raw bytes does not notify the user.
    /// </summary>
    public void onLoadEnd(ResourceItem item, byte[] fileBytes)
    {
    }

    public void onLoadEnd(ResourceItem item, Object obj)
    {
        m_resUser.Use();
    }

    /// <summary>
    /// Errors are only logged; Use is not called, so the user gets no retry.
    /// </summary>
    public void onLoadError(ResourceItem item, string error)
    {
        Debug.LogError(string.Format("Tried to load prefab for ForestParty:{0} failed! \nDetails:{1}", 0, error));
    }

    public void onLoadEnd(ResourceItem item, AssetBundle assetBundle)
    {
        m_resUser.Use();
    }

    #endregion IResourceLoadSubscriber 成员
}

/// <summary>
/// Handles a whole batch and holds the loader so that it can clean up the loader's host object.
/// </summary>
public class ForestPartyBatchResLoadSubscriber : IBatchResourceLoadSubscriber
{
    private IResUser m_resUser;
    private BatchResourceLoader m_batchResLoader;

    public ForestPartyBatchResLoadSubscriber(IResUser user, BatchResourceLoader batchResLoader)
    {
        m_resUser = user;
        m_batchResLoader = batchResLoader;
    }

    #region IBatchResourceLoadSubscriber 成员

    public void batchStart()
    {
    }

    /// <summary>
    /// The loader's GameObject is destroyed before Use runs. If prefab 118 is still unavailable
    /// when the scene builder's Build runs again, Build starts a new batch load.
    /// </summary>
    public void batchComplete()
    {
        if (m_batchResLoader.gameObject != null)
            GameObject.Destroy(m_batchResLoader.gameObject);

        m_resUser.Use();
    }

    /// <summary>
    /// On error the user is not notified and the loader's GameObject is left in place.
    /// </summary>
    public void batchError(string error)
    {
        Debug.LogError("batchError...");
    }

    #endregion IBatchResourceLoadSubscriber 成员
}
