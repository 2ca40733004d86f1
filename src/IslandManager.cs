/*
 * Builds and runs the island strip: a row of ground slots loaded from LocalDataManager for the
 * current island type, plus that island's altar, port, background and building atlas. Init reads
 * the saved island and grounds, seeds five default grounds when nothing is saved, spawns one
 * IslandGround per GroundData at 120-unit steps and sets bInit, which lets SaveIslandData write
 * back. Process_ChangeMap rebuilds everything for a newly chosen island. The GroundData list and
 * GroundObjects stay index-matched, so a ground index maps straight to its building. Separate
 * paths handle the adopt-mode slide, create mode and buying new ground.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IslandManager : MonoBehaviour 
{
	/// <summary>
	/// Holds the island type and the GroundData list that gets saved; GroundObjects mirrors this
	/// list one-to-one.
	/// </summary>
	IslandData m_cIslandData = new IslandData();
	[SerializeField]
	IslandCell IslandCells;
	UIWidget IslandCellsWidget;
	[SerializeField]
	GameObject GroundPrefab;

	[SerializeField]
	GameObject BackGroundPos;
	GameObject m_BG;

	[SerializeField]
	GameObject AltarPos;
	Altar m_Altar;

	[SerializeField]
	GameObject PortPos;
	Port m_Port;

	List<IslandGround> GroundObjects = new List<IslandGround>();

	bool bCreateMode;

	/// <summary>
	/// Each ground slot is 120 units wide; the 20-ground cap limits CanPurchaseGround and is also
	/// required by IsBuildAll.
	/// </summary>
	const int iGroundSize = 120;
	const int iMaxGroundCount = 20;

	public int GroundCount
	{
		get { return m_cIslandData.listGroundData.Count; }
	}

	public ELandType IslandType
	{
		get { return m_cIslandData.IslandType; }
	}

    public Port GetPort()
    {
        return m_Port;
    }

	/// <summary>
	/// Static so other components can read the current island's ground textures; Clear drops it and
	/// Init reloads it.
	/// </summary>
	static public TexturePack GroundTexturePack = null;
	UIAtlas LandAtlas;

	public bool IsCreateMode
	{
		get { return bCreateMode; }
	}

	public bool CanPurchaseGround { get { return GroundCount < iMaxGroundCount; } }

	/// <summary>
	/// Per building zone, the highest completed floor found on the island, filled by
	/// CheckBuildingBook.
	/// </summary>
	public int[] Buildings = new int[(int)EBuildingZone.Length];
	public void CheckBuildingBook()
	{
		// Reset first, so a building removed since the last call no longer counts.
		for(int i = 0; i < Buildings.Length; i++)
		{
			Buildings[i] = 0;
		}

		for(int i = 0; i < m_cIslandData.listGroundData.Count; i++)
		{
			if(m_cIslandData.listGroundData[i].BuildingType == EBuildingType.None)
			{
				continue;
			}

			// Every island's types are listed below by their place in its block, as PopUpBook.Init_Tower reads them.
			int iBuildingsIndex = 0;

			switch(m_cIslandData.listGroundData[i].BuildingType)
			{
				case EBuildingType.Sand_House:
				case EBuildingType.Whale_House:
				case EBuildingType.Pirate_House:
				case EBuildingType.BeigeRock_House:
				case EBuildingType.Ice_House:
				case EBuildingType.Space_House:
				case EBuildingType.Snack_House:
				{
					iBuildingsIndex = (int)EBuildingZone.EllieHouse;
				}
				break;
				case EBuildingType.Sand_FlowerShop:
				case EBuildingType.Whale_Bookstore:
				case EBuildingType.Pirate_Machan:
				case EBuildingType.BeigeRock_Colosseum:
				case EBuildingType.Ice_Cafe:
				case EBuildingType.Space_Antenna:
				case EBuildingType.Snack_Hat:
				{
					iBuildingsIndex = (int)EBuildingZone.LucyHouse;
				}
				break;
				case EBuildingType.Sand_FoodMarket:
				case EBuildingType.Whale_Cafe:
				case EBuildingType.Pirate_Shelter:
				case EBuildingType.BeigeRock_Statue:
				case EBuildingType.Ice_Snowman:
				case EBuildingType.Space_Garden:
				case EBuildingType.Snack_Restaurant:
				{
					iBuildingsIndex = (int)EBuildingZone.FoodMarket;
				}
				break;
				case EBuildingType.Sand_Restaurant:
				case EBuildingType.Whale_Deco:
				case EBuildingType.Pirate_TreasureHouse:
				case EBuildingType.BeigeRock_Temple:
				case EBuildingType.Ice_HotSpring:
				case EBuildingType.Space_Solar:
				case EBuildingType.Snack_Cake:
				{
					iBuildingsIndex = (int)EBuildingZone.LuxuryHouse;
				}
				break;
				case EBuildingType.Sand_RibbonShop:
				case EBuildingType.Whale_Hat:
				case EBuildingType.Pirate_Hat:
				case EBuildingType.BeigeRock_Hat:
				case EBuildingType.Ice_Hat:
				case EBuildingType.Space_Hat:
				case EBuildingType.Snack_Candy:
				{
					iBuildingsIndex = (int)EBuildingZone.Hat;
				}
				break;
				case EBuildingType.Sand_Totem:
				case EBuildingType.Whale_Restaurant:
				case EBuildingType.Pirate_Restaurant:
				case EBuildingType.BeigeRock_Restaurant:
				case EBuildingType.Ice_Restaurant:
				case EBuildingType.Space_Restaurant:
				case EBuildingType.Snack_Cocktail:
				{
					iBuildingsIndex = (int)EBuildingZone.Restaurant;
				}
				break;
				case EBuildingType.Sand_Tree:
				case EBuildingType.Whale_Tree:
				case EBuildingType.Pirate_WaterTank:
				case EBuildingType.BeigeRock_Fountain:
				case EBuildingType.Ice_Wool:
				case EBuildingType.Space_SpaceShip:
				case EBuildingType.Snack_Fountain:
				{
					iBuildingsIndex = (int)EBuildingZone.Tree;
				}
				break;
			}

			// A building still under construction counts one floor lower, so only completed floors
			// are recorded: a floor value of 3 in Stay records 3, but while still building it
			// records 2. Each zone keeps the highest value found across all grounds.
			int iFloor = (int)m_cIslandData.listGroundData[i].BuildingFloor;

			if (Buildings[iBuildingsIndex] < iFloor)
			{
				if (m_cIslandData.listGroundData[i].BuildState == EBuildingState.Stay)
				{
					Buildings[iBuildingsIndex] = iFloor;
				}
				else
				{
					if (Buildings[iBuildingsIndex] < iFloor - 1)
					{
						Buildings[iBuildingsIndex] = iFloor - 1;
					}
				}
			}
		}
	}

	public bool IsBuildAll()
	{
		// All 20 grounds must exist, and then every bought ground must hold a finished building at
		// F3; grounds in other states, such as port, altar or purchasable, are not checked.
		if(GroundCount == iMaxGroundCount)
		{
			for(int i = 0; i < m_cIslandData.listGroundData.Count; i++)
			{
				if(m_cIslandData.listGroundData[i].GroundState == EGroundState.Bought)
				{
					if(m_cIslandData.listGroundData[i].BuildingType == EBuildingType.None)
					{
						return false;
					}

					if(m_cIslandData.listGroundData[i].BuildState != EBuildingState.Stay)
					{
						return false;
					}

					if(m_cIslandData.listGroundData[i].BuildingFloor != EBuildingFloor.F3)
					{
						return false;
					}
				}
			}

			return true;
		}

		return false;
	}

	void Start()
	{
		UIPanel pPanel = this.gameObject.GetComponent<UIPanel>();

		// The panel spans the full layout width and a fixed height of 500 units.
		pPanel.SetRect(0.0f, 0.0f, MonoSingleton<UIManager>.instance.Layout.width, 500.0f);
	}

	public void SaveIslandData()
	{
		// Skips saving until Init has finished, so a save during a map change cannot write a
		// half-built list.
		if(bInit == false)
		{
			return;
		}

		// An empty list is never written, so the saved grounds for that island stay as they were.
		if(m_cIslandData.listGroundData.Count != 0)
		{
			MonoSingleton<LocalDataManager>.instance.Current_IslandType_Set((int)m_cIslandData.IslandType);
			MonoSingleton<LocalDataManager>.instance.Island_LandInfo_Set(m_cIslandData.IslandType, m_cIslandData.listGroundData);
		}
	}

	public System.Collections.IEnumerator Process_ChangeMap()
	{
		// Waits one frame, then blocks saving before the data is torn down; Init sets bInit back
		// once the new island is in place.
		yield return null;
		bInit = false;

		Clear();
		Init();

		yield return null;
	}

	public void Clear()
	{
		if(m_cIslandData.listGroundData.Count != 0)
		{
			m_cIslandData.listGroundData.Clear();
		}

		if(null != GroundTexturePack)
		{
			GroundTexturePack = null;
		}
		
		if(GroundObjects.Count != 0)
		{
			// Each spawned ground object is destroyed before the list is emptied; the GroundData
			// list is cleared separately above.
			for(int i = 0; i < GroundObjects.Count; i++)
			{
				UnityEngine.Object.Destroy(GroundObjects[i].gameObject);
				GroundObjects[i] = null;
			}

			GroundObjects.Clear();
		}
	}

	public void Init()
	{
		// Clear also runs here, so Init can be called on its own without leaving old ground
		// objects behind.
		Clear();

		int iLastIsland = MonoSingleton<LocalDataManager>.instance.Current_IslandType_Get();
		// With no saved island (None), the player starts on Sand.
		m_cIslandData.IslandType = (iLastIsland == (int)ELandType.None) ? ELandType.Sand : (ELandType)iLastIsland;

		GroundTexturePack = ResourcesManager.instance.GetLandTexturePack(m_cIslandData.IslandType);

		MonoSingleton<LocalDataManager>.instance.Island_LandInfo_Get(m_cIslandData.IslandType, ref m_cIslandData.listGroundData);

		// A fresh island gets five grounds: slot 0 keeps GroundData's default state, slot 1 is the
		// port, slots 2 and 3 are the altar and slot 4 is the first purchasable ground.
		if(m_cIslandData.listGroundData.Count == 0)
		{
			for(int i = 0; i < 5; i++)
			{
				GroundData cGround = new GroundData();

				switch(i)
				{
					case 1:
					{
						cGround.GroundState = EGroundState.Port;
					}
					break;

					case 2:
					case 3:
					{
						cGround.GroundState = EGroundState.Altar;
					}
					break;

					case 4:
					{
						cGround.GroundState = EGroundState.Purchasable;
					}
					break;
				}

				m_cIslandData.listGroundData.Add(cGround);
			}
		}

		Vector3 vPos = Vector3.zero;

		for(int i = 0; i < m_cIslandData.listGroundData.Count; i++)
		{
			IslandGround pGround = NGUITools.AddChild(IslandCells.gameObject, GroundPrefab).GetComponent<IslandGround>();

			// Slot i is placed at x = 60 + i*120, so the fourth ground (i = 3) sits at x = 420.
			vPos.x = 60 + (GroundObjects.Count * iGroundSize);

            pGround.transform.localPosition = vPos;

			pGround.Init(m_cIslandData.listGroundData[i]);

			GroundObjects.Add(pGround);
		}

		// Widens the scroll area, then loads the altar, port, atlas and background for the new
		// island type.
		IslandCellExtension();

		LoadAltar();
		LoadPort();
		LoadLandAtlas();
		LoadBG();

		bInit = true;

		MonoSingleton<GameManager>.instance.LoginSystem.ClearAchievement(m_cIslandData.IslandType);
	}

	public ELandType GetNextIsland()
	{
		// Islands follow a fixed chain: Sand, Whale, Pirate, BeigeRock, Ice, Space, Snack. Snack
		// or any other type returns None.
		switch(IslandType)
		{
			case ELandType.Sand:
			{
				return ELandType.Whale;
			}

			case ELandType.Whale:
			{
				return ELandType.Pirate;
			}

			case ELandType.Pirate:
			{
				return ELandType.BeigeRock;
			}

			case ELandType.BeigeRock:
			{
				return ELandType.Ice;
			}

			case ELandType.Ice:
			{
				return ELandType.Space;
			}

			case ELandType.Space:
			{
				return ELandType.Snack;
			}
		}

		return ELandType.None;
	}

	public void LoadLandAtlas()
	{
		if(null != LandAtlas)
		{
			LandAtlas = null;
		}
		
		LandAtlas = ResourcesManager.instance.GetBuildingAltas(m_cIslandData.IslandType).GetComponent<UIAtlas>();
	}

	public UIAtlas GetLandAtlas()
	{
		if(null == LandAtlas)
		{
			// LoadLandAtlas in Init loads the atlas up front; this loads it on demand if it is
			// requested before that.
			LandAtlas = ResourcesManager.instance.GetBuildingAltas(m_cIslandData.IslandType).GetComponent<UIAtlas>();
		}

		return LandAtlas;
	}

	public void CreateAltarEffect(EFISH_TYPE _eType)
	{
		if(null != m_Altar)
		{
			m_Altar.AddAltarEffectQueue(_eType);
		}
	}

	public void PostAltarEffectProcess(Vector3 _vLocal, Quaternion _vQuat, EFISH_TYPE _eType)
	{
		if(null != m_Altar)
		{
			m_Altar.EffectFinish(_vLocal, _vQuat, _eType);
		}
	}

	public void IslandCellExtension()
	{
		if(null == IslandCellsWidget)
		{
			IslandCellsWidget = IslandCells.GetComponent<UIWidget>();
		}

		// The area is never narrower than 720 units (six slots); from six grounds on it grows with
		// the count, e.g. 8 grounds give 960.
		IslandCellsWidget.width = (m_cIslandData.listGroundData.Count < 6) ? 720 : m_cIslandData.listGroundData.Count * iGroundSize;
	}

	public void CreateMode(bool _on)
	{
		bCreateMode = _on;

		for(int i = 0; i < GroundObjects.Count; i++)
		{
			GroundObjects[i].CreateMode(bCreateMode);
		}
	}

	public IslandBuilding FindConstructionBuilding ()
	{
		// Returns the first ground, in strip order, that reports a building under construction;
		// the Index variant returns that ground's position, or -1 if none.
		for (int i = 0; i < GroundObjects.Count; i++)
		{
			IslandBuilding building = GroundObjects[i].IsConstruct ();
			if (null != building)
			{
				return building;
			}
		}

		return null;
	}

	public int FindConstructionBuildingIndex ()
	{
		for (int i = 0; i < GroundObjects.Count; i++)
		{
			IslandBuilding building = GroundObjects[i].IsConstruct ();
			if (null != building)
			{
				return i;
			}
		}

		return -1;
	}

	public void AddNewIslandGround()
	{
		// A new ground always starts purchasable and is appended, so its index matches the new
		// GroundObjects slot.
		GroundData _cGround = new GroundData();
		_cGround.GroundState = EGroundState.Purchasable;

		m_cIslandData.listGroundData.Add(_cGround);

		Vector3 vPos = Vector3.zero;

		IslandGround pGround = NGUITools.AddChild(IslandCells.gameObject, GroundPrefab).GetComponent<IslandGround>();

		vPos.x = 60 + (GroundObjects.Count * iGroundSize);

        pGround.transform.localPosition = vPos;

		pGround.Init(m_cIslandData.listGroundData[m_cIslandData.listGroundData.Count - 1]);

		// Takes on the strip's current create mode, so the new slot behaves like the others.
		pGround.CreateMode(bCreateMode);

		GroundObjects.Add(pGround);

		IslandCellExtension();

		// After the strip grows, the cats, altar and port are notified; the port chooses its image
		// tier from the new GroundCount.
		MonoSingleton<GameManager>.instance.CatMgr.ExtansionMoveX();
		
		m_Altar.CheckAltarUpgrade();
		m_Port.CheckPortUpgrade();
	}

	public IslandBuilding FindBuildingObj(int _iGroundIndex)
	{
		// An index at or past the count returns null; indices match those of the saved ground
		// list.
		if(_iGroundIndex < GroundObjects.Count)
		{
			return GroundObjects[_iGroundIndex].ObjBuilding;
		}

		return null;
	}

	bool bInit = false;

	public void CheckGameClear()
	{
		if(null != m_Altar)
		{
			m_Altar.CheckGameClear(false);
		}
	}

	void LoadBG()
	{
		if(null != m_BG)
		{
			Destroy(m_BG);
			m_BG = null;
		}

		m_BG = NGUITools.AddChild(BackGroundPos, ResourcesManager.instance.GetBGPrefab(m_cIslandData.IslandType)); 
	}

	void LoadAltar()
	{
		if(null != m_Altar)
		{
			m_Altar.Clear();

			UnityEngine.Object.Destroy(m_Altar.gameObject);
			m_Altar = null;
		}

		m_Altar = NGUITools.AddChild(AltarPos, ResourcesManager.instance.GetAltarPrefab(m_cIslandData.IslandType)).GetComponent<Altar>();
	}

	void LoadPort()
	{
		if(null != m_Port)
		{
			UnityEngine.Object.Destroy(m_Port.gameObject);
			m_Port = null;
		}

		m_Port = NGUITools.AddChild(PortPos, ResourcesManager.instance.GetPortPrefab(m_cIslandData.IslandType)).GetComponent<Port>();
	}

	UIScrollView scrollView;
	SpringPanel springPanel;
	public TweenPosition tweenPos = null;

	public void AdoptMode()
	{
		// Only enters adopt mode; leaving it goes through SetAdoptPos directly.
		if(bAdoptMode == false)
		{
			SetAdoptPos();
		}
	}

	bool bAdoptTween = false;
	bool bAdoptMode = false;

	public void SetAdoptPos()
	{
		if(null == scrollView)
		{
			scrollView = this.gameObject.GetComponent<UIScrollView>();
		}

		if(null == springPanel)
		{
			springPanel = this.gameObject.GetComponent<SpringPanel>();
		}

		if(null == tweenPos)
		{
			tweenPos = this.gameObject.GetComponent<TweenPosition>();
		}
		
		// While a slide is running, further toggles are ignored; the tween's finish callbacks
		// clear bAdoptTween.
		if(bAdoptTween == true)
		{
			return;
		}

		bAdoptTween = true;

		// Flips the mode and switches the UI mode at once, while the slide itself starts a frame
		// later in StartAdoptTween.
		bAdoptMode = !bAdoptMode;

		StartCoroutine(StartAdoptTween(bAdoptMode));

		MonoSingleton<UIManager>.instance.ChangeUIMode((bAdoptMode == true) ? UIMode.Adopt : UIMode.Default);
	}

	System.Collections.IEnumerator StartAdoptTween(bool _On)
	{
		yield return null;

		if(_On == true)
		{
			// Entering adopt mode turns scrolling off, springs the panel to x = 52, then slides
			// the strip from 0 to 700; when the slide finishes, the adopt popup opens.
			scrollView.enabled = false;

			MoveUsingSpringPanel(52);

			tweenPos.ResetToBeginning();

			tweenPos.from = new Vector3(0, 0, 0);
			tweenPos.to = new Vector3(700, 0, 0);

			tweenPos.PlayForward();

			// Registered as one-shot, so the handler fires only for this run of the tween.
			tweenPos.AddOnFinished(TweenAdoptPosFinished, true);
		}
		else 
		{
			// Leaving adopt mode slides from 700 back to 0, and scrolling is re-enabled only when
			// that slide finishes.
			tweenPos.ResetToBeginning();

			tweenPos.from = new Vector3(700, 0, 0);
			tweenPos.to = new Vector3(0, 0, 0);

			tweenPos.PlayForward();

			tweenPos.AddOnFinished(TweenNormalPosFinished, true);
		}
	}

	public void MoveUsingSpringPanel(int _x)
	{
		if(null == springPanel)
		{
			springPanel = this.gameObject.GetComponent<SpringPanel>();
		}

		// Enabling the SpringPanel makes it move the panel toward the new target.
		springPanel.target = new Vector3(_x, 0, 0);
		springPanel.enabled = true;
	}

	void TweenAdoptPosFinished()
	{
		bAdoptTween = false;
		MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpCatAdopt();
	}

	void TweenNormalPosFinished()
	{
		bAdoptTween = false;
		scrollView.enabled = true;
	}

	[SerializeField]
	GameObject DestroyBuildingEffectPrefab;
	[SerializeField]
	GameObject BuildEndEffectPrefab;
	[SerializeField]
	GameObject ExtendGroundEffectPrefab;

	public void CreateBuildingDestroyEffect(IslandGround _ground, System.Action _callBack)
	{
		BuildingDestroyEffect cEffect = NGUITools.AddChild(_ground.gameObject, DestroyBuildingEffectPrefab).GetComponent<BuildingDestroyEffect>();
		// The caller's callback is handed to the spawned effect as its DestroyCallBack.
		cEffect.DestroyCallBack = _callBack;
	}

	public void CreateBuildEndEffect(GameObject _obj)
	{
		NGUITools.AddChild(_obj, BuildEndEffectPrefab);
	}

	public void CreateExtendGroundEffect(GameObject _obj)
	{
		NGUITools.AddChild(_obj, ExtendGroundEffectPrefab);
	}
}
