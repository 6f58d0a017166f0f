using System.Collections.Generic;

/// <summary>
/// A display object holding children, drawn in the order added (the last on top).
/// </summary>
public class AUIDisplayObjectContainer : AUIDisplayObject
{
	private List<AUIDisplayObject> m_children = new List<AUIDisplayObject>();

	public IList<AUIDisplayObject> children
	{
		get { return m_children.AsReadOnly(); }
	}

	/// <summary>
	/// Adds the child on top, taking it from its former parent; a child of this container is only
	/// moved on top. Objects reaching the stage get AddedToStage.
	/// </summary>
	public void addChild(AUIDisplayObject child)
	{
		if (child == null || child == this)
		{
			return;
		}
		if (child.parent == this)
		{
			m_children.Remove(child);
			m_children.Add(child);
			return;
		}
		if (child.parent != null)
		{
			child.parent.removeChild(child);
		}
		m_children.Add(child);
		child.parent = this;
		if (stage != null)
		{
			child.notifyStage(AUIEventType.AddedToStage);
		}
	}

	/// <summary>
	/// Removes the child; anything that is not a child is ignored. RemovedFromStage is sent while the
	/// stage can still be reached.
	/// </summary>
	public void removeChild(AUIDisplayObject child)
	{
		if (child == null || child.parent != this)
		{
			return;
		}
		if (stage != null)
		{
			child.notifyStage(AUIEventType.RemovedFromStage);
		}
		m_children.Remove(child);
		child.parent = null;
	}

	public override void render(float parentStageX, float parentStageY)
	{
		if (!visible)
		{
			return;
		}
		float sx, sy;
		toStage(parentStageX, parentStageY, out sx, out sy);
		foreach (AUIDisplayObject child in m_children.ToArray())
		{
			child.render(sx, sy);
		}
	}

	internal override void notifyStage(int eventType)
	{
		base.notifyStage(eventType);
		foreach (AUIDisplayObject child in m_children.ToArray())
		{
			child.notifyStage(eventType);
		}
	}
}
