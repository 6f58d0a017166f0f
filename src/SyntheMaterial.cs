/*
 * Represents one synthesis material as an item type and a count, parsed from text of the form
 * "type:count", with list entries separated by commas. For example, "5:3,7:1" becomes two
 * materials: type 5 with count 3, and type 7 with count 1. The getStringList overloads turn
 * materials into localized display lines.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 合成所需要的材料.(服务器下发的,数据来源唯一)
/// </summary>
public class SyntheMaterial
{
    /// <summary>
    /// 类型,对应道具ID
    /// </summary>
    private uint m_type;
    /// <summary>
    /// 数量
    /// </summary>
    private int m_count;

    public SyntheMaterial(uint type, int count)
    {
        m_type = type;
        m_count = count;
    }

    public static SyntheMaterial parse(string matString)
    {
        // Only the first two parts are read, and a missing count or non-numeric text makes the
        // Parse calls throw.
        string[] data = matString.Split(':');
        return new SyntheMaterial(UInt32.Parse(data[0]), Int32.Parse(data[1]));
    }

    public static List<SyntheMaterial> parseList(string matListString)
    {
        List<SyntheMaterial> matList = new List<SyntheMaterial>();
        // An empty input still splits into one empty part, which then fails in parse.
        string[] matDataList = matListString.Split(',');
        foreach (string matData in matDataList)
        {
            matList.Add(parse(matData));
        }
        return matList;
    }

    public static string getStringList(List<SyntheMaterial> dataList)
    {
        List<int> countList = new List<int>();

        for (int i = 0, n = dataList.Count; i < n; i++)
        {
            // Each material's own count is used, so this overload lists every material whose count
            // is positive.
            countList.Add(dataList[i].itemCount);
        }

        return getStringList(dataList, countList);
    }

    public static string getStringList(List<SyntheMaterial> dataList, List<int> count)
    {
        I18NReposite i18N = I18NReposite.instance;
        StringBuilder matString = new StringBuilder();

        for (int i = 0, n = dataList.Count; i < n; i++)
        {
            // count is indexed in parallel with dataList, and entries at or below zero produce no
            // line.
            if (count[i] <= 0)
            {
                continue;
            }
            // Localized resource 39 is the format string, taking the count as the first argument
            // and the item name as the second, and every line, including the last, ends with a
            // newline.
            matString.AppendFormat(i18N.getResString(39), count[i], DropItem.getItemName(dataList[i].itemType));
            matString.Append("\n");
        }
        return matString.ToString();
    }

    public UInt32 itemType
    {
        get { return m_type; }
    }

    public int itemCount
    {
        get { return m_count; }
    }

    /// <summary>
    /// 返回可以换成多少金币,给有多余的时候兑换用的
    /// </summary>
    public int goldCoinValue
    {
        // Always 0, whatever the type or count.
        get { return 0; }
    }
}
