/*
 * Forwards NGUI's OnActivate for the checkbox on this object to one handler, passing the
 * UICheckbox and its new state; assigning the handler replaces, not combines.
 */
using UnityEngine;
public delegate void checkBoxStateChange(UICheckbox checkBox, bool state);

public class CheckBoxBaseBehaviour : MonoBehaviour
{
	private checkBoxStateChange m_handler;
	private int m_tag;
	
	void Awake()
	{
		m_handler = null;
		m_tag = -1;
	}

	public checkBoxStateChange checkBoxStateHandler{ set{m_handler = value;}}
	public int uiTag{ get { return m_tag; } set { m_tag = value; } }

	void OnActivate(bool state)
	{
		if( m_handler != null )
		{
			m_handler(gameObject.GetComponent<UICheckbox>(), state);
		}
	}
}
