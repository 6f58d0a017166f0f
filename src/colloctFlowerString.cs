/*
 * Singleton holding flower data read from XML: task descriptions and FlowerAttribute records, each
 * keyed by int. init reads the "resources" node, filling the task map from "tesk/item" and the
 * attribute map from "flower/item". The getters then look up by key; a missing key logs an error
 * and gives null, an empty string or -1, except the task lookup, which returns null without
 * logging.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class colloctFlowerString{
	/// <summary>
	/// Task key to description, taken from each item's "describe" attribute.
	/// </summary>
	private Dictionary<int,string> m_teskDetail;
	private Dictionary<int,FlowerAttribute> m_flowerAttribute;
	static colloctFlowerString c_instance;
	
    private colloctFlowerString() {
		m_teskDetail = new Dictionary<int, string>();
		m_flowerAttribute = new Dictionary<int, FlowerAttribute>();
	}

    /// <summary>
    /// The static constructor runs once before the type is first used, so instance is always set.
    /// </summary>
    static colloctFlowerString() {
        if (c_instance == null && c_instance == null)
        {
			c_instance = new colloctFlowerString();
		}
	}

    public string getFlowerTeskDescribe(int key)
    {
		if (m_teskDetail != null && m_teskDetail.ContainsKey(key))
        {
			return m_teskDetail [key];
		}
		return null;
	}

    public FlowerAttribute getFlowerAttribute(int key)
    {
		if(m_flowerAttribute != null){
			if(m_flowerAttribute.ContainsKey(key)){
				return m_flowerAttribute [key];
			}else{
				Debug.LogError("Error : Can't find the flower Key  information : Error 223 -- TL");
			}
		}
		return null;
	}

    public List<string> getFlowerSpriteName(int key)
    {
		if(m_flowerAttribute != null){
			if(m_flowerAttribute.ContainsKey(key)){
				// Returns the stored list itself, so changes by the caller show in later lookups.
				return m_flowerAttribute [key].spriteName;
			}else{
				Debug.LogError("Error :  Can't find the flower Key  information : Error 221 -- TL");
			}
		}
		return null;
	}
    public string getFlowerName(int key)
    {
        string NameInfo = string.Empty;
		if(m_flowerAttribute != null)
        {
			if(m_flowerAttribute.ContainsKey(key))
            {
				NameInfo = m_flowerAttribute [key].name;
			}else{
				Debug.LogError("Error : Can't find the flower Key  information : Error 222 -- TL");
			}
		}
		return NameInfo;
	}
    /// <summary>
    /// -1 stands for a missing key or map, and cannot be told apart from a stored worth of -1.
    /// </summary>
    public int getFlowerValue(int key)
    {
		if(m_flowerAttribute != null){
			if(m_flowerAttribute.ContainsKey(key)){
				return m_flowerAttribute [key].worth;
			}else{
				Debug.LogError("Error : Can't find the flower Key  information : Error 224 -- TL");
				return -1;
			}
		}else{
			Debug.LogError("Error : Can't find the flower Key  information : m_flowerAttribute = null: Error 225 -- TL");
		}
		return -1;
	}
	
    public void init(XmlDocument xmlDoc)
    {
        // The "resources" node must have "tesk" and "flower" children; tasks are read first.
        XmlNode node = xmlDoc.SelectSingleNode("resources");
		readFlowerTesk(node);
        readFlowerData(node);
	}
	
	private void readFlowerData(XmlNode parentNode)
    {
		XmlNode node = parentNode.SelectSingleNode("flower");
		XmlNodeList nodeL = node.SelectNodes("item");
        foreach (XmlNode item in nodeL)
        {
            FlowerAttribute p = new FlowerAttribute();			
            // A failed parse logs an error and leaves the field 0, and the record is still stored
            // under p.key.
            if (!int.TryParse(item.Attributes["key"].Value, out p.key))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 1 failed : Error 224 --TL");
            }            
            if (!int.TryParse(item.Attributes["grade"].Value, out p.grade))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 2 failed : Error 225 --TL");
            }            
            if (!int.TryParse(item.Attributes["worth"].Value, out p.worth))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 3 failed : Error 226 --TL");
            }            
            if (!int.TryParse(item.Attributes["integral"].Value, out p.integral))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 4 failed : Error 227 --TL");
            }            
            if (!int.TryParse(item.Attributes["upGradeKey"].Value, out p.upGradeKey))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 5 failed : Error 228 --TL");
            }
            if (!int.TryParse(item.Attributes["upGradeNum"].Value, out p.upGradeNum))
            {
                Debug.LogError("Error : FlowerAttribute:Int32.TryParse() the 6 failed : Error 229 --TL");
            }
            // Only "spriteName1" is read, so each record's sprite list gets one entry.
            p.spriteName.Add(item.Attributes["spriteName1"].Value);
			p.name = item.Attributes["name"].Value;
			p.describe = item.Attributes["describe"].Value;
			// A repeated flower key makes Add throw and stops reading the rest.
			m_flowerAttribute.Add(p.key, p);
		}
	}
	
	private void readFlowerTesk(XmlNode parentNode)
    {
		XmlNode node = parentNode.SelectSingleNode("tesk");
		XmlNodeList nodeL = node.SelectNodes("item");
        foreach (XmlNode item in nodeL)
        {
            int key;
            // Items whose key does not parse are skipped without logging, unlike flower items.
            if (int.TryParse(item.Attributes["key"].Value, out key))
            {
				m_teskDetail.Add(key, item.Attributes["describe"].Value);
			}
		}
	}

    #region getter
    public static colloctFlowerString instance
    {
        get
        {
            return c_instance;
        }
    }

    public Dictionary<int, FlowerAttribute> flowerAttribute {
        get
        {
            // Both maps are created in the constructor, so this returns the dictionary itself,
            // which callers can change.
            if(m_flowerAttribute != null){
                return m_flowerAttribute;
            }
            return null;
        }
    }
    #endregion
}
