/*
 * Keeps the game's state on the device in PlayerPrefs and can pack all of it into one JSON string
 * for the cloud and write such a string back. Per-island data sits under a key prefix followed by
 * the island type's name. Lists go through small wrapper classes so JsonUtility can store them,
 * and DateTime values are stored as tick counts. Getters fall back to defaults when a key is
 * missing, and every setter calls PlayerPrefs.Save at once. GetSaveData and SetSaveData share one
 * entry format, so a save taken on one device can be restored on another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// JsonUtility 는 List 를 바로 못 쓰므로 감싸는 클래스들. DateTime 은 Ticks 로 따로 둔다.
[Serializable]
public class LandInfoSave
{
	public List<GroundData> listGroundData = new List<GroundData>();
	/// <summary>
	/// Holds BuildTime ticks in the same order as listGroundData; entry i belongs to plot i.
	/// </summary>
	public List<long> listBuildTime = new List<long>();
}

[Serializable]
public class CatInfoSave
{
	public List<CatData> listCatData = new List<CatData>();
}

[Serializable]
public class AdoptSave
{
	public List<int> listCatId = new List<int>();
	/// <summary>
	/// Ticks of the adoption data's ViewTime.
	/// </summary>
	public long ViewTime;
}

[Serializable]
public class PurchasedSave
{
	public List<EProductType> listProduct = new List<EProductType>();
}

[Serializable]
public class LocalSaveEntry
{
	public string Key;
	public string Type;     // "i" int, "f" float, "s" string
	public string Value;
}

/// <summary>
/// The whole local save, every key the game keeps, for the cloud.
/// </summary>
[Serializable]
public class LocalSaveAll
{
	public List<LocalSaveEntry> listEntry = new List<LocalSaveEntry>();
}

/// <summary>
/// Everything the game keeps on the device, over PlayerPrefs. Lists are kept as JSON, times as
/// ticks. Settings read as on (and English) until set.
/// </summary>
public class LocalDataManager : MonoSingleton<LocalDataManager>
{
	/// <summary>
	/// Keys ending in an underscore are prefixes; for example, KEY_CURRENCY + ECurrencyType.Fish
	/// gives "Currency_Fish".
	/// </summary>
	const string KEY_CURRENT_ISLAND		= "CurrentIsland";
	const string KEY_LANDINFO			= "LandInfo_";
	const string KEY_CATINFO			= "CatInfo_";
	const string KEY_ADOPTDATA			= "AdoptData_";
	const string KEY_PORTREWARDTIME		= "PortRewardTime_";
	const string KEY_CLEARTIME			= "ClearTime_";
	const string KEY_LANGUAGE			= "Language";
	const string KEY_SOUND_BGM			= "Sound_BGM";
	const string KEY_SOUND_EFFECT		= "Sound_Effect";
	const string KEY_SOUND_BGM_VOLUM	= "Sound_BGM_Volum";
	const string KEY_PUSH				= "Push";
	const string KEY_SHAKEEFFECT		= "ShakeEffect";
	const string KEY_CURRENCY			= "Currency_";
	const string KEY_PURCHASED			= "PurchasedList";
	const string KEY_SHAREREWARDDAY		= "ShareRewardDay";

	#region Island
	public int Current_IslandType_Get()
	{
		// An island that was never chosen reads as ELandType.None.
		return PlayerPrefs.GetInt(KEY_CURRENT_ISLAND, (int)ELandType.None);
	}

	public void Current_IslandType_Set(int _iType)
	{
		PlayerPrefs.SetInt(KEY_CURRENT_ISLAND, _iType);
		PlayerPrefs.Save();
	}

	public void Island_LandInfo_Get(ELandType _eType, ref List<GroundData> _listData)
	{
		LandInfoSave cSave = LoadJson<LandInfoSave>(KEY_LANDINFO + _eType);
		if( null == cSave )
		{
			return;
		}

		// The list is cleared only once a save is found, so with no save the caller's list stays
		// as it was.
		_listData.Clear();
		for( int i = 0; i < cSave.listGroundData.Count; i++ )
		{
			GroundData cData = cSave.listGroundData[i];
			// A plot with no matching tick entry keeps the BuildTime it got from deserialisation.
			if( i < cSave.listBuildTime.Count )
			{
				cData.BuildTime = new DateTime(cSave.listBuildTime[i]);
			}
			_listData.Add(cData);
		}
	}

	public void Island_LandInfo_Set(ELandType _eType, List<GroundData> _listData)
	{
		LandInfoSave cSave = new LandInfoSave();
		for( int i = 0; i < _listData.Count; i++ )
		{
			cSave.listGroundData.Add(_listData[i]);
			// Written in step with listGroundData, so the two lists stay the same length.
			cSave.listBuildTime.Add(_listData[i].BuildTime.Ticks);
		}

		SaveJson(KEY_LANDINFO + _eType, cSave);
	}

	public void Island_CatInfo_Get(ELandType _eType, ref List<CatData> _listData)
	{
		CatInfoSave cSave = LoadJson<CatInfoSave>(KEY_CATINFO + _eType);
		if( null == cSave )
		{
			return;
		}

		_listData.Clear();
		// The loaded CatData objects go straight into the caller's list.
		_listData.AddRange(cSave.listCatData);
	}

	public void Island_CatInfo_Set(ELandType _eType, List<CatData> _listData)
	{
		CatInfoSave cSave = new CatInfoSave();
		cSave.listCatData.AddRange(_listData);

		SaveJson(KEY_CATINFO + _eType, cSave);
	}

	public void Island_AdoptData_Get(ELandType _eType, ref AdoptCatData _data)
	{
		AdoptSave cSave = LoadJson<AdoptSave>(KEY_ADOPTDATA + _eType);

		// 저장이 없으면 새 데이터 (ViewTime 이 MinValue).
		_data = new AdoptCatData();
		if( null != cSave )
		{
			_data.listCatId.AddRange(cSave.listCatId);
			_data.ViewTime = new DateTime(cSave.ViewTime);
		}
	}

	public void Island_AdoptData_Set(ELandType _eType, AdoptCatData _data)
	{
		AdoptSave cSave = new AdoptSave();
		cSave.listCatId.AddRange(_data.listCatId);
		cSave.ViewTime = _data.ViewTime.Ticks;

		SaveJson(KEY_ADOPTDATA + _eType, cSave);
	}

	/// <summary>
	/// Leaves _time as it is when the port of that island has never paid out.
	/// </summary>
	public void Island_PortRewardTime_Get(ELandType _eType, ref DateTime _time)
	{
		// LoadTime leaves _time untouched when the stored string is missing or cannot be parsed,
		// so callers should preset a sentinel such as DateTime.MinValue.
		LoadTime(KEY_PORTREWARDTIME + _eType, ref _time);
	}

	public void Island_PortRewardTime_Set(ELandType _eType)
	{
		// The current time comes from TimeManager, not from the device clock.
		SaveTime(KEY_PORTREWARDTIME + _eType, MonoSingleton<TimeManager>.instance.GetRealTime);
	}

	/// <summary>
	/// Leaves _time as it is when the island has not been cleared.
	/// </summary>
	public void Island_ClearTime_Get(ELandType _eType, ref DateTime _time)
	{
		LoadTime(KEY_CLEARTIME + _eType, ref _time);
	}

	public void Island_ClearTime_Set(ELandType _eType)
	{
		SaveTime(KEY_CLEARTIME + _eType, MonoSingleton<TimeManager>.instance.GetRealTime);
	}
	#endregion

	#region Option
	public ELanguage Language_Get()
	{
		return (ELanguage)PlayerPrefs.GetInt(KEY_LANGUAGE, (int)ELanguage.English);
	}

	public void Language_Set(ELanguage _eLanguage)
	{
		PlayerPrefs.SetInt(KEY_LANGUAGE, (int)_eLanguage);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// _bgm true reads the music switch, false the effect switch.
	/// </summary>
	public bool Sound_Get(bool _bgm)
	{
		return GetBool(_bgm ? KEY_SOUND_BGM : KEY_SOUND_EFFECT);
	}

	public void Sound_Set(bool _bgm, bool _on)
	{
		SetBool(_bgm ? KEY_SOUND_BGM : KEY_SOUND_EFFECT, _on);
	}

	public float Sound_BGM_Volum_Get()
	{
		return PlayerPrefs.GetFloat(KEY_SOUND_BGM_VOLUM, 1.0f);
	}

	public void Sound_BGM_Volum_Set(float _fVolum)
	{
		PlayerPrefs.SetFloat(KEY_SOUND_BGM_VOLUM, _fVolum);
		PlayerPrefs.Save();
	}

	public bool Push_Get()
	{
		return GetBool(KEY_PUSH);
	}

	public void Push_Set(bool _on)
	{
		SetBool(KEY_PUSH, _on);
	}

	public bool ShakeEffect_Get()
	{
		return GetBool(KEY_SHAKEEFFECT);
	}

	public void ShakeEffect_Set(bool _on)
	{
		SetBool(KEY_SHAKEEFFECT, _on);
	}
	#endregion

	#region Currency, purchase, share
	public ulong Currency_Get(ECurrencyType _eType)
	{
		ulong uValue = 0;
		// Stored as a string because PlayerPrefs has no 64-bit type; a missing or unreadable value
		// gives 0.
		ulong.TryParse(PlayerPrefs.GetString(KEY_CURRENCY + _eType, "0"), out uValue);
		return uValue;
	}

	public void Currency_Set(ECurrencyType _eType, ulong _uValue)
	{
		PlayerPrefs.SetString(KEY_CURRENCY + _eType, _uValue.ToString());
		PlayerPrefs.Save();
	}

	public void PurchasedList_Get(ref List<EProductType> _listProduct)
	{
		// Cleared first, so when no save exists the result is an empty list.
		_listProduct.Clear();

		PurchasedSave cSave = LoadJson<PurchasedSave>(KEY_PURCHASED);
		if( null != cSave )
		{
			_listProduct.AddRange(cSave.listProduct);
		}
	}

	public void PurchasedList_Set(List<EProductType> _listProduct)
	{
		PurchasedSave cSave = new PurchasedSave();
		cSave.listProduct.AddRange(_listProduct);

		SaveJson(KEY_PURCHASED, cSave);
	}

	/// <summary>
	/// The day the last share reward was taken; MinValue when never.
	/// </summary>
	public DateTime ShareRewardDay_Get()
	{
		DateTime day = DateTime.MinValue;
		LoadTime(KEY_SHAREREWARDDAY, ref day);
		return day;
	}

	public void ShareRewardDay_Set(DateTime _day)
	{
		// Only the date part is kept. A share at 15:30 stores midnight of that day, which is what
		// CanShareReward compares with today's date.
		SaveTime(KEY_SHAREREWARDDAY, _day.Date);
	}
	#endregion

	#region Cloud
	/// <summary>
	/// Every key the game keeps, with its value or its default, as one string.
	/// </summary>
	public string GetSaveData()
	{
		LocalSaveAll cSave = new LocalSaveAll();

		// Settings go out as typed entries, using the same defaults the getters use, so a setting
		// that was never set is exported as on, or as English.
		AddEntry(cSave, KEY_CURRENT_ISLAND, "i", Current_IslandType_Get().ToString());
		AddEntry(cSave, KEY_LANGUAGE, "i", ((int)Language_Get()).ToString());
		AddEntry(cSave, KEY_SOUND_BGM, "i", PlayerPrefs.GetInt(KEY_SOUND_BGM, 1).ToString());
		AddEntry(cSave, KEY_SOUND_EFFECT, "i", PlayerPrefs.GetInt(KEY_SOUND_EFFECT, 1).ToString());
		AddEntry(cSave, KEY_PUSH, "i", PlayerPrefs.GetInt(KEY_PUSH, 1).ToString());
		AddEntry(cSave, KEY_SHAKEEFFECT, "i", PlayerPrefs.GetInt(KEY_SHAKEEFFECT, 1).ToString());
		// The "R" format with the invariant culture lets SetSaveData parse the exact float back,
		// whatever the device locale.
		AddEntry(cSave, KEY_SOUND_BGM_VOLUM, "f", Sound_BGM_Volum_Get().ToString("R", CultureInfo.InvariantCulture));

		List<string> listKey = new List<string>();
		// One currency key for each ECurrencyType except None.
		foreach( ECurrencyType eType in Enum.GetValues(typeof(ECurrencyType)) )
		{
			if( ECurrencyType.None != eType )
				listKey.Add(KEY_CURRENCY + eType);
		}
		// Each island type except None adds five keys: land, cats, adoption, port reward time and
		// clear time.
		foreach( ELandType eType in Enum.GetValues(typeof(ELandType)) )
		{
			if( ELandType.None == eType )
				continue;

			listKey.Add(KEY_LANDINFO + eType);
			listKey.Add(KEY_CATINFO + eType);
			listKey.Add(KEY_ADOPTDATA + eType);
			listKey.Add(KEY_PORTREWARDTIME + eType);
			listKey.Add(KEY_CLEARTIME + eType);
		}
		listKey.Add(KEY_PURCHASED);
		listKey.Add(KEY_SHAREREWARDDAY);

		for( int i = 0; i < listKey.Count; i++ )
		{
			// A key that was never written goes out as an empty string. On restore it is written
			// back empty: LoadJson then gives null, LoadTime leaves its default, and Currency_Get
			// gives 0.
			AddEntry(cSave, listKey[i], "s", PlayerPrefs.GetString(listKey[i], string.Empty));
		}

		return JsonUtility.ToJson(cSave);
	}

	/// <summary>
	/// Writes a string of GetSaveData back over the local save. False when it cannot be read.
	/// </summary>
	public bool SetSaveData(string _strData)
	{
		LocalSaveAll cSave = null;
		try
		{
			// Malformed JSON throws here; it is logged and reported as false.
			cSave = JsonUtility.FromJson<LocalSaveAll>(_strData);
		}
		catch( Exception e )
		{
			Debug.LogError("LocalDataManager.SetSaveData() :: " + e.Message);
			return false;
		}

		// An empty entry list counts as unreadable, so nothing is written.
		if( null == cSave || null == cSave.listEntry || 0 == cSave.listEntry.Count )
		{
			return false;
		}

		for( int i = 0; i < cSave.listEntry.Count; i++ )
		{
			LocalSaveEntry cEntry = cSave.listEntry[i];
			// An entry whose Type is neither "i" nor "f" is stored as a string.
			switch( cEntry.Type )
			{
				case "i":
					PlayerPrefs.SetInt(cEntry.Key, int.Parse(cEntry.Value, CultureInfo.InvariantCulture));
					break;
				case "f":
					PlayerPrefs.SetFloat(cEntry.Key, float.Parse(cEntry.Value, CultureInfo.InvariantCulture));
					break;
				default:
					PlayerPrefs.SetString(cEntry.Key, cEntry.Value);
					break;
			}
		}
		// One Save after all entries are written, instead of one per key.
		PlayerPrefs.Save();

		return true;
	}

	void AddEntry(LocalSaveAll _cSave, string _strKey, string _strType, string _strValue)
	{
		LocalSaveEntry cEntry = new LocalSaveEntry();
		cEntry.Key = _strKey;
		cEntry.Type = _strType;
		cEntry.Value = _strValue;
		_cSave.listEntry.Add(cEntry);
	}
	#endregion

	#region Util
	bool GetBool(string _strKey)
	{
		// A missing key reads as 1, so every switch is on until it is turned off.
		return 1 == PlayerPrefs.GetInt(_strKey, 1);
	}

	void SetBool(string _strKey, bool _on)
	{
		PlayerPrefs.SetInt(_strKey, _on ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Null when nothing is kept under the key (an empty string counts as nothing).
	/// </summary>
	T LoadJson<T>(string _strKey) where T : class
	{
		string strJson = PlayerPrefs.GetString(_strKey, string.Empty);
		// Both a missing key and an empty value give null, which callers treat as no save.
		if( string.IsNullOrEmpty(strJson) )
		{
			return null;
		}
		return JsonUtility.FromJson<T>(strJson);
	}

	void SaveJson(string _strKey, object _obj)
	{
		PlayerPrefs.SetString(_strKey, JsonUtility.ToJson(_obj));
		PlayerPrefs.Save();
	}

	void LoadTime(string _strKey, ref DateTime _time)
	{
		long lTicks = 0;
		// If parsing fails, _time keeps the value the caller passed in.
		if( long.TryParse(PlayerPrefs.GetString(_strKey, string.Empty), out lTicks) )
		{
			_time = new DateTime(lTicks);
		}
	}

	void SaveTime(string _strKey, DateTime _time)
	{
		// Ticks are stored as a string because PlayerPrefs cannot hold a long.
		PlayerPrefs.SetString(_strKey, _time.Ticks.ToString());
		PlayerPrefs.Save();
	}
	#endregion
}
