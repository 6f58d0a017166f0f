/*
 * Spawns and removes the extra models used during special events: a light (prefab 120), a lotus
 * (121) and three stones (122–124). Each Instance method creates its model only while the field is
 * null, so repeated calls do not duplicate models. Each Destroy method clears the field, so the
 * next Instance call creates the model again. Instantiate receives getPrefab's result with no null
 * check, so these prefabs must already be loaded. ForestPartyResLoad includes them in its list.
 */
using UnityEngine;

public class FpSpecialEventLogic
{
    private GameObject m_tafLightModel;
    private GameObject m_lotusModel;
    private GameObject m_redStone;
    private GameObject m_greenStone;
    private GameObject m_yellowStone;

    public FpSpecialEventLogic()
    {
        m_tafLightModel = null;
    }

    public void InstanceTafLight()
    {
        if (m_tafLightModel == null)
        {
            GameObject model = PrefabManager.instance.getPrefab(120);
            m_tafLightModel = Object.Instantiate(model) as GameObject;
            // The light and the lotus sit on the z = -100 axis where ForestPartySceneBuild places
            // the scene root.
            m_tafLightModel.transform.position = new Vector3(0f, 0f, -100f);
        }
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame, but the field is cleared at once, so an
    /// InstanceTafLight call in the same frame creates a second copy while the old one still
    /// exists.
    /// </summary>
    public void DestroyTafLight()
    {
        if (m_tafLightModel != null)
        {
            Object.Destroy(m_tafLightModel);
            m_tafLightModel = null;
        }
    }

    public void InstanceLotus()
    {
        if (m_lotusModel == null)
        {
            GameObject model = PrefabManager.instance.getPrefab(121);
            m_lotusModel = Object.Instantiate(model) as GameObject;
            m_lotusModel.transform.position = new Vector3(0, 4.304f, -100f);
        }
    }

    public void DestroyLotus()
    {
        if (m_lotusModel != null)
        {
            Object.Destroy(m_lotusModel);
            m_lotusModel = null;
        }
    }

    /// <summary>
    /// Each stone appears at zero scale and grows to full size over 0.3 seconds through TweenScale.
    /// Only a missing stone is created again, so a stone that already exists is not re-animated.
    /// </summary>
    public void InstanceStones()
    {
        if (m_redStone == null)
        {
            GameObject model = PrefabManager.instance.getPrefab(122);
            m_redStone = Object.Instantiate(model) as GameObject;
            m_redStone.transform.position = new Vector3(0f, 2.940557f, -105.6244f);
            m_redStone.transform.localScale = Vector3.zero;
            TweenScale tweenScale = m_redStone.AddComponent<TweenScale>();
            tweenScale.from = Vector3.zero;
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.3f;
        }

        if (m_greenStone == null)
        {
            GameObject model = PrefabManager.instance.getPrefab(123);
            m_greenStone = Object.Instantiate(model) as GameObject;
            // The green and yellow stones mirror each other at x = ±4.494267, in front of the red
            // stone, which sits on x = 0.
            m_greenStone.transform.position = new Vector3(-4.494267f, 2.940557f, -101.6557f);
            m_greenStone.transform.localScale = Vector3.zero;
            TweenScale tweenScale = m_greenStone.AddComponent<TweenScale>();
            tweenScale.from = Vector3.zero;
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.3f;
        }

        if (m_yellowStone == null)
        {
            GameObject model = PrefabManager.instance.getPrefab(124);
            m_yellowStone = Object.Instantiate(model) as GameObject;
            m_yellowStone.transform.position = new Vector3(4.494267f, 2.940557f, -101.6557f);
            m_yellowStone.transform.localScale = Vector3.zero;
            TweenScale tweenScale = m_yellowStone.AddComponent<TweenScale>();
            tweenScale.from = Vector3.zero;
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.3f;
        }
    }

    /// <summary>
    /// Each stone is checked on its own, so this works even when only some of the stones exist.
    /// </summary>
    public void DestroyStones()
    {
        if (m_redStone != null)
        {
            Object.Destroy(m_redStone);
            m_redStone = null;
        }

        if (m_greenStone != null)
        {
            Object.Destroy(m_greenStone);
            m_greenStone = null;
        }

        if (m_yellowStone != null)
        {
            Object.Destroy(m_yellowStone);
            m_yellowStone = null;
        }
    }
}
