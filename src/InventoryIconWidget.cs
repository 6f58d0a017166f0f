/*
 * Displays an item's icon as a texture on this object's renderer. Awake removes any collider and
 * gives the material an unlit transparent shader. setWidgetInfo places the object and sets
 * iconType, which looks up the item's icon name through DropItem and fetches its
 * PlatformInventoryIcon. A texture that is already present is applied at once; otherwise the
 * widget waits for the icon's inventoryLoaded event.
 */
using UnityEngine;

public class InventoryIconWidget : MonoBehaviour
{
    protected Transform m_transform;
    protected PlatformInventoryIcon m_inventoryIcon;
    protected uint m_itemType;

    private void Awake()
    {
        if (collider != null)
        {
            Destroy(collider);
        }
        m_transform = gameObject.transform;
        m_inventoryIcon = null;
        // uint.MaxValue means no type is set yet, so the first assignment of any other value gets
        // past the equality check in iconType and loads an icon.
        m_itemType = uint.MaxValue;

        Shader shader = Shader.Find("Unlit/Transparent Colored");
        if (shader == null)
        {
            Debug.LogError("Error: couldn't found shader named Unlit/Transparent Colored!!!!!!");
        }
        renderer.material.shader = shader;
    }
    /// <summary>
    /// 设置 显示在道具栏,update,money显示用的图片
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="location"></param>
    /// <param name="scale"></param>
    /// <param name="rotation"></param>
    public void setWidgetInfo(uint itemType, Vector3 location, Vector3 scale, Vector3 rotation)
    {
        m_transform.localScale = scale;
        m_transform.localPosition = location;
        m_transform.localEulerAngles = rotation;
        iconType = itemType;

    }
    
    public uint iconType
    {
        set 
        {
            // Setting the current type again does nothing, so repeated setWidgetInfo calls for the
            // same item do not refetch the icon or subscribe again.
            if (m_itemType == value)
            {
                return;
            }
            m_itemType = value;
	        iconName = DropItem.getItemIconName(m_itemType);

        }
        get
        {
            return m_itemType;
        }
    }

    /// <summary>
    /// 设置Update,Money图片
    /// </summary>
    private string iconName
    {
        set
        {
            if (m_inventoryIcon != null)
            {
                // Detaches from the previous icon first, so a late load of the old item's texture
                // cannot replace the new item's texture.
                m_inventoryIcon.inventoryLoaded -= new PlatformInventoryIcon.InventoryLoaded(inventoryTextureLoaded);
            }
            m_inventoryIcon = PlatformInventoryIcon.getIcon(value);
            // A null normalTexture means the icon is still loading; inventoryTextureLoaded applies
            // it when the event fires.
            if (m_inventoryIcon.normalTexture == null)
            {
                m_inventoryIcon.inventoryLoaded += new PlatformInventoryIcon.InventoryLoaded(inventoryTextureLoaded);
            }
            else
            {
                setTexture(m_inventoryIcon.normalTexture);
            }
        }
    }

    private void inventoryTextureLoaded(PlatformInventoryIcon targetIcon)
    {
        setTexture(targetIcon.normalTexture);
    }

    private void setTexture(Texture texture)
    {
        renderer.material.mainTexture = texture;
    }
}
