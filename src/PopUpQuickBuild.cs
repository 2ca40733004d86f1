/*
 * Lets the player speed up a ground's building construction. Init stores the GroundData and starts
 * a once-a-second countdown. The countdown shows the remaining time and a pearl cost, and closes
 * the popup once the build is done or no longer under construction. Paying pearls moves the build
 * start back by the floor's full build time. A rewarded ad moves it back half an hour and flags
 * the ad button for a recheck on the next tick.
 */
using UnityEngine;
using System.Collections;

public class PopUpQuickBuild : PopUp
{
	private GroundData data = null;
	[SerializeField] private UILabel RemainTime;

	[SerializeField] private GameObject Btn_AD;
	[SerializeField] private GameObject Btn_Pearl;
	[SerializeField] private UILabel Btn_AD_Label;
	[SerializeField] private UILabel Btn_Pearl_Count;
	[SerializeField] private GameObject[] Building;
	[SerializeField] private GameObject BuildEffect;
	private int QuickBuildCost = 0;
	private bool CheckAD = false;
	/// <summary>
	/// Local y of the pearl button when it is the only button; when the ad button is shown, the
	/// pearl button sits at -74.
	/// </summary>
	int CenterY = -20;

	void Start()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.construction );
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp( this );

		// This reads data, so Init must have run before Start. Floors other than F1 to F3 leave
		// every model as it is.
		switch( data.BuildingFloor )
		{
			case EBuildingFloor.F1: Building[0].SetActive( true );
				Building[1].SetActive( false ); Building[2].SetActive( false ); break;
			case EBuildingFloor.F2: Building[0].SetActive( false );
				Building[1].SetActive( true ); Building[2].SetActive( false ); break;
			case EBuildingFloor.F3: Building[0].SetActive( false );
				Building[1].SetActive( false ); Building[2].SetActive( true ); break;
		}

		BuildEffect.SetActive( true );
	}

	public void Init( GroundData _data )
	{
		data = _data;
		Refresh();
	}

	public void Refresh()
	{
		StopAllCoroutines();
		StartCoroutine( DrawRemainTime() );

		CheckADBtn();
	}

	System.TimeSpan GetRemainTimeSpan()
	{
		switch( data.BuildingFloor )
		{
			// Remaining time is the start time plus the floor's build hours minus the current real
			// time; the default branch also covers F3.
			case EBuildingFloor.F1: return data.BuildTime.AddHours( GameDefine.F1BuildTimeH ) - MonoSingleton<TimeManager>.instance.GetRealTime;
			case EBuildingFloor.F2: return data.BuildTime.AddHours( GameDefine.F2BuildTimeH ) - MonoSingleton<TimeManager>.instance.GetRealTime;
			default: return data.BuildTime.AddHours( GameDefine.F3BuildTimeH ) - MonoSingleton<TimeManager>.instance.GetRealTime;
		}
	}

	IEnumerator DrawRemainTime()
	{
		yield return null;

		while( true )
		{
			if( EBuildingState.Construct != data.BuildState )
			{
				End();
				break;
			}

			System.TimeSpan remainTime = GetRemainTimeSpan();
			if( remainTime < System.TimeSpan.Zero ) {
				End();
				break;
			}
			
			RemainTime.text = string.Format("{0:00}:{1:00}:{2:00}",
			                                remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			
			// The cost is hours left times the hourly rate, truncated, plus one, so it is at least
			// 1. For example, 2.5 hours at a rate of 10 gives 25 + 1 = 26.
			int iCost = (int)(remainTime.TotalHours * GameDefine.FastBuildCostForHour) + 1;
			if( QuickBuildCost != iCost )
			{
				QuickBuildCost = iCost;
				Btn_Pearl_Count.text = QuickBuildCost.ToString();
			}

			// After a rewarded ad, the button is rechecked each tick until an ad is ready again,
			// because CheckADBtn clears the flag only then.
			if( CheckAD )
				CheckADBtn();

			yield return MonoSingleton<TimeManager>.instance.Wait1Sec;
		}
	}

	void CheckADBtn()
	{
		if( !MonoSingleton<AdvertisementManager>.instance.IsPreparedAD() )
		{
			Btn_AD.SetActive( false );
			Vector3 pos = Btn_Pearl.transform.localPosition;
			pos.y = CenterY;
			Btn_Pearl.transform.localPosition = pos;

		}
		else 
		{
			Btn_AD.SetActive( true );
			// With under 30 minutes left, the ad button shows the QuickBuild_Pearl text instead of
			// QuickBuild_AD.
			Btn_AD_Label.text = ( GetRemainTimeSpan().TotalMinutes < 30.0d ) ? Localization.Get( "QuickBuild_Pearl" ) : Localization.Get( "QuickBuild_AD" );
			Vector3 pos = Btn_Pearl.transform.localPosition;
			pos.y = -74;
			Btn_Pearl.transform.localPosition = pos;
			CheckAD = false;
		}
	}

	#region Button Events

	public void OnClick_Close()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button );
		End();
	}

	public void OnClick_Pearl()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button );

		// SubData reports whether the pearls were taken. On success the floor's full duration is
		// subtracted, so the end time falls on the old start time.
		if( MonoSingleton<GameManager>.instance.SubData( ECurrencyType.Pearl, QuickBuildCost ) )
		{
			switch( data.BuildingFloor )
			{
				case EBuildingFloor.F1: data.BuildTime = data.BuildTime.AddHours( -GameDefine.F1BuildTimeH ); break;
				case EBuildingFloor.F2: data.BuildTime = data.BuildTime.AddHours( -GameDefine.F2BuildTimeH ); break;
				case EBuildingFloor.F3: data.BuildTime = data.BuildTime.AddHours( -GameDefine.F3BuildTimeH ); break;
			}

			End();
		}
		else 
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox( Localization.Get( "Shop" ),
			                                                     Localization.Get( "Shop_NotEnoughCurrency" ), Localization.Get( "Confirm" ), Localization.Get( "Close" ),
			                                                     ( bool _ok ) =>{
				if( _ok ) MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
			}, BoxBtnType.Two );
		}
	}

	public void OnClick_AD()
	{
		MonoSingleton<AdvertisementManager>.instance.RequestAD( ( bool _result ) =>
		                                                       {
			if( _result ) 
			{
				// Starting half an hour earlier leaves half an hour less to wait. If that drops
				// the remaining time below zero, the countdown closes the popup.
				data.BuildTime = data.BuildTime.AddHours( -0.5 );
				CheckAD = true;
			}
		} );
	}

	#endregion


	void End()
	{
		StopAllCoroutines();

		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp( this );
		Destroy( this.gameObject );
	}
}
