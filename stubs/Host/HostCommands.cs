// Part of the stand-in for the platform host ("monitor"): the text form of the packages that the host stand-in sends and prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

public static class HostCommands
{
	// "send <main> <sub> <field>..." as a package. Fields, little-endian: u8 i8 u16 i16 u32 i32 u64 i64 f32 f64 (e.g. i32:-3, u16:0x10),
	// strN:text (GB2312 in N bytes, NUL-padded, as MemoryUtil.readString reads it), str:text (GB2312, no padding),
	// utf8N:text (UTF-8 in N bytes), bytes:0a0b (raw). Text with spaces goes in double quotes: str32:"a b".
	public static IPCPackageWritter BuildPackage(string line)
	{
		List<string> t = Tokenize(line);
		if (t.Count < 3 || t[0] != "send")
		{
			throw new FormatException("expected: send <main> <sub> <field>...");
		}
		IPCPackageWritter pkg = new IPCPackageWritter((ushort)Integer(t[1], 0, ushort.MaxValue), (ushort)Integer(t[2], 0, ushort.MaxValue));
		for (int i = 3; i < t.Count; ++i)
		{
			WriteField(pkg.writer, t[i]);
		}
		return pkg;
	}

	public static void WriteField(BinaryWriter w, string field)
	{
		int colon = field.IndexOf(':');
		if (colon < 0)
		{
			throw new FormatException("field without a type: " + field);
		}
		string type = field.Substring(0, colon);
		string v = field.Substring(colon + 1);
		switch (type)
		{
			case "u8": w.Write((byte)Integer(v, byte.MinValue, byte.MaxValue)); return;
			case "i8": w.Write((sbyte)Integer(v, sbyte.MinValue, sbyte.MaxValue)); return;
			case "u16": w.Write((ushort)Integer(v, ushort.MinValue, ushort.MaxValue)); return;
			case "i16": w.Write((short)Integer(v, short.MinValue, short.MaxValue)); return;
			case "u32": w.Write((uint)Integer(v, uint.MinValue, uint.MaxValue)); return;
			case "i32": w.Write((int)Integer(v, int.MinValue, int.MaxValue)); return;
			case "i64": w.Write(Integer(v, long.MinValue, long.MaxValue)); return;
			case "u64": w.Write(v.StartsWith("0x") ? ulong.Parse(v.Substring(2), NumberStyles.HexNumber) : ulong.Parse(v, CultureInfo.InvariantCulture)); return;
			case "f32": w.Write(float.Parse(v, CultureInfo.InvariantCulture)); return;
			case "f64": w.Write(double.Parse(v, CultureInfo.InvariantCulture)); return;
			case "str": w.Write(MemoryUtil.gb2312encoding.GetBytes(v)); return;
			case "bytes": w.Write(Convert.FromHexString(v)); return;
		}
		if (type.StartsWith("str") && int.TryParse(type.Substring(3), out int n) && n > 0)
		{
			MemoryUtil.writeString(w, v, n);
			return;
		}
		if (type.StartsWith("utf8") && int.TryParse(type.Substring(4), out n) && n > 0)
		{
			byte[] b = Encoding.UTF8.GetBytes(v);
			if (b.Length > n)
			{
				throw new FormatException("text longer than " + n + " bytes: " + field);
			}
			w.Write(b);
			w.Write(new byte[n - b.Length]);
			return;
		}
		throw new FormatException("unknown field type: " + field);
	}

	// Decimal or 0x hex, checked against the field's range.
	public static long Integer(string s, long min, long max)
	{
		long v = s.StartsWith("0x") ? long.Parse(s.Substring(2), NumberStyles.HexNumber) : long.Parse(s, CultureInfo.InvariantCulture);
		if (v < min || v > max)
		{
			throw new FormatException(s + " is out of range " + min + ".." + max);
		}
		return v;
	}

	// Splits on white space; double quotes group (and are dropped).
	public static List<string> Tokenize(string line)
	{
		List<string> list = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line)
		{
			if (c == '"')
			{
				quoted = !quoted;
				any = true;
			}
			else if (!quoted && char.IsWhiteSpace(c))
			{
				if (any)
				{
					list.Add(sb.ToString());
				}
				sb.Clear();
				any = false;
			}
			else
			{
				sb.Append(c);
				any = true;
			}
		}
		if (any)
		{
			list.Add(sb.ToString());
		}
		return list;
	}

	// The package's body (after main and sub).
	public static byte[] Body(IPCPackageReader pkg)
	{
		byte[] all = ((MemoryStream)pkg.reader.BaseStream).ToArray();
		return all.AsSpan(4).ToArray();
	}

	// "recv <main> <sub> <hex of the body>".
	public static string Format(IPCPackageReader pkg)
	{
		string hex = Convert.ToHexStringLower(Body(pkg));
		return "recv " + pkg.mainCmd + " " + pkg.subCmd + (hex.Length > 0 ? " " + hex : "");
	}
}
