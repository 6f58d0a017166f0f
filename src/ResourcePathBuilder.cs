/*
 * Builds paths into streaming assets and into the folder above the application data folder, and
 * reads files from there, decrypting those that end in ".lk". Inventory icon paths go under
 * "inventory/items" and come either from an icon name or from an item id looked up in
 * m_clientItemTextureMap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourcePathBuilder
{
    public const string fileSystemPrefix = "file://";

    public const string InventoryIcon_Crystal = "Crystal.png.lk";
    public const string InventoryIcon_GoldCoin = "GoldCoin.png.lk";
    public const string InventoryIcon_GameExp = "Exp.png.lk";
    public const string InventoryIcon_KCoin = "item0.png.lk";
    public const string InventoryIcon_GameCoin = "coinPusherGameCoin.png.lk";

    /// <summary>
    /// Maps client item ids to image ids for getInventoryItemFullName; an id that is not present
    /// yields image 0.
    /// </summary>
    static Dictionary<uint, uint> m_clientItemTextureMap = new Dictionary<uint, uint>();

    static ResourcePathBuilder()
    {
    }

    /**
     * 生成在unity里面立刻能够使用的路径
     * */
    public static string buildUnityStreamPath(string rawPath)
    {
        // No separator is added, so rawPath must start with "/".
        return string.Format("{0}{1}", Application.streamingAssetsPath, rawPath);
    }

    public static string buildLKPlatformResPathWithoutPrefix(string rawPath)
    {
        // "/../" steps up from the data folder to its parent; e.g. "inventory" gives
        // "<dataPath>/../inventory".
        return string.Format("{0}/../{1}", Application.dataPath, rawPath);
    }

    public static byte[] getLKPlatformFileContent(string rawPath)
    {
        string absPath = ResourcePathBuilder.buildLKPlatformResPathWithoutPrefix(rawPath);
        DebugMsg.instance.appendMessage(string.Format("load file: {0} .", absPath));
        // Whether the path ends in ".lk" decides whether the bytes read are decrypted.
        bool isLk = absPath.EndsWith(".lk");
        //初始假设为以.lk结尾，不是的话则认为需要算上后缀
        System.IO.FileStream fs = null;
        try
        {
            fs = new System.IO.FileStream(absPath, System.IO.FileMode.Open);
        } catch (System.IO.FileNotFoundException)
        {
            // A missing file whose path lacks ".lk" is retried once with ".lk" appended, and what
            // it reads is then decrypted.
            if (!isLk)
            {
                DebugMsg.instance.appendMessage(string.Format("{0} not found, append lk suffix.", absPath));
                isLk = true;
                absPath += ".lk";
                fs = new System.IO.FileStream(absPath, System.IO.FileMode.Open);
            }
        }

        byte[] rawBytes = new byte[fs.Length];
        fs.Read(rawBytes, 0, (int)fs.Length);
        fs.Close();

        if (isLk)
        {
            rawBytes = LKDefaultDecryptor.instance.decrypt(rawBytes);
        }
        
        return rawBytes;
    }

    public static string buildLKPlatformResPath(string rawPath)
    {
        return buildLKPlatformResPathWithoutPrefix(rawPath);
    }

    public static string inventoryDirPath()
    {
        return buildLKPlatformResPath("inventory");
    }

    public static string buildLKPlatformInventoryItemPath(uint inventoryItemID)
    {
        // An id mapped to image 7 gives "<dataPath>/../inventory/items/item7.png.lk".
        return buildLKPlatformInventoryItemPath(getInventoryItemFullName(inventoryItemID));
    }

    public static string buildLKPlatformInventoryItemPath(string iconName)
    {
        return string.Format("{0}/items/{1}", inventoryDirPath(), iconName);
    }

    public static string getPath(string relativePath)
    {
        return string.Format("{0}/../{1}", Application.dataPath, relativePath);
    }

    public static string getInventoryItemFullName(uint clientItemId)
    {
        uint imageId = 0;
        // TryGetValue leaves imageId at 0 for an unmapped id, which gives "item0.png.lk".
        m_clientItemTextureMap.TryGetValue(clientItemId, out imageId);
        return string.Format("item{0}.png.lk", imageId);
    }

    public static string getImgFullName(string imgName)
    {
        return string.Format("{0}.png.lk", imgName);
    }
}
