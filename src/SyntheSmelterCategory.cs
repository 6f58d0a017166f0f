/*
 * Holds one smelter category built from config strings: its id and name, the items added later
 * through AddItem, and layout values. Those values are an origin position, an item start position,
 * an origin scale, x and y offsets and a scale factor. The constructor parses the numbers with the
 * invariant culture and the vectors with UnityUtils.ParseVector3, and logs an error for each value
 * that fails without stopping.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SyntheSmelterCategory
{
    int m_id;
    string m_name;
    List<SyntheSmelterItem> m_itemsList;
    Vector3 m_originScale;
    Vector3 m_originPos;
    Vector3 m_itemStartPos;
    float m_xoffset;
    float m_yoffset;
    float m_scaleFactor;

    public SyntheSmelterCategory(int id, string name, string originPos, string itemStartPos, string originScale
        , string xoffset, string yoffset, string scaleFactor)
    {
        m_itemsList = new List<SyntheSmelterItem>();
        m_id = id;
        m_name = name;

        // These values are parsed with the invariant culture, so '.' is always the decimal
        // separator.
        if (!float.TryParse(xoffset, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_xoffset)) {
            Debug.LogError("TryParse error");
        }
        if (!float.TryParse(yoffset, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_yoffset))
        {
            Debug.LogError("TryParse error");
        }
        if (!float.TryParse(scaleFactor, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_scaleFactor))
        {
            Debug.LogError("TryParse error");
        }
        // Each vector is parsed on its own, so a bad origin does not stop the item start position
        // or the scale from being read.
        if (!UnityUtils.ParseVector3(originPos, out m_originPos))
        {
            Debug.LogError("ParseVector3 error");
        }
        if (!UnityUtils.ParseVector3(itemStartPos, out m_itemStartPos))
        {
            Debug.LogError("ParseVector3 error");
        }
        if (!UnityUtils.ParseVector3(originScale, out m_originScale))
        {
            Debug.LogError("ParseVector3 error");
        }
    }

    /// <summary>
    /// Returns the category's own list, so changes made by a caller show in later calls.
    /// </summary>
    public List<SyntheSmelterItem> GetItems()
    {
        return m_itemsList;
    }

    public void AddItem(SyntheSmelterItem item)
    {
        m_itemsList.Add(item);
    }

    public Vector3 OriginPos
    {
        get
        {
            return m_originPos;
        }
    }

    public Vector3 ItemStartPos
    {
        get
        {
            return m_itemStartPos;
        }
    }

    public Vector3 OriginScale
    {
        get
        {
            return m_originScale;
        }
    }

    public float ScaleFactor
    {
        get
        {
            return m_scaleFactor;
        }
    }

    public float Xoffset
    {
        get
        {
            return m_xoffset;
        }
    }

    public float Yoffset
    {
        get
        {
            return m_yoffset;
        }
    }

    public int Id
    {
        get
        {
            return m_id;
        }
    }

    public string Name
    {
        get
        {
            return m_name;
        }
    }
}
