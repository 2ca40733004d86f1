/*
 * Wraps SignInService for the game: signed-in means the service has a player id, and the
 * leaderboard, achievement and island-discovery calls do nothing while it is null. Cloud save and
 * load share one fixed slot and turn the service's bool results into CloudStatus values for an
 * optional callback. CloudLoad hands back the data only when the call worked, data exists and the
 * saving account matches the current player.
 */
using System;
using UnityEngine;

/// <summary>
/// Play Games sign-in, achievements, leaderboards and the one cloud save slot.
/// </summary>
public class LoginSystem : MonoBehaviour
{
	/// <summary>
	/// Every save and load in this class uses this one slot name.
	/// </summary>
	const string CloudSlot = "GameSave";

	/// <summary>
	/// Passed whole, in this order, to ShowLeaderboards.
	/// </summary>
	static readonly string[] Leaderboards =
	{
		GPGSIds.leaderboard_finger_wave,
		GPGSIds.leaderboard_saltwater_crocodile_expert,
		GPGSIds.leaderboard_great_king_turtle_expert,
		GPGSIds.leaderboard_whale_shark_expert,
		GPGSIds.leaderboard_kraken_expert,
		GPGSIds.leaderboard_deep_sea_fish_expert,
		GPGSIds.leaderboard_jellyfish_expert,
		GPGSIds.leaderboard_fishbread_expert,
	};

	public bool IsLogin()
	{
		return null != SignInService.PlayerId;
	}

	public void Login()
	{
		SignInService.SignIn();
	}

	public void Btn_Game_Leaderboard()
	{
		if (IsLogin())
			SignInService.ShowLeaderboards(Leaderboards);
	}

	public void Btn_Game_Achievement()
	{
		if (IsLogin())
			SignInService.ShowAchievements();
	}

	/// <summary>
	/// 섬 발견 업적. Sand has none; Snack is the sweet island.
	/// </summary>
	public void ClearAchievement(ELandType _type)
	{
		if (!IsLogin())
			return;

		// Stays null for any land type without a case below, such as Sand, so nothing is unlocked.
		string strId = null;
		switch (_type)
		{
			case ELandType.Whale:		strId = GPGSIds.achievement_whale_island_discovery; break;
			case ELandType.Pirate:		strId = GPGSIds.achievement_pirate_island_discovery; break;
			case ELandType.BeigeRock:	strId = GPGSIds.achievement_beigerock_island_discovery; break;
			case ELandType.Ice:			strId = GPGSIds.achievement_ice_island_discovery; break;
			case ELandType.Space:		strId = GPGSIds.achievement_space_island_discovery; break;
			case ELandType.Snack:		strId = GPGSIds.achievement_sweet_island_discovery; break;
		}

		if (null != strId)
			SignInService.UnlockAchievement(strId);
	}

	public void CloudSave(string _data, Action<CloudStatus> _callback)
	{
		SignInService.SaveGame(this, CloudSlot, _data, (bool _ok) =>
		{
			if (null != _callback)
				_callback(_ok ? CloudStatus.Complete : CloudStatus.Error);
		});
	}

	public void CloudLoad(Action<CloudStatus, string> _callback)
	{
		SignInService.LoadGame(this, CloudSlot, (bool _ok, string _strAccount, string _strData) =>
		{
			CloudStatus status;

			// The order matters: a failed call is Error before the data is checked, and null data
			// is ErrorNoData before the account is compared. For example, a call that worked and
			// has data saved under another player id gives ErrorID.
			if (!_ok)
				status = CloudStatus.Error;
			else if (null == _strData)
				status = CloudStatus.ErrorNoData;
			else if (_strAccount != SignInService.PlayerId)
				status = CloudStatus.ErrorID;	// 다른 계정이 저장한 데이터
			else
				status = CloudStatus.Complete;

			// Only Complete carries the data; every error status passes null.
			if (null != _callback)
				_callback(status, CloudStatus.Complete == status ? _strData : null);
		});
	}
}
