// Stand-in for Unity's player loop (stand-in-only API): holds the scene and runs frames of simulated time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float due, rate;
		}

		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<Invocation> s_invokes = new List<Invocation>();
		static List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		static List<(Object obj, float time)> s_destroyQueue = new List<(Object, float)>();
		static HashSet<Object> s_dying = new HashSet<Object>(ReferenceEqualityComparer.Instance);

		public static bool quitRequested;
		public static event Action BeforeGUI;
		public static event Action ResetStatics;   // other stand-in parts clear their state here

		// Where Debug output goes (standard output unless set).
		public static TextWriter Log;

		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				foreach (GameObject go in s_objects.ToArray())
					if (go.m_transform.m_parent == null && go.inScene)
						yield return go;
			}
		}

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in s_objects.ToArray())
					if (go.inScene)
						yield return go;
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				RunFrame();
		}

		/// <summary>
		/// This loop sends no FixedUpdate and runs no physics step, unlike Unity, which calls
		/// FixedUpdate on its fixed time step.
		/// </summary>
		public static void RunFrame()
		{
			Time.Advance();
			RunStarts();
			CallAll("Update");
			RunInvokes();
			RunCoroutines(false);
			CallAll("LateUpdate");
			ProcessDestroys();
			BeforeGUI?.Invoke();
			PostRender();
			// Each script gets OnGUI once per frame here, while Unity may call it several times a
			// frame, once per GUI event such as layout and repaint.
			CallAll("OnGUI");
			RunCoroutines(true);
			ProcessDestroys();
			Application.EndFrame();
			Input.EndFrame();
		}

		// Clears the scene, time, input and queues (for tests).
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			s_objects.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingStart.Clear();
			s_destroyQueue.Clear();
			s_dying.Clear();
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			ResetStatics?.Invoke();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.live)
					foreach (Component c in go.m_components)
						if (c is MonoBehaviour b && b.m_onEnabled && b.m_started)
							list.Add(b);
			return list;
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.m_onEnabled && !b.m_destroyed)
					Messages.Call(b, message);
		}

		// The cameras have drawn: OnPostRender to the behaviours on each camera's object.
		static void PostRender()
		{
			// Every script on an object holding a Camera gets OnPostRender, even when that Camera
			// is disabled. In Unity a disabled camera does not render, so its scripts get none.
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.m_onEnabled && !b.m_destroyed && b.gameObject.m_components.Exists(c => c is Camera))
					Messages.Call(b, "OnPostRender");
		}

		static void RunStarts()
		{
			while (s_pendingStart.Count > 0)
			{
				MonoBehaviour[] batch = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (MonoBehaviour b in batch)
				{
					if (b.m_destroyed || b.m_started)
						continue;
					if (!b.m_onEnabled)
					{
						s_pendingStart.Add(b);   // runs once it is enabled again
						continue;
					}
					b.m_started = true;
					Messages.Call(b, "Start");
				}
				if (s_pendingStart.TrueForAll(b => !b.m_onEnabled))
					break;
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(inv) || Time.time < inv.due)
					continue;
				if (inv.owner.m_destroyed)
				{
					s_invokes.Remove(inv);
					continue;
				}
				if (inv.rate > 0f)
					inv.due += inv.rate;
				else
					s_invokes.Remove(inv);
				if (!Messages.Call(inv.owner, inv.name))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.Ready(endOfFrame))
					c.Step();
			s_coroutines.RemoveAll(c => c.m_done);
		}

		// Brings a script's Awake / OnEnable / OnDisable up to date with its object's state.
		internal static void Refresh(Component c)
		{
			if (!(c is MonoBehaviour b) || b.m_destroyed || s_dying.Contains(b))
				return;
			GameObject go = b.m_gameObject;
			if (go.live && !b.m_awoken)
			{
				b.m_awoken = true;
				Messages.Call(b, "Awake");
			}
			bool want = go.live && b.enabled && !b.m_destroyed && !s_dying.Contains(b);
			if (want && !b.m_onEnabled)
			{
				b.m_onEnabled = true;
				if (!b.m_started && !b.m_startQueued)
				{
					b.m_startQueued = true;
					s_pendingStart.Add(b);
				}
				Messages.Call(b, "OnEnable");
			}
			else if (!want && b.m_onEnabled)
			{
				b.m_onEnabled = false;
				Messages.Call(b, "OnDisable");
			}
			if (!go.live)
				b.StopAllCoroutines();
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				Refresh(c);
			foreach (Transform t in go.m_transform.m_children.ToArray())
				RefreshTree(t.m_gameObject);
		}

		internal static List<Object> SceneObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.live)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c))
						list.Add(c);
			}
			return list;
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			s_destroyQueue.Add((obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				if (s_destroyQueue[i].time > Time.time)
					continue;
				Object obj = s_destroyQueue[i].obj;
				s_destroyQueue.RemoveAt(i--);
				if (Object.Alive(obj))
					DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!s_dying.Add(obj))
				return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						Dispose(c);
				go.m_transform.SetParentRaw(null);
				foreach (GameObject g in tree)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components)
						c.m_destroyed = true;
					s_objects.Remove(g);
					s_dying.Remove(g);
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component comp)
			{
				Dispose(comp);
				comp.m_destroyed = true;
				comp.m_gameObject?.m_components.Remove(comp);
			}
			else
			{
				obj.m_destroyed = true;
			}
			s_dying.Remove(obj);
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform t in go.m_transform.m_children.ToArray())
				Collect(t.m_gameObject, tree);
		}

		// OnDisable and OnDestroy, as a script leaves the scene.
		static void Dispose(Component c)
		{
			if (!(c is MonoBehaviour b) || b.m_destroyed)
				return;
			s_dying.Add(b);
			if (b.m_onEnabled)
			{
				b.m_onEnabled = false;
				Messages.Call(b, "OnDisable");
			}
			if (b.m_awoken)
				Messages.Call(b, "OnDestroy");
			b.StopAllCoroutines();
			b.CancelInvoke();
			s_dying.Remove(b);
		}
	}
}
