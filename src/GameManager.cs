using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game behind the intro and holds what the whole game shares: the managers, the
/// currencies with their change events, the purchased list, sharing, push reminders, saving and the
/// change of island.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
	public IslandManager IslandMgr;
	public CatManager CatMgr;
	public FishCellManager FishCellMgr;
	public LoginSystem LoginSystem;
	public PurchaserManager PurchaserManager;

	public UIIntro Intro;
	public UIChangeMap MapWave;

	public static event Action<ulong> OnEventChangeCurrency_Fish;
	public static event Action<ulong> OnEventChangeCurrency_Pearl;
	public static event Action<ulong> OnEventChangeCurrency_Swap;
	public static event Action<ulong> OnEventChangeCurrency_Rod;
	public static event Action<ulong> OnEventChangeCurrency_Nets;

	ulong[] m_Currency = new ulong[Enum.GetValues(typeof(ECurrencyType)).Length];
	List<EProductType> m_listPurchased = new List<EProductType>();

	public override void Init()
	{
		base.Init();

		// 이전 씬의 구독자가 남지 않도록 비운다 (구독은 각자의 Start 에서).
		OnEventChangeCurrency_Fish = null;
		OnEventChangeCurrency_Pearl = null;
		OnEventChangeCurrency_Swap = null;
		OnEventChangeCurrency_Rod = null;
		OnEventChangeCurrency_Nets = null;

		LoadData();
	}

	void Start()
	{
		StartCoroutine(StartProcess());
	}

	IEnumerator StartProcess()
	{
		Localization.language = MonoSingleton<LocalDataManager>.instance.Language_Get().ToString();

		Intro.gameObject.SetActive(true);
		Intro.SetStepString(Localization.Get("Intro_Loading"));
		yield return null;

		// 섬이 먼저: CatManager.Init 이 섬 종류를 읽는다.
		IslandMgr.Init();
		CatMgr.Init();
		FishCellMgr.Init();
		MonoSingleton<UIManager>.instance.Init_Menu();
		MonoSingleton<SoundManager>.instance.PlayBGM();
		LocalPushSetting();
		yield return null;

		Intro.SetStart(Localization.Get("Intro_TouchToStart"));
		Intro.AddClickEvent(() =>
		{
			Intro.gameObject.SetActive(false);
		});
	}

	void LoadData()
	{
		for( int i = 0; i < m_Currency.Length; i++ )
		{
			m_Currency[i] = MonoSingleton<LocalDataManager>.instance.Currency_Get((ECurrencyType)i);
		}

		MonoSingleton<LocalDataManager>.instance.PurchasedList_Get(ref m_listPurchased);
	}

	#region Currency
	public ulong GetData(ECurrencyType _eType)
	{
		return m_Currency[(int)_eType];
	}

	public void AddData(ECurrencyType _eType, int _iValue)
	{
		m_Currency[(int)_eType] += (ulong)_iValue;
		ChangeData(_eType);
	}

	/// <summary>
	/// False, and nothing taken, when there is less than _iValue.
	/// </summary>
	public bool SubData(ECurrencyType _eType, int _iValue)
	{
		if( m_Currency[(int)_eType] < (ulong)_iValue )
		{
			return false;
		}

		m_Currency[(int)_eType] -= (ulong)_iValue;
		ChangeData(_eType);

		return true;
	}

	void ChangeData(ECurrencyType _eType)
	{
		MonoSingleton<LocalDataManager>.instance.Currency_Set(_eType, m_Currency[(int)_eType]);
		RaiseChangeCurrency(_eType);
	}

	void RaiseChangeCurrency(ECurrencyType _eType)
	{
		Action<ulong> pEvent = null;

		switch( _eType )
		{
			case ECurrencyType.Fish:	pEvent = OnEventChangeCurrency_Fish;	break;
			case ECurrencyType.Pearl:	pEvent = OnEventChangeCurrency_Pearl;	break;
			case ECurrencyType.Swap:	pEvent = OnEventChangeCurrency_Swap;	break;
			case ECurrencyType.Rod:		pEvent = OnEventChangeCurrency_Rod;		break;
			case ECurrencyType.Nets:	pEvent = OnEventChangeCurrency_Nets;	break;
		}

		if( null != pEvent )
		{
			pEvent(m_Currency[(int)_eType]);
		}
	}
	#endregion

	#region Purchase
	public bool IsPurchased(EProductType _eType)
	{
		return m_listPurchased.Contains(_eType);
	}

	public void AddPurchasedList(EProductType _eType)
	{
		if( false == m_listPurchased.Contains(_eType) )
		{
			m_listPurchased.Add(_eType);
			MonoSingleton<LocalDataManager>.instance.PurchasedList_Set(m_listPurchased);
		}
	}
	#endregion

	#region Share
	/// <summary>
	/// True while no share reward has been taken today.
	/// </summary>
	public bool CanShareReward()
	{
		return MonoSingleton<LocalDataManager>.instance.ShareRewardDay_Get() != MonoSingleton<TimeManager>.instance.GetRealTime.Date;
	}

	/// <summary>
	/// Opens the device's share sheet on the picture PopUpScreenShot wrote; the first share of a day
	/// pays pearls.
	/// </summary>
	public void Share()
	{
		string strPath = Application.persistentDataPath + "/Snapshots/ImgShare.png";

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + strPath);

		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[1] { "android.intent.action.SEND" });
		intentObject.Call("setType", "image/png");
		intentObject.Call("putExtra", "android.intent.extra.STREAM", uriObject);

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", chooser);

		if( CanShareReward() )
		{
			MonoSingleton<LocalDataManager>.instance.ShareRewardDay_Set(MonoSingleton<TimeManager>.instance.GetRealTime);
			AddData(ECurrencyType.Pearl, GameDefine.ShareRewardPearl);
		}
	}
	#endregion

	#region Push
	/// <summary>
	/// With push on, (re)schedules the one-day, three-day and one-week reminders; else cancels them.
	/// </summary>
	public void LocalPushSetting()
	{
		if( MonoSingleton<LocalDataManager>.instance.Push_Get() )
		{
			const long lDay = 24 * 60 * 60;
			string strTitle = Localization.Get("Push_Title");

			LocalNotification.SendNotification((int)PushNotification.OneDay, lDay, strTitle, Localization.Get("Push_OneDay"));
			LocalNotification.SendNotification((int)PushNotification.ThreeDay, lDay * 3, strTitle, Localization.Get("Push_ThreeDay"));
			LocalNotification.SendNotification((int)PushNotification.OneWeek, lDay * 7, strTitle, Localization.Get("Push_OneWeek"));
		}
		else
		{
			LocalNotification.CancelNotification((int)PushNotification.OneDay);
			LocalNotification.CancelNotification((int)PushNotification.ThreeDay);
			LocalNotification.CancelNotification((int)PushNotification.OneWeek);
		}
	}

	/// <summary>
	/// With push on, tells when the port's fish are ready.
	/// </summary>
	public void LocalPushTuiFishing()
	{
		if( false == MonoSingleton<LocalDataManager>.instance.Push_Get() )
		{
			return;
		}

		Port pPort = IslandMgr.GetPort();
		if( null == pPort )
		{
			return;
		}

		TimeSpan remain = pPort.LastRewardTime.AddHours(GameDefine.GetPortRewardWaitingTimeH) - MonoSingleton<TimeManager>.instance.GetRealTime;
		if( remain.TotalSeconds > 0 )
		{
			LocalNotification.SendNotification((int)PushNotification.Tui, (long)remain.TotalSeconds, Localization.Get("Push_Title"), Localization.Get("Push_Tui"));
		}
	}
	#endregion

	public void ChangeLanguage(ELanguage _eLanguage)
	{
		Localization.language = _eLanguage.ToString();
	}

	#region Save
	/// <summary>
	/// Stops play on the board and keeps everything on the device.
	/// </summary>
	public void PauseSave()
	{
		FishCellMgr.SetPause(true);
		SaveLocal();
	}

	void SaveLocal()
	{
		// 섬이 먼저: 섬 저장이 현재 섬을 기록해야 고양이가 저장된다.
		IslandMgr.SaveIslandData();
		CatMgr.SaveCatData();
	}

	/// <summary>
	/// _save writes the whole local save to the cloud; otherwise the cloud save is read back over
	/// the local one (GameReset then takes it up). Play resumes when the cloud answers.
	/// </summary>
	public void CloudDataProcess(bool _save, Action<CloudStatus> _callback)
	{
		FishCellMgr.SetPause(true);

		if( _save )
		{
			SaveLocal();

			LoginSystem.CloudSave(MonoSingleton<LocalDataManager>.instance.GetSaveData(), (CloudStatus _status) =>
			{
				FishCellMgr.SetPause(false);

				if( null != _callback )
					_callback(_status);
			});
		}
		else
		{
			LoginSystem.CloudLoad((CloudStatus _status, string _strData) =>
			{
				if( CloudStatus.Complete == _status )
				{
					if( string.IsNullOrEmpty(_strData) )
					{
						_status = CloudStatus.ErrorNoData;
					}
					else if( false == MonoSingleton<LocalDataManager>.instance.SetSaveData(_strData) )
					{
						_status = CloudStatus.Error;
					}
				}

				FishCellMgr.SetPause(false);

				if( null != _callback )
					_callback(_status);
			});
		}
	}

	/// <summary>
	/// Rebuilds the game from the local save: currencies, settings, island, cats and board.
	/// </summary>
	public void GameReset()
	{
		LoadData();

		Localization.language = MonoSingleton<LocalDataManager>.instance.Language_Get().ToString();
		MonoSingleton<SoundManager>.instance.CheckMute_BGM();
		MonoSingleton<SoundManager>.instance.CheckVolume_BGM();

		IslandMgr.Init();
		CatMgr.Init();
		FishCellMgr.Init();
		FishCellMgr.SetPause(false);

		RaiseChangeCurrency(ECurrencyType.Fish);
		RaiseChangeCurrency(ECurrencyType.Pearl);
		RaiseChangeCurrency(ECurrencyType.Swap);
		RaiseChangeCurrency(ECurrencyType.Rod);
		RaiseChangeCurrency(ECurrencyType.Nets);

		LocalPushSetting();
	}
	#endregion

	/// <summary>
	/// The island is cleared once every plot holds a finished F3 building and both elite cats are
	/// adopted; the first time, the clear time is kept and the altar shows it.
	/// </summary>
	public void CheckAllClear()
	{
		if( false == IslandMgr.IsBuildAll() )
		{
			return;
		}

		if( false == CatMgr.EliteCat[0] || false == CatMgr.EliteCat[1] )
		{
			return;
		}

		DateTime clearTime = DateTime.MinValue;
		MonoSingleton<LocalDataManager>.instance.Island_ClearTime_Get(IslandMgr.IslandType, ref clearTime);

		if( DateTime.MinValue == clearTime )
		{
			MonoSingleton<LocalDataManager>.instance.Island_ClearTime_Set(IslandMgr.IslandType);
			IslandMgr.CheckGameClear();
		}
	}

	#region Change map
	public void ChangeMap(ELandType _eType)
	{
		// 파도 중에는 무시.
		if( MapWave.IsChange )
		{
			return;
		}

		SaveLocal();
		MonoSingleton<LocalDataManager>.instance.Current_IslandType_Set((int)_eType);

		StartCoroutine(Process_ChangeMap());
	}

	IEnumerator Process_ChangeMap()
	{
		// 파도가 화면을 다 덮은 뒤에 섬을 바꾼다.
		bool bCovered = false;
		MapWave.SetFinishCallBack(() => { bCovered = true; });

		yield return StartCoroutine(MapWave.WaveUp());
		while( false == bCovered )
		{
			yield return null;
		}

		yield return StartCoroutine(IslandMgr.Process_ChangeMap());
		yield return StartCoroutine(CatMgr.Process_ChangeMap());

		yield return StartCoroutine(MapWave.WaveDown());
	}
	#endregion

	void OnApplicationPause(bool _pause)
	{
		if( _pause )
		{
			SaveLocal();
		}
	}

	void OnApplicationQuit()
	{
		SaveLocal();
	}
}
