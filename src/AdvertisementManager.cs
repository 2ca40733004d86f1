using System;
using UnityEngine;

/// <summary>
/// Rewarded ads. The callback gets true when the ad played to the end, false when none was ready.
/// </summary>
public class AdvertisementManager : MonoSingleton<AdvertisementManager>
{
	public bool IsPreparedAD()
	{
		return AdService.IsReady();
	}

	public void RequestAD(Action<bool> _finished)
	{
		if (!IsPreparedAD())
		{
			if (null != _finished)
				_finished(false);
			return;
		}

		// 광고 재생은 이 오브젝트의 코루틴으로 게임 시간을 따른다
		AdService.Show(this, _finished);
	}
}
