using UnityEngine;

/// <summary>
/// One plot of the island: its ground texture, its building and the build buttons of create mode.
/// Shares its GroundData with IslandManager's list, so changes here are what SaveIslandData saves.
/// </summary>
public class IslandGround : MonoBehaviour
{
	[SerializeField]
	UITexture GroundTexture;

	[SerializeField]
	IslandBuilding Building;

	// 건설 모드 버튼.
	[SerializeField]
	GameObject BtnBuy;
	[SerializeField]
	GameObject BtnBuild;
	[SerializeField]
	GameObject BtnUpgrade;
	[SerializeField]
	GameObject BtnDestroy;

	[SerializeField]
	PurchaseObject BuyGround;

	GroundData m_cData;

	IslandManager IslandMgr
	{
		get { return MonoSingleton<GameManager>.instance.IslandMgr; }
	}

	/// <summary>
	/// The plot's building, or null while the plot has none.
	/// </summary>
	public IslandBuilding ObjBuilding
	{
		get { return (m_cData.BuildingType != EBuildingType.None) ? Building : null; }
	}

	public void Init(GroundData _data)
	{
		m_cData = _data;
		Refresh();
	}

	void Refresh()
	{
		GroundTexture.mainTexture = IslandManager.GroundTexturePack.GetTexture(m_cData.GroundState);

		bool bBuilding = m_cData.BuildingType != EBuildingType.None;
		Building.gameObject.SetActive(bBuilding);

		if(bBuilding)
		{
			Building.Init(m_cData.BuildingType, m_cData.BuildingFloor, m_cData.BuildState);
		}

		CreateMode(IslandMgr.IsCreateMode);
	}

	public IslandBuilding IsConstruct()
	{
		return (m_cData.BuildState == EBuildingState.Construct) ? ObjBuilding : null;
	}

	/// <summary>
	/// Shows only the buttons that fit the plot: buy a purchasable plot, build on an empty bought
	/// one, raise a finished building below F3, pull down any building.
	/// </summary>
	public void CreateMode(bool _on)
	{
		bool bBought = m_cData.GroundState == EGroundState.Bought;
		bool bBuilding = m_cData.BuildingType != EBuildingType.None;

		BtnBuy.SetActive(_on && m_cData.GroundState == EGroundState.Purchasable);
		BtnBuild.SetActive(_on && bBought && !bBuilding);
		BtnUpgrade.SetActive(_on && bBought && bBuilding && m_cData.BuildState == EBuildingState.Stay && m_cData.BuildingFloor < EBuildingFloor.F3);
		BtnDestroy.SetActive(_on && bBought && bBuilding);
	}

	static double GetBuildTimeH(EBuildingFloor _floor)
	{
		// Any floor other than F1 or F2 takes the F3 time, as PopUpQuickBuild counts it.
		switch(_floor)
		{
			case EBuildingFloor.F1: return GameDefine.F1BuildTimeH;
			case EBuildingFloor.F2: return GameDefine.F2BuildTimeH;
			default: return GameDefine.F3BuildTimeH;
		}
	}

	void Update()
	{
		if(null == m_cData || m_cData.BuildState != EBuildingState.Construct)
		{
			return;
		}

		if(m_cData.BuildTime.AddHours(GetBuildTimeH(m_cData.BuildingFloor)) <= MonoSingleton<TimeManager>.instance.GetRealTime)
		{
			m_cData.BuildState = EBuildingState.EndOfBuild;
			Refresh();
		}
	}

	/// <summary>
	/// Starts the first floor of a new building; PopUpCreateBuilding calls it once paid.
	/// </summary>
	public void StartBuild(EBuildingType _type)
	{
		m_cData.BuildingType = _type;
		m_cData.BuildingFloor = EBuildingFloor.F1;
		StartConstruct();
	}

