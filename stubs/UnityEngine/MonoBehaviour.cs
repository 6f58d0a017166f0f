// Stand-in for Unity's MonoBehaviour and coroutine types (UnityEngine), for running the game's scripts outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Anything a coroutine may yield to wait on (WWW, requests): it resumes once keepWaiting is false.
	internal interface IYieldWait
	{
		bool keepWaiting { get; }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_name;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal object m_wait;     // what the top enumerator yielded
		internal float m_resumeTime;
		internal int m_readyFrame;

		// Runs until the next yield that waits, or the end.
		internal void Step()
		{
			while (!m_done && m_stack.Count > 0)
			{
				IEnumerator e = m_stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					m_done = true;
					break;
				}
				if (m_done)
					return;
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator sub)
				{
					m_stack.Push(sub);
					continue;
				}
				if (y is Coroutine c && c.m_done)
					continue;
				m_wait = y;
				m_readyFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w)
					m_resumeTime = Time.time + w.m_seconds;
				if (y is WaitForEndOfFrame)
					m_readyFrame = Time.frameCount;
				return;
			}
			m_done = true;
			// Coroutines waiting on this one go on at once.
			foreach (Coroutine w in PlayerLoop.s_coroutines.ToArray())
				if (w.m_wait == this && !w.m_done)
				{
					w.m_wait = null;
					w.Step();
				}
		}

		internal bool Ready(bool endOfFrame)
		{
			if (m_done || (m_wait is WaitForEndOfFrame) != endOfFrame || Time.frameCount < m_readyFrame)
				return false;
			if (m_wait is WaitForSeconds)
				return Time.time >= m_resumeTime;
			if (m_wait is Coroutine c)
				return c.m_done;
			if (m_wait is IYieldWait w)
				return !w.keepWaiting;
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_onEnabled, m_started, m_startQueued;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }

		Coroutine StartByName(string methodName, object value, bool withValue)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value, withValue);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)Messages.Invoke(this, m, value);
			return e == null ? null : StartCoroutine(e, methodName);
		}

		internal Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			if (m_gameObject == null || !m_gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = this, m_name = name };
			c.m_stack.Push(routine);
			PlayerLoop.s_coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in PlayerLoop.s_coroutines)
				if (c.m_owner == (object)this && c.m_name == methodName)
					c.m_done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in PlayerLoop.s_coroutines)
				if (c.m_owner == (object)this)
					c.m_done = true;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			PlayerLoop.s_invokes.Add(new PlayerLoop.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { PlayerLoop.s_invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { PlayerLoop.s_invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return PlayerLoop.s_invokes.Exists(i => i.owner == (object)this && i.name == methodName); }
	}

	// Finds and calls script methods by name, as Unity's messages do (any access level, in the class or its bases).
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] All(Type type, string name)
		{
			if (!s_cache.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
							list.Add(m);
				s_cache[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// A method taking the value (when one is given and it fits), else one taking nothing.
		internal static MethodInfo Find(Type type, string name, object value, bool withValue)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in All(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
					none = none ?? m;
				else if (withValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					one = one ?? m;
			}
			return value == null ? none ?? one : one ?? none;
		}

		internal static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
				return null;
			}
		}

		// Calls a message on a script; an IEnumerator result runs as a coroutine. False when there is no such method.
		internal static bool Call(MonoBehaviour b, string name, object value = null, bool withValue = false)
		{
			MethodInfo m = Find(b.GetType(), name, value, withValue);
			if (m == null)
				return false;
			object r = Invoke(b, m, value);
			// Any message whose method returns IEnumerator is started as a coroutine here, Update
			// included. Unity allows that form only for some messages, such as Start, and gives a
			// script error for an Update declared as a coroutine.
			if (r is IEnumerator e)
				b.StartCoroutine(e, null);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour b && !b.m_destroyed)
					any |= Call(b, name, value, true);
			return any;
		}
	}
}
