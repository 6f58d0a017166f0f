using System.Collections.Generic;

/// <summary>
/// Base of the AUI display list: position relative to the parent, alpha and scale (multiplied down
/// the tree), visibility, size, and the event listeners.
/// </summary>
public class AUIDisplayObject : IAUIEventDispatcher
{
	public float x;
	public float y;
	public float width;
	public float height;
	public float alpha = 1f;
	public float scale = 1f;
	public bool visible = true;

	private AUIDisplayObjectContainer m_parent;
	private Dictionary<int, List<AUIEvent.AUIEventListener>> m_listeners = new Dictionary<int, List<AUIEvent.AUIEventListener>>();

	public AUIDisplayObjectContainer parent
	{
		get { return m_parent; }
		internal set { m_parent = value; }
	}

	/// <summary>
	/// The stage at the root of this object's tree, or null while it is not on the stage.
	/// </summary>
	public AUIStage stage
	{
		get
		{
			AUIDisplayObject o = this;
			while (o.m_parent != null)
			{
				o = o.m_parent;
			}
			return o as AUIStage;
		}
	}

	public float worldAlpha
	{
		get { return m_parent == null ? alpha : alpha * m_parent.worldAlpha; }
	}

	public float worldScale
	{
		get { return m_parent == null ? scale : scale * m_parent.worldScale; }
	}

	/// <summary>
	/// Draws the object from OnGUI; the parent's origin is at (parentStageX, parentStageY) on screen.
	/// </summary>
	public virtual void render(float parentStageX, float parentStageY)
	{
	}

	protected void toStage(float parentStageX, float parentStageY, out float stageX, out float stageY)
	{
		float s = m_parent == null ? 1f : m_parent.worldScale;
		stageX = parentStageX + x * s;
		stageY = parentStageY + y * s;
	}

	public void addEventListener(int eventType, AUIEvent.AUIEventListener eventListener)
	{
		List<AUIEvent.AUIEventListener> list;
		if (!m_listeners.TryGetValue(eventType, out list))
		{
			m_listeners[eventType] = list = new List<AUIEvent.AUIEventListener>();
		}
		list.Add(eventListener);
	}

	public void removeEventListener(int eventType, AUIEvent.AUIEventListener eventListener)
	{
		List<AUIEvent.AUIEventListener> list;
		if (m_listeners.TryGetValue(eventType, out list))
		{
			list.Remove(eventListener);
		}
	}

	public void dispatchEvent(AUIEvent auiEvent)
	{
		List<AUIEvent.AUIEventListener> list;
		if (auiEvent.target == null)
		{
			auiEvent.target = this;
		}
		if (m_listeners.TryGetValue(auiEvent.type, out list))
		{
			// A copy, since listeners may add or remove listeners.
			foreach (AUIEvent.AUIEventListener listener in list.ToArray())
			{
				listener(auiEvent);
			}
		}
	}

	/// <summary>
	/// Tells the object (and a container's children) that it was added to or is being removed from the stage.
	/// </summary>
	internal virtual void notifyStage(int eventType)
	{
		dispatchEvent(new AUIEvent(eventType));
	}
}
