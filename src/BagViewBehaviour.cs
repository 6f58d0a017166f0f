/*
 * Forwards Unity callbacks to the shared BagViewDllInterface: it initialises only when standalone
 * mode is on, polls mouse input before drawing on every GUI event, and finalises on quit.
 */
using UnityEngine;

public class BagViewBehaviour : MonoBehaviour
{
    private BagViewDllInterface m_bagDllInterface;

    /// <summary>
    /// Both show methods pass true with an inventory or present-centre constant.
    /// </summary>
    public void showInventory()
    {
        m_bagDllInterface.showContent(DllWrapper.SICV_INVETORY, true);
    }

    public void showPresentCenter()
    {
        m_bagDllInterface.showContent(DllWrapper.SICV_PRESENT_CENTER, true);
    } 

    void Start()
    {
        m_bagDllInterface = BagViewDllInterface.instance;

        if (Com.isStandaloneEnabled)
        {
            m_bagDllInterface.initDll((int)ResConfig.PT_ANDROID_PHONE);
        }  
    }

    void OnGUI()
    {
        m_bagDllInterface.detectMouseEvent();

        m_bagDllInterface.draw();
    }

    void OnApplicationQuit()
    {
        m_bagDllInterface.finalize(); 
    }
}
