// Stand-in for the rewarded-video ad SDK: no network, an ad "plays" for two seconds of game time.
using System;
using System.Collections;
using UnityEngine;

public static class AdService
{
	// --ads off sets false
	public static bool Available = true;

	static bool s_Showing;

	static AdService()
	{
		EngineLoop.OnReset += () => s_Showing = false;
	}

	public static bool IsReady()
	{
		return Available && !s_Showing;
	}

	// the host runs the wait, so it counts in game time
	public static void Show(MonoBehaviour _host, Action<bool> _finished)
	{
		s_Showing = true;
		_host.StartCoroutine(Play(_finished));
	}

	static IEnumerator Play(Action<bool> _finished)
	{
		EngineLoop.Out.WriteLine("Ad: showing a video ad (2 s)");
		yield return new WaitForSeconds(2f);
		s_Showing = false;
		EngineLoop.Out.WriteLine("Ad: finished");
		if (null != _finished)
			_finished(true);
	}
}
