// Stand-in for Unity's GameObject (UnityEngine), for running the game's scripts outside the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_transform;
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_asset;        // a root that is an asset (prefab), not in the scene
		internal bool m_placeholder;  // stands for editor-made content: makes missing children and components
		public int layer;
		/// <summary>
		/// A plain field that takes any string, whereas Unity's tag setter throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			PlayerLoop.s_objects.Add(this);
		}

		internal static GameObject Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name, parent == null);
			go.m_placeholder = true;
			if (parent != null)
				go.m_transform.SetParentRaw(parent);
			return go;
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy { get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !m_transform.root.m_gameObject.m_asset && !m_destroyed; } }
		internal bool live { get { return inScene && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			PlayerLoop.RefreshTree(this);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			// On a placeholder, a missing component of a concrete type is made and added, so such
			// an object never gives null here. Unity's GetComponent returns null when the object
			// has no component of that type.
			if (m_placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
				return AddComponent(type);
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed)
					list.Add(t);
			foreach (Transform child in go.m_transform.m_children.ToArray())
				Collect(child.m_gameObject, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("AddComponent: cannot add " + type);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			PlayerLoop.Refresh(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			bool rootOnly = name[0] == '/';
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in PlayerLoop.s_objects.ToArray())
			{
				if (go.name != parts[0] || !go.inScene || !go.activeInHierarchy || (rootOnly && go.m_transform.m_parent != null))
					continue;
				Transform t = go.m_transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.FindDirect(parts[i]);
				if (t != null && t.m_gameObject.activeInHierarchy)
					return t.m_gameObject;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_transform; t != null; t = t.m_parent)
				any |= Messages.Send(t.m_gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in GetComponentsInChildren<Transform>(false))
				any |= Messages.Send(t.m_gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}
}
