// Stand-in for Unity's player loop (EngineLoop is the host's handle on it), Time, Screen, Application and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static List<GameObject> Roots = new List<GameObject>();
		public static TextWriter Out = Console.Out;
		public static event Action OnReset;

		internal static List<Object> s_Destroy = new List<Object>();
		internal static List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		internal static double s_Time;
		internal static float s_Delta;
		internal static int s_FrameCount;
		static bool s_SceneLoaded;

		// destroys everything at once, with no callbacks, and starts a new session on that data folder
		public static void Reset(string persistentDataPath)
		{
			if (s_SceneLoaded) SceneManager.RaiseUnloaded();
			foreach (GameObject go in Roots) Kill(go);
			Roots.Clear();
			s_Destroy.Clear();
			s_Live.Clear();
			s_Coroutines.Clear();
			s_Resources.Clear();
			s_Time = 0;
			s_Delta = 0;
			s_FrameCount = 0;
			s_SceneLoaded = false;
			Application.s_DataPath = persistentDataPath;
			PlayerPrefs.Load();
			OnReset?.Invoke();
		}

		public static void RegisterResource(string path, Object asset) { s_Resources[path] = asset; }

		public static void Frame(float dt)
		{
			s_FrameCount++;
			s_Time += dt;
			s_Delta = dt;
			if (!s_SceneLoaded)
			{
				s_SceneLoaded = true;
				SceneManager.RaiseLoaded();
			}
			MonoBehaviour[] live = s_Live.ToArray();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.m_Live || mb.m_Started) continue;
				mb.m_Started = true;
				if (Invoke(mb, mb.m_Msgs.Start, null) is IEnumerator routine) StartCoroutine(mb, routine);
			}
			foreach (MonoBehaviour mb in live)
				if (mb.m_Live && mb.m_Started) Invoke(mb, mb.m_Msgs.Update, null);
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Frame >= s_FrameCount) continue;
				bool ready = c.m_WaitFor != null ? c.m_WaitFor.m_Done : c.m_WakeTime < 0 || s_Time + 1e-6 >= c.m_WakeTime;
				if (ready) Step(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			while (s_Destroy.Count > 0)
			{
				Object[] list = s_Destroy.ToArray();
				s_Destroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		// OnApplicationQuit to every script of the active objects
		public static void Quit()
		{
			// Only OnApplicationQuit is sent, to scripts on active objects whether they are
			// enabled or not. Unity goes on to tear the scene down with OnDisable and OnDestroy,
			// which never happens here.
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Roots.ToArray()) Collect(go, list, false);
			foreach (MonoBehaviour mb in list)
				if (!mb.m_Dead) Invoke(mb, Msgs(mb).OnApplicationQuit, null);
		}

		#region life cycle
		internal sealed class Messages
		{
			public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationQuit;
		}

		static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();

		static Messages Msgs(MonoBehaviour mb)
		{
			if (mb.m_Msgs != null) return mb.m_Msgs;
			Type t = mb.GetType();
			if (!s_Messages.TryGetValue(t, out Messages m))
			{
				m = new Messages();
				foreach (FieldInfo f in typeof(Messages).GetFields())
					f.SetValue(m, FindMethod(t, f.Name, null));
				s_Messages[t] = m;
			}
			return mb.m_Msgs = m;
		}

		// the most derived method of that name, public or private, with no parameter or one that takes the value
		internal static MethodInfo FindMethod(Type t, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				}
			return null;
		}

		// a script's exception is printed and the loop goes on, as in Unity
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Out.WriteLine(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Collect(GameObject go, List<MonoBehaviour> list, bool includeInactive)
		{
			if (!includeInactive && !go.m_Active) return;
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour mb) list.Add(mb);
			foreach (Transform child in go.transform.m_Children)
				Collect(child.m_GameObject, list, includeInactive);
		}

		internal static void Refresh(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			Collect(go, list, true);
			Refresh(list);
		}

		// brings each script's state in line with its object: Awake when first active, then OnEnable / OnDisable
		internal static void Refresh(List<MonoBehaviour> list)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_Dead) continue;
				Messages m = Msgs(mb);
				if (!mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
				{
					mb.m_Awoken = true;
					Invoke(mb, m.Awake, null);
				}
				bool active = !mb.m_Dead && mb.m_GameObject.activeInHierarchy;
				bool want = active && mb.m_Enabled;
				if (want && !mb.m_Live)
				{
					mb.m_Live = true;
					s_Live.Add(mb);
					Invoke(mb, m.OnEnable, null);
				}
				else if (!want && mb.m_Live)
				{
					mb.m_Live = false;
					s_Live.Remove(mb);
					Invoke(mb, m.OnDisable, null);
				}
				if (!active) StopCoroutines(mb);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Dead) return;
			if (o is GameObject go)
			{
				var list = new List<MonoBehaviour>();
				Collect(go, list, true);
				foreach (MonoBehaviour mb in list)
					if (mb.m_Live)
					{
						mb.m_Live = false;
						s_Live.Remove(mb);
						Invoke(mb, Msgs(mb).OnDisable, null);
					}
				foreach (MonoBehaviour mb in list)
					if (mb.m_Awoken && !mb.m_Dead) Invoke(mb, Msgs(mb).OnDestroy, null);
				Transform p = go.transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.transform);
				else Roots.Remove(go);
				Kill(go);
			}
			else if (o is MonoBehaviour mb)
			{
				if (mb.m_Live)
				{
					mb.m_Live = false;
					s_Live.Remove(mb);
					Invoke(mb, Msgs(mb).OnDisable, null);
				}
				if (mb.m_Awoken) Invoke(mb, Msgs(mb).OnDestroy, null);
				StopCoroutines(mb);
				mb.m_GameObject.m_Components.Remove(mb);
				mb.m_Dead = true;
			}
			else if (o is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				c.m_GameObject.m_Components.Remove(c);
				c.m_Dead = true;
			}
			else o.m_Dead = true;
		}

		static void Kill(GameObject go)
		{
			go.m_Dead = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Dead = true;
				if (c is MonoBehaviour mb)
				{
					if (mb.m_Live) s_Live.Remove(mb);
					mb.m_Live = false;
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.m_Children) Kill(child.m_GameObject);
		}
		#endregion

		#region coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (mb.m_Dead || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = mb };
			c.m_Stack.Push(routine);
			mb.m_Coroutines.Add(c);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.m_Coroutines) c.m_Done = true;
			mb.m_Coroutines.Clear();
		}

		// runs the coroutine up to its next wait
		static void Step(Coroutine c)
		{
			c.m_WaitFor = null;
			c.m_WakeTime = -1;
			c.m_Frame = s_FrameCount;
			while (c.m_Stack.Count > 0)
			{
				IEnumerator e = c.m_Stack.Peek();
				bool more;
				try
				{
					more = e.MoveNext();
				}
				catch (Exception ex)
				{
					Out.WriteLine(ex.ToString());
					more = false;
					c.m_Stack.Clear();
				}
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.TryPop(out _);
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.m_Done) continue;
					c.m_WaitFor = other;
				}
				else if (y is WaitForSeconds w)
					c.m_WakeTime = s_Time + w.m_Seconds;
				// Any other yielded value, null included, waits exactly one frame. Unlike Unity,
				// WaitForEndOfFrame, WaitForFixedUpdate and an AsyncOperation get no timing of
				// their own.
				return;
			}
			c.m_Done = true;
			c.m_Owner.m_Coroutines.Remove(c);
			// a coroutine that waits for this one goes on in the same frame
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (w.m_WaitFor == c && !w.m_Done) Step(w);
		}
		#endregion

		#region Instantiate
		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).m_GameObject;
				var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				GameObject root = CloneTree(src, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map, 0);
				root.m_Name = src.m_Name + "(Clone)";
				// The clone is always made active here, while Unity's Instantiate keeps the
				// original's active state. A clone of an inactive prefab can therefore wake and
				// enable here where Unity's would stay inactive.
				root.m_Active = true;
				if (parent != null) root.transform.SetParent(parent, false);
				else Roots.Add(root);
				if (root.activeInHierarchy) Refresh(root);
				return map[original];
			}
			Object copy = original.ShallowCopy();
			copy.m_Name = original.m_Name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Name, false) { m_Active = src.m_Active };
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				// a new instance, so that the field initialisers run
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
			{
				Transform ct = CloneTree(child.m_GameObject, map).transform;
				ct.m_Parent = t;
				t.m_Children.Add(ct);
			}
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		// Unity's serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], of a type Unity keeps
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out List<FieldInfo> list)) return list;
			list = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						list.Add(f);
			return s_Fields[type] = list;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !(t.Namespace ?? "").StartsWith("System");
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		// references into the cloned tree go to the clones; serializable classes are copied deeply
		static object CopyValue(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
			if (v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Type et = t.GetElementType();
				Array na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth), i);
				return na;
			}
			if (v is IList l)
			{
				Type et = t.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object x in l) nl.Add(CopyValue(x, et, map, depth));
				return nl;
			}
			if (depth >= 10) return null;
			object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			ConstructorInfo ctor = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (ctor != null) ctor.Invoke(n, null);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
		#endregion
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is the dt given to the last Frame, with no time scale and no maximumDeltaTime
		/// cap as in Unity. realtimeSinceStartup is the sum of those dts, game time rather than the
		/// wall clock Unity reports, so a real pause between frames never shows in it.
		/// </summary>
		public static float deltaTime => EngineLoop.s_Delta;
		public static float realtimeSinceStartup => (float)EngineLoop.s_Time;
	}

	public static class Screen
	{
		/// <summary>
		/// In Unity, width and height are read-only and report the actual window. Here they are
		/// plain settable values that start at 720 by 1280.
		/// </summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class Application
	{
		internal static string s_DataPath = "";
		/// <summary>
		/// A fixed string here; Unity returns the version set in the build's player settings.
		/// </summary>
		public static string version => "1.0";
		public static string persistentDataPath => s_DataPath;

		// opens nothing
		public static void OpenURL(string url) { EngineLoop.Out.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to EngineLoop.Out as text only, without the stack trace and log type Unity
		/// records. Warnings and errors are told apart only by their prefix.
		/// </summary>
		public static void Log(object message) { EngineLoop.Out.WriteLine(message); }
		public static void LogWarning(object message) { EngineLoop.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { EngineLoop.Out.WriteLine("Error: " + message); }
	}
}
