// Stand-in for Unity's AssetBundle, AssetBundleCreateRequest and TextAsset (UnityEngine).
// A bundle file is a zip archive of named entries (an empty file is an empty bundle). No art exists:
// an object asked of a bundle is a blank placeholder; an entry read as text is a TextAsset of its bytes.
// The main asset is the first entry, typed by its extension (.png/.jpg/.tga: Texture2D, .mat: Material,
// .ttf: Font, .prefab or none: placeholder GameObject, others: TextAsset); with no entries, a placeholder.
// A .prefab entry may list the paths of the children the prefab holds, one a line: they are made at load ("." is the
// prefab itself). After a path, "|Type.member=value" sets what the editor set on a component of that object: a text, a
// number, "@file.bundle" for the component of that type on the main asset of a bundle under StreamingAssets (an atlas a
// sprite draws from), or "@" alone for the component of that type on the same object; "|Type" alone puts that
// component on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_bytes;
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
	}

	public class AssetBundleCreateRequest : YieldInstruction
	{
		internal AssetBundle m_bundle;
		public AssetBundle assetBundle { get { return m_bundle; } }
		public bool isDone { get { return true; } }
	}

	public class AssetBundle : Object
	{
		List<(string name, byte[] data)> m_entries = new List<(string, byte[])>();
		Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
		Object m_main;

		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path))
			{
				Debug.LogError("AssetBundle.CreateFromFile: no file " + path);
				return null;
			}
			return Read(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			return new AssetBundleCreateRequest { m_bundle = Read(binary, "mainAsset") };
		}

		static AssetBundle Read(byte[] data, string name)
		{
			AssetBundle b = new AssetBundle { name = name };
			if (data == null || data.Length == 0)
				return b;
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/"))
							continue;
						MemoryStream ms = new MemoryStream();
						using (Stream s = e.Open())
							s.CopyTo(ms);
						b.m_entries.Add((e.FullName, ms.ToArray()));
					}
			}
			catch (InvalidDataException)
			{
				Debug.LogWarning("AssetBundle " + name + " is not a zip archive: read as empty");
			}
			return b;
		}

		public Object mainAsset
		{
			get
			{
				if (m_main == null)
				{
					if (m_entries.Count == 0)
						m_main = Blank(name, typeof(GameObject));
					else
					{
						string entry = m_entries[0].name;
						m_main = Load(Path.GetFileNameWithoutExtension(entry), TypeOf(Path.GetExtension(entry)));
					}
				}
				return m_main;
			}
		}

		static Type TypeOf(string extension)
		{
			switch (extension.ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".bmp": return typeof(Texture2D);
				case ".mat": return typeof(Material);
				case ".ttf": case ".otf": case ".fontsettings": return typeof(Font);
				case ".prefab": case "": return typeof(GameObject);
				default: return typeof(TextAsset);
			}
		}

		byte[] Entry(string assetName)
		{
			foreach ((string n, byte[] data) in m_entries)
			{
				string file = n.Substring(n.LastIndexOf('/') + 1);
				if (string.Equals(file, assetName, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(file), assetName, StringComparison.OrdinalIgnoreCase))
					return data;
			}
			return null;
		}

		// Without a type: an entry of that name is a TextAsset; a missing one a placeholder object.
		public Object Load(string name) { return Load(name, null); }

		public Object Load(string name, Type type)
		{
			string key = (type == null ? "" : type.FullName) + ":" + name;
			if (m_loaded.TryGetValue(key, out Object o) && o)
				return o;
			byte[] data = Entry(name);
			if (type == typeof(TextAsset) || (type == null && data != null))
				o = data == null ? null : new TextAsset { name = name, m_bytes = data };
			else
				o = Blank(name, type ?? typeof(GameObject));
			if (o is GameObject go && data != null)
				foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
				{
					string[] parts = line.Trim().Split('|');
					if (parts[0].Length == 0)
						continue;
					Transform child = parts[0] == "." ? go.transform : go.transform.Find(parts[0]);
					for (int i = 1; i < parts.Length; i++)
						SetMember(child.gameObject, parts[i]);
				}
			if (o != null)
				m_loaded[key] = o;
			return o;
		}

		// "Type.member=value" on the component of that type (made if missing); "Type" alone adds the component.
		static void SetMember(GameObject go, string assignment)
		{
			int eq = assignment.IndexOf('='), dot = eq < 0 ? -1 : assignment.LastIndexOf('.', eq);
			if (eq < 0)
			{
				Type added = FindType(assignment);
				if (added == null || go.GetComponent(added) == null)
					Debug.LogError("prefab " + go.name + ": cannot add " + assignment);
				return;
			}
			string typeName = assignment.Substring(0, dot), member = assignment.Substring(dot + 1, eq - dot - 1), value = assignment.Substring(eq + 1);
			Type type = FindType(typeName);
			Component c = type == null ? null : go.GetComponent(type);
			PropertyInfo prop = type == null ? null : type.GetProperty(member);
			FieldInfo field = type == null ? null : type.GetField(member);
			Type valueType = prop != null ? prop.PropertyType : field != null ? field.FieldType : null;
			if (c == null || valueType == null)
			{
				Debug.LogError("prefab " + go.name + ": cannot set " + assignment);
				return;
			}
			object v;
			if (value == "@")
				v = go.GetComponent(valueType);
			else if (value.StartsWith("@"))
			{
				// One asset for every reference to the same file, as the editor's references share it.
				string path = Application.streamingAssetsPath + "/" + value.Substring(1);
				AssetBundle bundle;
				if (!s_referenced.TryGetValue(path, out bundle) || !bundle)
					s_referenced[path] = bundle = CreateFromFile(path);
				v = bundle == null ? null : ((GameObject)bundle.mainAsset).GetComponent(valueType);
			}
			else
				v = Convert.ChangeType(value, valueType, System.Globalization.CultureInfo.InvariantCulture);
			if (prop != null)
				prop.SetValue(c, v);
			else
				field.SetValue(c, v);
		}

		// The bundles that prefab members refer to ("@file.bundle"), by path.
		static readonly Dictionary<string, AssetBundle> s_referenced = new Dictionary<string, AssetBundle>();

		static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null)
					return t;
			}
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in m_loaded.Values)
					DestroyImmediate(o);
			m_loaded.Clear();
			m_destroyed = true;
		}

		// A blank asset of the asked type: a placeholder GameObject (a prefab, outside the scene) or a new
		// object of that type, made with its plainest constructor.
		internal static Object Blank(string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject))
				return GameObject.Placeholder(name, null);
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
				return null;
			Object o = null;
			ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Array.Sort(ctors, (a, b) => a.GetParameters().Length - b.GetParameters().Length);
			foreach (ConstructorInfo c in ctors)
			{
				ParameterInfo[] ps = c.GetParameters();
				object[] args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
				try
				{
					o = (Object)c.Invoke(args);
					break;
				}
				catch (TargetInvocationException)
				{
				}
			}
			o = o ?? (Object)RuntimeHelpers.GetUninitializedObject(type);
			o.name = name;
			return o;
		}
	}
}
