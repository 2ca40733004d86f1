using System;
using UnityEngine;

/// <summary>
/// Shared waits for coroutines, the game clock and the curtain that blocks taps during a cloud
/// call.
/// </summary>
public class TimeManager : MonoSingleton<TimeManager>
{
	[SerializeField]
	GameObject NetworkCurtain;

	// 코루틴에서 매번 new 하지 않도록 보관.
	public WaitForSeconds Wait01Sec = new WaitForSeconds(0.01f);
	public WaitForSeconds Wait1Sec = new WaitForSeconds(1.0f);
	public WaitForSeconds Wait2Sec = new WaitForSeconds(2.0f);
	public WaitForSeconds Wait5Sec = new WaitForSeconds(5.0f);
	public WaitForSeconds Wait10Sec = new WaitForSeconds(10.0f);
	public WaitForSeconds Wait12Sec = new WaitForSeconds(12.0f);
	public WaitForSeconds Wait5Min = new WaitForSeconds(300.0f);

	/// <summary>
	/// The clock at startup, less the real time already run then.
	/// </summary>
	DateTime m_StartTime = DateTime.Now;

	public DateTime GetRealTime
	{
		get { return m_StartTime.AddSeconds(Time.realtimeSinceStartup); }
	}

	public override void Init()
	{
		base.Init();

		// 시계는 시작할 때 한번만 읽는다.
		m_StartTime = DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);

		// 막은 클라우드 통신 중에만 켠다.
		NetworkCheckCurtain(false);
	}

	public void NetworkCheckCurtain(bool _on)
	{
		NetworkCurtain.SetActive(_on);
	}
}
