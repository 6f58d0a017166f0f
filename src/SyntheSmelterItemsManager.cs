/*
 * Static registry of smelter categories and items, filled from an XML document by Initialize. Each
 * "category" element becomes a SyntheSmelterCategory, and each child "item" becomes a
 * SyntheSmelterItem. An item is added to its category and also indexed by id in one shared map, so
 * it can be found without knowing its category. Lookups of a missing id log an error and return
 * null or an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SyntheSmelterItemsManager
{
    static Dictionary<int, SyntheSmelterCategory> s_syntheSmelterCatMap = new Dictionary<int, SyntheSmelterCategory>();
    /// <summary>
    /// Item ids must be unique across all categories, since every item goes into this one map and
    /// Add throws on a repeated key.
    /// </summary>
    static Dictionary<int, SyntheSmelterItem> s_syntheItemMap = new Dictionary<int, SyntheSmelterItem>();

    public static void Initialize(XmlDocument doc)
    {
        parse(doc);
    }

    public static SyntheSmelterCategory GetCategory(int id)
    {
        SyntheSmelterCategory ret = null;
        if (!s_syntheSmelterCatMap.TryGetValue(id, out ret))
        {
            Debug.LogError("GetCategory Error.");
        }
        return ret;
    }

    public static SyntheSmelterItem GetItemById(int id)
    {
        SyntheSmelterItem item = null;
        if (!s_syntheItemMap.TryGetValue(id, out item))
        {
            Debug.LogError("not contain key: " + id);

        }
        return item;
    }

    public static string GetItemNameById(int id)
    {
        SyntheSmelterItem item;
        if (!s_syntheItemMap.TryGetValue(id, out item))
        {
            Debug.LogError("not contain key: " + id);
            return string.Empty;
        }
        return item.Name;
    }

    public static string GetItemSpriteNameById(int id)
    {
        SyntheSmelterItem item;
        if (!s_syntheItemMap.TryGetValue(id, out item))
        {
            Debug.LogError("not contain key: " + id);
            return string.Empty;
        }
        return item.SpriteName;
    }

    static void parse(XmlDocument doc)
    {
        // The document must be non-null; parsing reads from it at once.
        Com.Assert(doc != null, "doc == null (SyntheSmelterItemsManager)");
        XmlNodeList categories = doc.GetElementsByTagName("category");        
        foreach (XmlNode category in categories)
        {
            // Every attribute read here must be present, since .Value is taken from each without a
            // check.
            int catId = int.Parse(category.Attributes["id"].Value);
            string catName = category.Attributes["name"].Value;
            string catPosition = category.Attributes["categoryPos"].Value;
            string catItemStartPos = category.Attributes["itemStartPos"].Value;
            string originScale = category.Attributes["originScale"].Value;
            string xoffset = category.Attributes["xoffset"].Value;
            string yoffset = category.Attributes["yoffset"].Value;
            string scaleFactor = category.Attributes["scaleFactor"].Value;

            SyntheSmelterCategory synthCategory = new SyntheSmelterCategory(catId, catName
                , catPosition, catItemStartPos, originScale, xoffset, yoffset, scaleFactor);
            // SelectNodes("item") matches only direct child elements of this category.
            XmlNodeList items = category.SelectNodes("item");
            foreach(XmlNode item in items) {
                XmlAttributeCollection iAttrs = item.Attributes;
                int id = XmlConvert.ToInt32(iAttrs["id"].Value);
                string name = iAttrs["name"].Value;
                string spriteName = iAttrs["spriteName"].Value;
                string formula = iAttrs["formula"].Value;
                string synthetic = iAttrs["synthetic"].Value;

                SyntheSmelterItem synthItem = new SyntheSmelterItem(id, name, spriteName, formula, synthetic);
                synthCategory.AddItem(synthItem);
                s_syntheItemMap.Add(id, synthItem);
            }
            // The category is registered after its items, so if an item throws, the category is
            // left out while its earlier items stay in s_syntheItemMap.
            s_syntheSmelterCatMap.Add(catId, synthCategory);
        }
    }
}
