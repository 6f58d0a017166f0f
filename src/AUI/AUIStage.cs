using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of the AUI display list: update(dt) runs the tweens and sprite sheets and reports screen
/// size changes (ScreenSizeChanged), render(x, y) draws the tree from OnGUI.
/// </summary>
public class AUIStage : AUIDisplayObjectContainer
{
	private static AUIStage s_instance;

	private List<Func<float, bool>> m_updaters = new List<Func<float, bool>>();
	private int m_screenWidth;
	private int m_screenHeight;

	public static AUIStage instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new AUIStage();
			}
			return s_instance;
		}
	}

	private AUIStage()
	{
		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;
	}

	/// <summary>
	/// Runs the updater every update until it returns false; one already running is not added twice.
	/// </summary>
	internal void addUpdater(Func<float, bool> updater)
	{
		if (!m_updaters.Contains(updater))
		{
			m_updaters.Add(updater);
		}
	}

	public void update(float deltaTime)
	{
		if (Screen.width != m_screenWidth || Screen.height != m_screenHeight)
		{
			m_screenWidth = Screen.width;
			m_screenHeight = Screen.height;
			dispatchEvent(new AUIEvent(AUIEventType.ScreenSizeChanged));
		}
		foreach (Func<float, bool> updater in m_updaters.ToArray())
		{
			if (!updater(deltaTime))
			{
				m_updaters.Remove(updater);
			}
		}
	}

	public void render(int x, int y)
	{
		base.render(x, y);
	}
}
