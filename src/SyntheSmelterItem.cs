/*
 * Describes one smelter recipe: formula id, name, sprite, ingredients and product. The constructor
 * parses the formula "id:count,id:count" into SyntheSmelterElement entries. It parses the
 * synthetic string "isProp:id:num" into three product fields. Malformed parts are logged and
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SyntheSmelterItem
{
    int m_formulaId;
    string m_name;
    string m_spriteName;
    int m_syntheticIsProp;
    int m_syntheticId;
    int m_syntheticNum;
    List<SyntheSmelterElement> m_elementsList;

    public SyntheSmelterItem(int id, string name, string spriteName, string formula, string synthetic)
    {
        m_formulaId = id;
        m_name = name;
        m_spriteName = spriteName;
        m_elementsList = new List<SyntheSmelterElement>();
        praseFormula(formula);
        praseSynthetic(synthetic);
    }

    public List<SyntheSmelterElement> GetElements()
    {
        return m_elementsList;
    }

    #region getter

    public int FormulaId
    {
        get
        {
            return m_formulaId;
        }
    }

    public string Name
    {
        get
        {
            return m_name;
        }
    }

    public string SpriteName
    {
        get
        {
            return m_spriteName;
        }
    }

    public int SyntheticID
    {
        get
        {
           return m_syntheticId;
        }
    }

    public int SyntheticIsProp
    {
        get
        {
            return m_syntheticIsProp;
        }
    }

    public int SyntheticNum
    {
        get
        {
            return m_syntheticNum;
        }
    }

    #endregion

    /// <summary>
    /// A null or empty formula leaves the ingredient list empty.
    /// </summary>
    void praseFormula(string formula)
    {
        if (formula == null)
        {
            return;
        }
        if(formula == string.Empty)
        {
            return;
        }

        // "3:2,5:1" gives elements (3,2) and (5,1); an entry such as "7" or "7:x" is logged and
        // dropped while the other entries still parse.
        string[] formulas = formula.Split(',');
        for (int i = 0; i < formulas.Length; i++)
        {
            string[] data = formulas[i].Split(':');
            if (data.Length != 2)
            {
                Debug.LogError("config error : " + formulas[i]);
            }
            else
            {
                int id = 0;
                int count = 0;
                if (!int.TryParse(data[0], out id))
                {
                    Debug.LogError("config error : " + data[0]);
                }
                else if (!int.TryParse(data[1], out count))
                {
                    Debug.LogError("config error : " + data[1]);
                }
                else
                {
                    m_elementsList.Add(new SyntheSmelterElement(id, count));
                }
            }
        }
    }

    void praseSynthetic(string synthetic)
    {
        // Unlike formula, synthetic must not be null, since Split is called on it directly.
        string[] datas = synthetic.Split(':');
        // It needs exactly three parts: "1:20:3" gives isProp 1, id 20 and num 3.
        if (datas.Length != 3)
        {
            Debug.LogError("config error : " + synthetic);
            return;
        }

        // Parsing stops at the first bad part: TryParse sets the failing field to 0, and fields
        // after it keep their default of 0.
        if (!int.TryParse(datas[0], out m_syntheticIsProp))
        {
            Debug.LogError("config error : " + datas[0]);
            return;
        }
        if (!int.TryParse(datas[1], out m_syntheticId))
        {
            Debug.LogError("config error : " + datas[1]);
            return;
        }
        if (!int.TryParse(datas[2], out m_syntheticNum))
        {
            Debug.LogError("config error : " + datas[2]);
            return;
        }
    }
}
