// Stand-in for Unity's Object (UnityEngine), for running the game's scripts outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		internal bool m_dontDestroyOnLoad;
		string m_name = "";
		public HideFlags hideFlags;

		// A component's name is its GameObject's.
		public string name
		{
			get { return this is Component c ? c.m_gameObject?.m_name ?? "" : m_name; }
			set
			{
				if (this is Component c)
				{
					if (c.m_gameObject != null)
						c.m_gameObject.m_name = value;
				}
				else
					m_name = value;
			}
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_id; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && !Alive(this)); }

		internal static bool Alive(Object o) { return (object)o != null && !o.m_destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) PlayerLoop.QueueDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) PlayerLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			if (obj is Component c)
				obj = c.gameObject;
			if (Alive(obj))
				obj.m_dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
		}

		// The array's element type is the asked type, so callers may cast it (e.g. to Light[]).
		public static Object[] FindSceneObjectsOfType(Type type)
		{
			List<Object> found = PlayerLoop.SceneObjectsOfType(type);
			Object[] arr = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(arr);
			return arr;
		}

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.m_id = ++s_nextId;
			o.m_dontDestroyOnLoad = false;
			return o;
		}
	}

	// Instantiate: a deep copy of a GameObject hierarchy. Each component is made new and gets the
	// fields Unity would copy (all fields of engine components; public, [SerializeField] and
	// auto-property fields of scripts); references into the copied hierarchy point to the copies,
	// arrays and lists are copied, delegates and other non-serialized state keep their initial values.
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Action<Transform> place)
		{
			if (!Object.Alive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original is Component comp ? comp.m_gameObject : original as GameObject;
			if (srcGo == null)
			{
				// An original that is not a GameObject, such as a Material, is copied member by
				// member, so its reference fields (a Material's colour and texture dictionaries,
				// for instance) stay shared with the original. Unity's Instantiate gives an
				// independent copy.
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CopyTree(srcGo, null, map, sources);
			foreach (Component c in sources)
				CopyFields(c, map[c], map);
			root.name = srcGo.name + "(Clone)";
			root.m_transform.localPosition = srcGo.m_transform.position;
			root.m_transform.localEulerAngles = srcGo.m_transform.eulerAngles;
			place?.Invoke(root.m_transform);
			PlayerLoop.RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject go = (GameObject)src.ShallowCopy();
			go.m_asset = false;
			go.m_components = new List<Component>();
			map[src] = go;
			PlayerLoop.s_objects.Add(go);
			foreach (Component c in src.m_components)
			{
				if (c.m_destroyed)
					continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.m_gameObject = go;
				go.m_components.Add(d);
				map[c] = d;
				sources.Add(c);
				if (d is Transform t)
					go.m_transform = t;
			}
			go.m_transform.SetParentRaw(parent);
			foreach (Transform child in src.m_transform.m_children)
				if (!child.m_destroyed)
					CopyTree(child.m_gameObject, go.m_transform, map, sources);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					// For scripts, fields whose names begin with '<', as auto-property backing
					// fields do, are copied even without [SerializeField]. Unity copies such a
					// field only when the property carries [field: SerializeField].
					if (t.Assembly != typeof(Object).Assembly && !f.IsPublic && !f.Name.StartsWith("<") && !f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField"))
						continue;
					if (Copy(f.GetValue(src), f.FieldType, map, depth, out object v))
						f.SetValue(dst, v);
				}
		}

		static bool Copy(object v, Type type, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Delegate).IsAssignableFrom(type) || depth > 7)
				return false;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			if (v is Object o)
			{
				if (map.TryGetValue(o, out object mapped))
					result = mapped;
				return true;
			}
			Type vt = v.GetType();
			if (v is Array a)
			{
				Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					if (!Copy(a.GetValue(i), vt.GetElementType(), map, depth + 1, out object e))
						return false;
					na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v)
				{
					if (!Copy(item, vt.GetGenericArguments()[0], map, depth + 1, out object e))
						return false;
					nl.Add(e);
				}
				result = nl;
				return true;
			}
			if (vt.IsSerializable && vt.Assembly != typeof(object).Assembly && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(vt);
				CopyFields(v, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
