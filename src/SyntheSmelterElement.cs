/*
 * Pairs an ingredient id with the count needed, as parsed from one "id:count" entry of a smelter
 * formula; both values are fixed when it is built.
 */
using UnityEngine;

public class SyntheSmelterElement
{
    int m_id;
    int m_count;

    public SyntheSmelterElement(int id, int count)
    {
        m_id = id;
        m_count = count;
    }

    public int Id
    {
        get
        {
            return m_id;
        }
    }

    public int Count
    {
        get
        {
            return m_count;
        }
    }
}
