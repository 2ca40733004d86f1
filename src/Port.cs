/*
 * Shows the island's port, with an image tier based on ground count, and a timed reward whose
 * ready marker turns on once the waiting time has passed. Refresh loads the last reward time saved
 * for the current island, sets the marker and starts a polling loop that checks every 10 seconds
 * and stops once the marker is on. Claiming through the popup saves the new time, updates the
 * marker and restarts the loop.
 */
using UnityEngine;
using System;
using System.Collections;

public class Port : MonoBehaviour
{
	[SerializeField] GameObject ReadyObj;
	[SerializeField] GameObject[] PortImg;

	/// <summary>
	/// MinValue means no reward has been claimed yet, and CanReward treats that as ready.
	/// </summary>
	DateTime m_RewardTime = DateTime.MinValue;

	public DateTime LastRewardTime
	{
		get
		{
			return m_RewardTime;
		}
	}

	void Start()
	{
		CheckPortUpgrade();

		Refresh();
	}

	public void Refresh()
	{
		MonoSingleton<LocalDataManager>.instance.Island_PortRewardTime_Get(MonoSingleton<GameManager>.instance.IslandMgr.IslandType, ref m_RewardTime);
        
		ReadyObj.SetActive(CanReward());
        StartCoroutine(CheckRewardTime());
	}

    IEnumerator CheckRewardTime()
    {
        yield return null;

        // Polls every 10 seconds only while the marker is hidden; the loop ends as soon as the
        // marker is shown.
        while(false == ReadyObj.activeSelf)
        {
            if (CanReward())
            {
                ReadyObj.SetActive(true);
            }
            
            yield return MonoSingleton<TimeManager>.instance.Wait10Sec;
        }
    }

	public void CheckPortUpgrade()
	{
		int iCurrentGroundCount = MonoSingleton<GameManager>.instance.IslandMgr.GroundCount;

		// Tiers by ground count: under 7 shows no extra images, 7 to 11 shows one, 12 to 16 shows
		// two, and 17 or more shows all three.
		if(iCurrentGroundCount < 7)
		{
			PortImg[0].SetActive(false);
			PortImg[1].SetActive(false);
			PortImg[2].SetActive(false);
		}
		else if(iCurrentGroundCount < 12)
		{
			PortImg[0].SetActive(true);
			PortImg[1].SetActive(false);
			PortImg[2].SetActive(false);
		}
		else if(iCurrentGroundCount < 17)
		{
			PortImg[0].SetActive(true);
			PortImg[1].SetActive(true);
			PortImg[2].SetActive(false);
		}
		else
		{
			PortImg[0].SetActive(true);
			PortImg[1].SetActive(true);
			PortImg[2].SetActive(true);
		}
	}

	public bool CanReward()
	{
		if(DateTime.MinValue < m_RewardTime)
		{
			// Ready once the waiting hours have passed, e.g. claimed at 10:00 with a 4-hour wait,
			// this turns true after 14:00.
			return (m_RewardTime.AddHours(GameDefine.GetPortRewardWaitingTimeH) < MonoSingleton<TimeManager>.instance.GetRealTime);
		}

		return true;
	}

	public string RamainTime()
	{
		TimeSpan remainTime = (m_RewardTime.AddHours(GameDefine.GetPortRewardWaitingTimeH) - MonoSingleton<TimeManager>.instance.GetRealTime);

		// Once the deadline has passed, it reports zeros rather than a negative time.
		if(0.0 < remainTime.TotalSeconds)
		{
			return string.Format("{0:00}:{1:00}:{2:00}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
		}

		return "00:00:00";
	}

	public void OnClick()
	{
		// Responds only in the default UI mode, so a click during adopt mode does nothing.
		if(MonoSingleton<UIManager>.instance.Mode == UIMode.Default)
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpPortReward((bool _reward)=>
			{
				// CanReward is checked again when the player confirms, in case the state changed
				// while the popup was open.
				if(_reward && CanReward())
				{
					MonoSingleton<LocalDataManager>.instance.Island_PortRewardTime_Set(MonoSingleton<GameManager>.instance.IslandMgr.IslandType);
					m_RewardTime = MonoSingleton<TimeManager>.instance.GetRealTime;
					
					MonoSingleton<GameManager>.instance.LocalPushTuiFishing();

					ReadyObj.SetActive(CanReward());
					// Stops the old polling loop so that only one loop runs after the restart.
					StopAllCoroutines();
					StartCoroutine(CheckRewardTime());
				}
			});
		}
	}
}