	void StartConstruct()
	{
		m_cData.BuildState = EBuildingState.Construct;
		m_cData.BuildTime = MonoSingleton<TimeManager>.instance.GetRealTime;

		Refresh();

		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.construction);

		IslandMgr.CheckBuildingBook();
		IslandMgr.SaveIslandData();
	}

	void FinishBuild()
	{
		m_cData.BuildState = EBuildingState.Stay;

		Refresh();

		IslandMgr.CreateBuildEndEffect(gameObject);
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.buildcomplete);

		IslandMgr.CheckBuildingBook();
		IslandMgr.SaveIslandData();

		MonoSingleton<UIManager>.instance.Island_Menu.CheckBookReward();
		MonoSingleton<GameManager>.instance.CheckAllClear();
	}

	void DestroyBuilding()
	{
		Building.Expel();

		m_cData.BuildingType = EBuildingType.None;
		m_cData.BuildingFloor = EBuildingFloor.None;
		m_cData.BuildState = EBuildingState.Empty;

		Refresh();

		IslandMgr.CheckBuildingBook();
		IslandMgr.SaveIslandData();
	}

	void ShowNotEnoughCurrency()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get("Shop"),
			Localization.Get("Shop_NotEnoughCurrency"), Localization.Get("Confirm"), Localization.Get("Close"),
			(bool _ok) =>
			{
				if(_ok) MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
			}, BoxBtnType.Two);
	}

	#region Button Events

	/// <summary>
	/// A tap on the plot: a building under construction offers the quick build, a finished one
	/// waiting for its tap is completed.
	/// </summary>
	public void OnClick()
	{
		switch(m_cData.BuildState)
		{
			case EBuildingState.Construct:
			{
				MonoSingleton<UIManager>.instance.PopUpMgr.CreateQuickBuildPopUp(m_cData);
			}
			break;

			case EBuildingState.EndOfBuild:
			{
				FinishBuild();
			}
			break;
		}
	}

	public void OnClick_Buy()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		BuyGround.RequestBuy((EPurchaseResult _result) =>
		{
			if(_result != EPurchaseResult.Purchased)
			{
				return;
			}

			m_cData.GroundState = EGroundState.Bought;
			Refresh();

			IslandMgr.CreateExtendGroundEffect(gameObject);

			if(IslandMgr.CanPurchaseGround)
			{
				IslandMgr.AddNewIslandGround();
			}

			IslandMgr.SaveIslandData();
		});
	}

	public void OnClick_Build()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		MonoSingleton<UIManager>.instance.PopUpMgr.CreateBuildingPopUp(this);
	}

	/// <summary>
	/// F1 to F2 costs F1BuildHigherCost fish, F2 to F3 F2BuildHigherCost.
	/// </summary>
	public void OnClick_Upgrade()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		if(m_cData.BuildState != EBuildingState.Stay || m_cData.BuildingFloor >= EBuildingFloor.F3)
		{
			return;
		}

		int iCost = (m_cData.BuildingFloor == EBuildingFloor.F1) ? GameDefine.F1BuildHigherCost : GameDefine.F2BuildHigherCost;

		if(MonoSingleton<GameManager>.instance.SubData(ECurrencyType.Fish, iCost))
		{
			m_cData.BuildingFloor++;
			StartConstruct();
		}
		else
		{
			ShowNotEnoughCurrency();
		}
	}

	public void OnClick_Destroy()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get(GameDefine.GetBuildingName(m_cData.BuildingType)),
			Localization.Get("Build_Destroy"), Localization.Get("Confirm"), Localization.Get("Close"),
			(bool _ok) =>
			{
				if(_ok && m_cData.BuildingType != EBuildingType.None)
				{
					// Create mode stays off while the effect runs; the effect turns it back on.
					IslandMgr.CreateMode(false);
					IslandMgr.CreateBuildingDestroyEffect(this, DestroyBuilding);
				}
			}, BoxBtnType.Two);
	}

	#endregion
}
