using UnityEngine;

/// <summary>
/// Holds one UIFont for the whole process. It stays null until something assigns it.
/// </summary>
public static class GlobalFont 
{
	static UIFont m_uiFont;
	public const uint fontColor = 0xFFFFFFFF;
	public const uint effectColor = 0xFF000000;

	/// <summary>
	/// Gets or sets the font.
	/// </summary>
	/// <value>The font.</value>
	public static UIFont font
	{
		get
		{
			return m_uiFont;
		}
		set
		{
			m_uiFont = value;
		}
	}
}
