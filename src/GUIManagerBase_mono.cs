/*
 * Registers window behaviours by integer id and forwards show, hide and toggle requests to them.
 * It also holds a theme table read from XML, which maps a window id and a theme id to a list of
 * resource ids. Awake creates both maps, so it must run before initTopElementConfig or addWindow.
 * getWindowAssets later walks that table and resolves each resource id through GameKernalObjects
 * into ResourceItem objects. showMessageBox builds a message box panel using the camera name and
 * component type supplied by the two virtual properties.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System;
using System.Collections;

public class GUIManagerBase_mono : MonoBehaviour
{
	/// <summary>
	/// One configured window entry: its themes, keyed by theme id.
	/// </summary>
	protected class GUITopElementItem
	{
		public int id;
		public Dictionary<int, GUITopElementTheme> m_themeMap;

		public GUITopElementItem(int id)
		{
			this.id = id;
			
			m_themeMap = new Dictionary<int, GUITopElementTheme>();
		}

		public void addTheme(int themeId, GUITopElementTheme theme)
		{
			// Dictionary.Add throws on a repeated theme id, so two theme elements with the same
			// themeId under one item abort loading.
			m_themeMap.Add(themeId, theme);
		}

		/// <summary>
		/// Returns the theme's own stored list rather than a copy, so a caller that changes it
		/// changes the config; an unknown theme id gives null.
		/// </summary>
		public ArrayList getAssets(int themeId)
		{
			GUITopElementTheme theme = null;
			if (m_themeMap.TryGetValue(themeId, out theme))
			{
				return theme.resources;
			}

			return null;
		}
	}

	protected class GUITopElementTheme
	{
		public int themeId;
		public ArrayList resources;

		public GUITopElementTheme(int themeId)
		{
			this.themeId = themeId;

			resources = new ArrayList();
		}

		public void addResource(GUITopElementResource resource)
		{
			resources.Add(resource);
		}
	}

	protected class GUITopElementResource
	{
		public int resourceID;

		public GUITopElementResource(int resourceID)
		{
			this.resourceID = resourceID;
		}	
	}

	protected Dictionary<int, WindowBaseBehaviour_mono> m_windowMap;

	protected Dictionary<int, GUITopElementItem> m_TopElementConfigMap;

	/// <summary>
	/// Awake.
	/// </summary>
	protected virtual void Awake()
	{
		// The maps are created here rather than in initialize; an override of Awake must call this
		// one, or every lookup below hits a null map.
		m_windowMap = new Dictionary<int, WindowBaseBehaviour_mono>();

		m_TopElementConfigMap = new Dictionary<int, GUITopElementItem>();
	}

	/// <summary>
	/// 管理器初始化
	/// guiManager initialization
	/// </summary>
	public virtual void initialize()
	{
	}


	/// <summary>
	/// Inits the top element config.
	/// </summary>
	/// <param name="doc">Document.</param>
	public void initTopElementConfig(XmlDocument doc)
	{
		XmlNodeList items = doc.GetElementsByTagName("item");

		foreach(XmlNode item in items)
		{
			// XmlConvert.ToInt32 throws on non-integer text, and the Add below throws on a
			// repeated item id, so one bad item stops the load with earlier items already stored.
			int id = XmlConvert.ToInt32(item.Attributes["id"].Value);

			GUITopElementItem topItem = new GUITopElementItem(id);
			m_TopElementConfigMap.Add(id, topItem);

			XmlNodeList themeList = item.ChildNodes;
			// Every element child is read as a theme, and comments or text nodes under an item are
			// skipped.
			foreach(XmlNode theme in themeList)
			{
				if (theme.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				int themeId = XmlConvert.ToInt32(theme.Attributes["themeId"].Value);

				GUITopElementTheme topTheme = new GUITopElementTheme(themeId);
				topItem.addTheme(themeId, topTheme);

				XmlNodeList resourceList = theme.ChildNodes;
				// Children are read by their resourceID attribute whatever their tag; for example,
				// item id 3 with theme 1 holding resourceID 10 and 11 stores a two-resource theme
				// 1 under key 3.
				foreach(XmlNode resource in resourceList)
				{
					int resourceID = XmlConvert.ToInt32(resource.Attributes["resourceID"].Value);

					topTheme.addResource(new GUITopElementResource(resourceID));
				}
			}
		}
	}

	/// <summary>
	/// Adds the window.
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	/// <param name="windowBehaviour">Window behaviour.</param>
	public void addWindow(int windowId, WindowBaseBehaviour_mono windowBehaviour)
	{
		// The first behaviour registered for an id stays, and later ones with the same id are
		// ignored without error.
		if (!m_windowMap.ContainsKey(windowId))
		{
			m_windowMap.Add(windowId, windowBehaviour);
		}
	}

	/// <summary>
	/// Shows the window.
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	public void showWindow(int windowId)
	{
		WindowBaseBehaviour_mono windowBehaviour = getWindow(windowId);
		if(windowBehaviour != null)
		{
			windowBehaviour.show();
		}
	}

	/// <summary>
	/// Hides the window.
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	public void hideWindow(int windowId)
	{
		WindowBaseBehaviour_mono windowBehaviour = getWindow(windowId);
		if(windowBehaviour != null)
		{
			windowBehaviour.hide();
		}
	}

	/// <summary>
	/// Toggles the window.
	/// </summary>
	/// <param name="windowId">Window identifier.</param>
	public void toggleWindow(int windowId)
	{
		WindowBaseBehaviour_mono windowBehaviour = getWindow(windowId);
		if(windowBehaviour != null)
		{
			windowBehaviour.toggle();
		}
	}

	/// <summary>
	/// Returns whether the window is hidden.
	/// </summary>
	/// <returns><c>true</c>, if the window is hidden or not registered, <c>false</c> otherwise.</returns>
	/// <param name="windowId">Window identifier.</param>
	public bool windowIsHide(int windowId)
	{
		WindowBaseBehaviour_mono windowBehaviour = getWindow(windowId);
		if(windowBehaviour != null)
		{
			return windowBehaviour.isHide();
		}

		return true;
	}

	public WindowBaseBehaviour_mono getWindow(int windowId)
	{
		WindowBaseBehaviour_mono windowBehaviour = null;
		// On a miss, TryGetValue leaves the out value null, so the show, hide and toggle methods
		// do nothing for unknown ids.
		m_windowMap.TryGetValue(windowId, out windowBehaviour);

		return windowBehaviour;
	}

	public void showMessageBox(string title, 
	                           string content, 
	                           NGUIMessageBox_mono.MessageBoxButtonMode buttonMode,
	                           guiMouseClick okHandler,
	                           string   okTitle, 
	                           guiMouseClick cancelHandler, 
	                           string cancelTitle)
	{
		// The panel is created against the object GameObject.Find returns for nguiCameraName, and
		// Time.time is appended so boxes opened at different times get distinct names.
		GameObject msgBoxGo = NGUIComponentFactory.createPanel(GameObject.Find(nguiCameraName), "nguiMessageBox"+Time.time, Vector3.zero, true);
		NGUIMessageBox_mono msgBox = msgBoxGo.AddComponent(nguiMessageBoxType) as NGUIMessageBox_mono;
		msgBox.setProperties(title, 
		                     content, 
		                     buttonMode, 
		                     okHandler, 
		                     okTitle, 
		                     cancelHandler, 
		                     cancelTitle);

		msgBox.show();
	}


	protected virtual string nguiCameraName
	{
		get
		{
			return "NGUICamera";
		}
	}

	/// <summary>
	/// The base value is null, and showMessageBox passes this value to AddComponent, so the
	/// concrete message box type is chosen by overriding it.
	/// </summary>
	protected virtual Type nguiMessageBoxType
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Gets the window assets.
	/// </summary>
	/// <returns>The window assets.</returns>
	/// <param name="windowId">Window identifier.</param>
	/// <param name="themeId">Theme identifier.</param>
	public ArrayList getWindowAssets(int windowId, int themeId)
	{
		ArrayList resultList = null;

		GUITopElementItem topElementItem = null;
		// windowId is looked up in the XML config, so it must match an item id loaded by
		// initTopElementConfig.
		if(m_TopElementConfigMap.TryGetValue(windowId, out topElementItem))
		{
			ArrayList topElementAssets = topElementItem.getAssets(themeId);

			// A missing window entry or theme gives null, but a theme whose ids all fail to
			// resolve gives an empty list.
			if(topElementAssets == null)
			{
				return null;
			}

			resultList = new ArrayList();

			foreach(GUITopElementResource topElementResource in topElementAssets)
			{
				// Ids that GameKernalObjects cannot resolve are dropped; for example, resources 10
				// and 11 with only 10 known return a one-element list.
				ResourceItem item = GameKernalObjects.getResourceItem(topElementResource.resourceID);

				if(item != null)
				{
					resultList.Add(item);
				}
			}

			return resultList;
		}

		return null;
	}
}
