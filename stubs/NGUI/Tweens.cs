// Stand-in for NGUI's tweeners: UITweener and the position, scale, rotation and alpha tweens.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float m_factor;
	bool m_started;

	public void ResetToBeginning()
	{
		m_started = false;
		m_factor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		if (!enabled)
		{
			enabled = true;
			m_started = false;
		}
		Update();
	}

	public void AddOnFinished(EventDelegate.Callback _callback, bool _oneShot)
	{
		EventDelegate.Add(onFinished, _callback, _oneShot);
	}

	public void SetOnFinished(EventDelegate.Callback _callback)
	{
		EventDelegate.Set(onFinished, _callback);
	}

	// 시작하는 첫 Update 는 시간을 더하지 않는다 (NGUI 와 같음).
	void Update()
	{
		float dt = m_started ? Time.deltaTime : 0f;
		m_started = true;
		m_factor = duration > 0f ? m_factor + dt / duration : 1f;
		if (m_factor < 1f || (dt == 0f && duration > 0f))
		{
			Sample(System.Math.Min(m_factor, 1f));
			return;
		}
		m_factor = 1f;
		Sample(1f);
		enabled = false;
		// Callbacks added while these run go to the fresh list; the lasting ones are put back after.
		List<EventDelegate> done = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(done);
		foreach (EventDelegate ed in done)
		{
			if (!onFinished.Contains(ed)) onFinished.Add(ed);
		}
	}

	protected abstract void Sample(float _factor);

	protected static Vector3 Lerp(Vector3 _from, Vector3 _to, float _f)
	{
		return _from + (_to - _from) * _f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float _factor)
	{
		transform.localPosition = Lerp(from, to, _factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float _factor)
	{
		transform.localScale = Lerp(from, to, _factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float _factor)
	{
		transform.localRotation = Quaternion.Euler(Lerp(from, to, _factor));
	}
}

// Fades the UIWidget or UIPanel on its own object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect.alpha : 1f;
		}
		set
		{
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
		}
	}

	protected override void Sample(float _factor)
	{
		value = from + (to - from) * _factor;
	}
}
