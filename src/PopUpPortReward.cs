/*
 * Shows the port's fishing status and pays out its rewards. Init picks one of two views: a
 * countdown that a coroutine refreshes once a second until the port can pay, or a finished view
 * that rolls a fish reward scaled by the island's ground count. Claiming the reward credits the
 * fish and reports true to the caller's callback. If an ad is ready, the popup then moves to an
 * added view that offers pearls for watching it; otherwise, or after a rewarded ad, End
 * unregisters and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class PopUpPortReward : PopUp
{
	[SerializeField]
	private TweenScale Tween_scale = null;

	[SerializeField]
	private UILabel RemainTime;

	[SerializeField]
	private GameObject[] TuiFace;

	public GameObject Doing;
	public GameObject Finished;
	public GameObject Added;

	[SerializeField]
	private UILabel FishCount;

	[SerializeField]
	private UILabel PearlCount;

	/// <summary>
	/// Supplied by Init and invoked with true once the fish are claimed, so Init must run before
	/// OnClick_Finished.
	/// </summary>
	private System.Action<bool> OnEventButtonCallback = null;
	private System.DateTime m_LastRewardTime = System.DateTime.MinValue;

	private Port mainPort = null;

	private int Reward_Fish = 0;
	private int Reward_Pearl = 0;

	void Start()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
	}

	public void Init( System.Action<bool> _callback )
	{
		this.OnEventButtonCallback = _callback;

		mainPort = MonoSingleton<GameManager>.instance.IslandMgr.GetPort();
		// Without a port there is nothing to show, so the popup closes right away.
		if( null == mainPort ) { End(); return; }

		if( mainPort.CanReward() )
		{
			MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.result );
			Fishing_Finished();
		}
		else 
		{
			MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.popup );
			Fishing_Doing();
		}
	}
	
	IEnumerator UpdateRefreshTime()
	{
		bool bUpdate = true;
		while( bUpdate )
		{
			// Once the reward is ready, Fishing_Finished stops the coroutines and bUpdate ends the
			// loop, so the countdown stops ticking.
			if( mainPort.CanReward() )
			{
				bUpdate = false;
				Fishing_Finished();
			}
			
			RemainTime.text = mainPort.RamainTime();
			yield return MonoSingleton<TimeManager>.instance.Wait1Sec;
		}
	}

	#region Button Events

	public void OnClick_Doing()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button );
		End();
	}

	public void OnClick_Finished()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button );
		MonoSingleton<GameManager>.instance.AddData( ECurrencyType.Fish, Reward_Fish );
		// Zeroing the amount after crediting it means a second click credits nothing.
		Reward_Fish = 0;

		this.OnEventButtonCallback( true );

		if( MonoSingleton<AdvertisementManager>.instance.IsPreparedAD() )
		{
			MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.tui );
			Fishing_AddedReward();
		}
		else End();
	}

	public void OnClick_AddtionalReward()
	{
		// The ad result arrives through this callback, and CheckReward handles it one frame later.
		// When no reward is granted, the popup stays open on the added view.
		MonoSingleton<AdvertisementManager>.instance.RequestAD( ( bool _reward ) =>
		                                                       {
			StartCoroutine( CheckReward( _reward ) );
		} );
	}

	IEnumerator CheckReward( bool _reward )
	{
		yield return null;

		if( _reward )
		{
			MonoSingleton<GameManager>.instance.AddData( ECurrencyType.Pearl, Reward_Pearl );
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox( Localization.Get("AdditionalReward"),
			                                                          string.Format( Localization.Get("AdditionalReward_Pearl"), Reward_Pearl.ToString() ), Localization.Get("Confirm"), string.Empty, null, BoxBtnType.One );
			
			Reward_Pearl = 0;
			End();
		}
	}

	#endregion


	#region UI Setting

	void Fishing_Doing()
	{
		StartCoroutine( UpdateRefreshTime() );

		Doing.SetActive( true );
		Finished.SetActive( false );
		Added.SetActive( false );

		// TuiFace needs at least two entries: index 0 shows in the countdown and added views, and
		// index 1 shows in the finished view.
		TuiFace[0].SetActive( true );
		TuiFace[1].SetActive( false );
	}
	
	void Fishing_Finished()
	{
		StopAllCoroutines();

		Doing.SetActive( false );
		Finished.SetActive( true );
		Added.SetActive( false );

		TuiFace[0].SetActive( false );
		TuiFace[1].SetActive( true );

		int iGround = MonoSingleton<GameManager>.instance.IslandMgr.GroundCount;
		int iRangeMin = 0;
		int iRangeMax = 0;
		// Rewards are tiered by ground count, and Random.Range on ints excludes the max. So 9
		// grounds gives 300 to 399 fish, and 17 or more gives 600 to 799.
		if( iGround < 7 ) { iRangeMin = 100; iRangeMax = 200; }
		else if( iGround < 12 ) { iRangeMin = 300; iRangeMax = 400;}
		else if( iGround < 17 ) { iRangeMin = 400; iRangeMax = 600; }
		else { iRangeMin = 600; iRangeMax = 800; }

		Reward_Fish = Random.Range(iRangeMin, iRangeMax);
		FishCount.text = Reward_Fish.ToString();
	}

	void Fishing_AddedReward()
	{
		if( null != Tween_scale )
		{
			Tween_scale.ResetToBeginning();
			Tween_scale.PlayForward();
		}

		Doing.SetActive( false );
		Finished.SetActive( false );
		Added.SetActive( true );
		
		TuiFace[0].SetActive( true );
		TuiFace[1].SetActive( false );

		// The pearl bonus is 20 to 29, because the upper bound is exclusive.
		Reward_Pearl = Random.Range(20, 30);
		PearlCount.text = Reward_Pearl.ToString();
	}

	void End()
	{
		StopAllCoroutines();
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp( this );
		Destroy( this.gameObject );
	}

	#endregion
}
