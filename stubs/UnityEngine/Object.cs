// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		internal bool m_Dead;

		public string name
		{
			get { return this is Component c ? c.gameObject.m_Name : m_Name; }
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		internal static bool IsNull(Object o) => (object)o == null || o.m_Dead;

		// a destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		// takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) EngineLoop.s_Destroy.Add(obj);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineLoop.Clone(original, parent);
		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineLoop.Roots.ToArray())
			{
				T found = go.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		readonly Transform m_Transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool root)
		{
			m_Name = name;
			m_Transform = new Transform { m_GameObject = this };
			m_Components.Add(m_Transform);
			if (root) EngineLoop.Roots.Add(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Transform p = m_Transform.m_Parent;
			if (p == null || p.gameObject.activeInHierarchy) EngineLoop.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Refresh(new List<MonoBehaviour> { mb });
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default;
			T t = GetComponent<T>();
			if (t != null) return t;
			foreach (Transform child in m_Transform.m_Children)
			{
				t = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
				if (t != null) return t;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (c is T t) list.Add(t);
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.Collect(list, includeInactive);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// parent's position plus the local one (rotation and scale are not applied)
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount => m_Children.Count;
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) => m_Children[index];


		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			Vector3 world = position;
			bool wasActive = m_GameObject.activeInHierarchy;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			else EngineLoop.Roots.Remove(m_GameObject);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else EngineLoop.Roots.Add(m_GameObject);
			if (worldPositionStays) position = world;
			if (wasActive != m_GameObject.activeInHierarchy) EngineLoop.Refresh(m_GameObject);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && m_GameObject.activeInHierarchy) EngineLoop.Refresh(new List<MonoBehaviour> { mb });
			}
		}

		public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Live, m_Started;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal EngineLoop.Messages m_Msgs;

		// the first step runs at once, as in Unity
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
		public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_Frame;
		internal double m_WakeTime = -1;
		internal Coroutine m_WaitFor;
	}

	// may be yielded again and again: the wake time is kept by the coroutine
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
