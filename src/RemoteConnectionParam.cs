using System;
using System.Collections.Generic;

/// <summary>
/// Named settings of a remote connection; a value is a string, a number or a nested RemoteConnectionParam.
/// </summary>
public class RemoteConnectionParam
{
	private readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

	public void addParam(string key, object value)
	{
		m_params[key] = value;
	}

	public object getParam(string key)
	{
		object value;
		m_params.TryGetValue(key, out value);
		return value;
	}

	public string getString(string key)
	{
		object value = getParam(key);
		return value == null ? null : value.ToString();
	}

	public int getInt(string key, int defaultValue = 0)
	{
		object value = getParam(key);
		return value == null ? defaultValue : Convert.ToInt32(value);
	}

	public bool getBool(string key)
	{
		object value = getParam(key);
		return value != null && Convert.ToBoolean(value);
	}

	public RemoteConnectionParam getChild(string key)
	{
		return getParam(key) as RemoteConnectionParam;
	}
}
