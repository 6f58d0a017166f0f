// Stand-in for Unity's Transform (UnityEngine), for running the game's scripts outside the engine.
// Positions are stored plainly: world position = parent position + parent scale * local position
// (rotation does not move children); world angles are the sum of the local angles up the chain.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles;

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
			set { localPosition = m_parent == null ? value : Div(value - m_parent.position, m_parent.lossyScale); }
		}

		public Vector3 eulerAngles
		{
			get { return m_parent == null ? localEulerAngles : m_parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = m_parent == null ? value : value - m_parent.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		// As in Unity, a new parent keeps the world position, angles and scale.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent)
					return;
				Vector3 pos = position, angles = eulerAngles, scale = lossyScale;
				SetParentRaw(value);
				position = pos;
				eulerAngles = angles;
				localScale = m_parent == null ? scale : Div(scale, m_parent.lossyScale);
				PlayerLoop.RefreshTree(m_gameObject);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

		internal Transform FindDirect(string childName)
		{
			foreach (Transform c in m_children)
				if (c.m_gameObject.name == childName && !c.m_destroyed)
					return c;
			return null;
		}

		// A name or an "a/b/c" path below this transform. A placeholder makes the children it lacks.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = t.FindDirect(part);
				if (next == null && t.m_gameObject.m_placeholder)
					next = GameObject.Placeholder(part, t).m_transform;
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			const double deg = 180.0 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * deg), (float)(Math.Atan2(d.x, d.z) * deg), 0f);
		}
	}
}
