// Stand-in for NGUI's EventDelegate: a callback, or a target script and a method name that Instantiate can move.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public bool oneShot;

	// 람다처럼 스크립트 메서드가 아닌 콜백은 여기만 둔다 (복제되지 않음).
	Callback mCachedCallback;

	public EventDelegate(Callback _call)
	{
		mCachedCallback = _call;
		mTarget = _call.Target as MonoBehaviour;
		mMethodName = mTarget != null ? _call.Method.Name : null;
	}

	public EventDelegate(MonoBehaviour _target, string _methodName)
	{
		mTarget = _target;
		mMethodName = _methodName;
	}

	public bool Execute()
	{
		// A clone has no cached callback: its (remapped) target and method name are used instead.
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(mTarget, null);
				return true;
			}
		}
		return false;
	}

	// Runs every delegate in order and drops the one-shot ones.
	public static void Execute(List<EventDelegate> _list)
	{
		if (_list == null) return;
		for (int i = 0; i < _list.Count; )
		{
			EventDelegate ed = _list[i];
			ed.Execute();
			if (ed.oneShot && i < _list.Count && _list[i] == ed) _list.RemoveAt(i);
			else ++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> _list, Callback _callback, bool _oneShot = false)
	{
		foreach (EventDelegate ed in _list)
		{
			if (ed.mCachedCallback != null && ed.mCachedCallback.Equals(_callback)) return ed;
		}
		EventDelegate added = new EventDelegate(_callback);
		added.oneShot = _oneShot;
		_list.Add(added);
		return added;
	}

	public static void Set(List<EventDelegate> _list, Callback _callback)
	{
		_list.Clear();
		_list.Add(new EventDelegate(_callback));
	}
}
