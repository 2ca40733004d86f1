/*
 * Shows an island's collection book as a popup with two tabs, a cat page and a building page.
 * Start registers the popup with the popup manager, selects the cat tab and calls Init. Init fills
 * in the title, the normal and special cats, the building cells and the elite cat. The tab
 * handlers change the Book field and rebuild only the elite cat, whose prefab ID and adopt button
 * depend on both the island and the selected tab.
 */
using UnityEngine;

public class PopUpBook : PopUp {

	public GameObject	obj_Cat;
	public GameObject	obj_Tower;

	/// <summary>
	/// Selected tab. It starts as Cat because that enum value is 0, which matches the page Start
	/// activates.
	/// </summary>
	private BookType	Book;

	public UILabel		Title;

	/// <summary>
	/// Tab[0] colors the selected tab and Tab[1] the other one, and Start and both tab handlers
	/// swap them this way.
	/// </summary>
	public Color[]		Tab;
	public UISprite		Tab_Cat;
	public UISprite		Tab_Tower;

	public Cat[]		NormalCats;
	public GameObject[]	SpecialCatsPos;
	public GameObject	EliteCatPos;
	/// <summary>
	/// Holds the current elite cat instance so Init_EliteCat can destroy it before it spawns the
	/// next one.
	/// </summary>
	private CatSpecial	EliteCat;
	public UILabel		EliteAdoptLabel;
	public GameObject	EliteAdoptBtn;

	public BuildingChoiceCell[]		Towers;
	
	private enum BookType { Cat=0, Tower=1 };
	
	
	void Start () 
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.popup);
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
		
		obj_Cat.SetActive(true);
		obj_Tower.SetActive(false);
		Tab_Cat.color = Tab[0];
		Tab_Tower.color = Tab[1];
		
		Init ();
	}

	public void Init()
	{
		Title.text = Localization.Get( "Island_" + MonoSingleton<GameManager>.instance.IslandMgr.IslandType.ToString() );
		Init_Cats ();
		Init_Tower ();
		Init_EliteCat ();
	}

	private void Init_Cats()
	{
		// The count is fixed, so NormalCats and the manager's NormalCat flags must each hold at
		// least 35 entries. Owned cats are drawn opaque and the rest at 0.2 alpha.
		for( int i = 0; i < 35; i++)
		{
			NormalCats[i].ChangePanelDepth(MainPanel.depth + 1 );
			NormalCats[i].ChangePanelAlpha(MonoSingleton<GameManager>.instance.CatMgr.NormalCat[i] ? 1f : 0.2f );
			NormalCats[i].eState = CatState.Walk;
			NormalCats[i].Editor_ChangeSet();
		}

		for( int i = 0; i < 15; i++)
		{
			// The prefab ID is i plus the island's start ID, so each island uses its own block of
			// 15 special-cat prefabs, and SpecialCatsPos needs 15 slots.
			Cat temp = NGUITools.AddChild( SpecialCatsPos[i], ResourcesManager.instance.GetCatPrefab(i + GameDefine.GetSpecialCatStartId( MonoSingleton<GameManager>.instance.IslandMgr.IslandType)) ).GetComponent<Cat>();
			temp.eState = CatState.Walk;
			temp.Editor_ChangeSet();
			temp.ChangePanelDepth(MainPanel.depth + 1 );
			temp.ChangePanelAlpha(MonoSingleton<GameManager>.instance.CatMgr.SpecialCat[i] ? 1f : 0.2f );
		}
	}

	private void Init_Tower()
	{
		MonoSingleton<GameManager>.instance.IslandMgr.CheckBuildingBook();

		// Stays None for an island not listed below, so the cells then get None + i.
		EBuildingType type = EBuildingType.None;
		switch( MonoSingleton<GameManager>.instance.IslandMgr.IslandType)
		{
		case ELandType.Sand: 		type = EBuildingType.Sand_House; break;
		case ELandType.Whale: 		type = EBuildingType.Whale_House; break;			
		case ELandType.Pirate: 		type = EBuildingType.Pirate_House; break;	
		case ELandType.BeigeRock: 	type = EBuildingType.BeigeRock_House; break;
		case ELandType.Ice: 		type = EBuildingType.Ice_House; break;
		case ELandType.Space: 		type = EBuildingType.Space_House; break;
		case ELandType.Snack: 		type = EBuildingType.Snack_House; break;
		}

		for( int i = 0; i < Towers.Length; i++)
		{
			// Building types are taken as consecutive enum values starting at the island's house.
			// For example, on Sand, cell 2 gets Sand_House + 2 and its level from Buildings[2].
			Towers[i].Init( type + i, MonoSingleton<GameManager>.instance.IslandMgr.Buildings[i] ); 
		}
	}

	private void Init_EliteCat()
	{
		// Switching tabs calls this again, and destroying the old instance keeps only one elite
		// cat under EliteCatPos.
		if( null != EliteCat )
			Destroy( EliteCat.gameObject );

		int ID = GetEliteCatId();
		EliteCat = NGUITools.AddChild( EliteCatPos, ResourcesManager.instance.GetCatPrefab(ID) ).GetComponent<CatSpecial>();
		EliteCat.eState = CatState.Walk;
		EliteCat.Editor_ChangeSet();
		EliteCat.ChangePanelDepth(MainPanel.depth + 1 );
		
		//입양버튼 액티브 여부
		bool bAdoptable = false;
		switch( Book )
		{
		case BookType.Cat:	//엘리트 고양이
			// The cat page offers its elite cat only while elite slot 0 is unowned and
			// GetNewCatCount reports zero.
			if(	false == MonoSingleton<GameManager>.instance.CatMgr.EliteCat[0] &&
				0 == MonoSingleton<GameManager>.instance.CatMgr.GetNewCatCount() )
			{
				bAdoptable = true;
			}					
			break;
		case BookType.Tower:	//건축 시설
			// The building page needs elite slot 1 to be unowned and every Buildings entry to be
			// at F3. A single lower entry clears the flag.
			if( false == MonoSingleton<GameManager>.instance.CatMgr.EliteCat[1] )
			{
				bAdoptable = true;
				for( int i = 0; i < MonoSingleton<GameManager>.instance.IslandMgr.Buildings.Length; i++)
				{
					// A building counts as complete only at F3; any other value in the array
					// blocks adoption.
					if( MonoSingleton<GameManager>.instance.IslandMgr.Buildings[i] == (int)EBuildingFloor.F3 ) continue;
					bAdoptable = false;
				}
			}
			break;
		}

		EliteAdoptBtn.SetActive(bAdoptable);
		// When there is no button, the label shows the reward text instead.
		EliteAdoptLabel.text = bAdoptable ? Localization.Get("Adopt") : Localization.Get("Book_Reward");
	}

	private int GetEliteCatId()
	{
		// The thousands digit follows the island and the last digit follows the tab, so Whale with
		// the building tab gives 2001. An unlisted island falls back to 1000.
		switch( MonoSingleton<GameManager>.instance.IslandMgr.IslandType )
		{
		case ELandType.Sand:		return Book == BookType.Cat ? 1000 : 1001;
		case ELandType.Whale:		return Book == BookType.Cat ? 2000 : 2001;
		case ELandType.Pirate:		return Book == BookType.Cat ? 3000 : 3001;
		case ELandType.BeigeRock:	return Book == BookType.Cat ? 4000 : 4001;
		case ELandType.Ice:			return Book == BookType.Cat ? 5000 : 5001;
		case ELandType.Space:		return Book == BookType.Cat ? 6000 : 6001;
		case ELandType.Snack:		return Book == BookType.Cat ? 7000 : 7001;
		}
		return 1000;
	}

	public void OnClick_Cat()
	{
		// Returning early on the current tab avoids rebuilding the elite cat for nothing.
		if( BookType.Cat == Book ) return;
		
		Book = BookType.Cat;
		obj_Cat.SetActive(true);
		obj_Tower.SetActive(false);
		Tab_Cat.color = Tab[0];
		Tab_Tower.color = Tab[1];

		Init_EliteCat();
	}
	
	public void OnClick_Tower()
	{
		if( BookType.Tower == Book ) return;
		
		Book = BookType.Tower;
		obj_Cat.SetActive(false);
		obj_Tower.SetActive(true);		
		Tab_Cat.color = Tab[1];
		Tab_Tower.color = Tab[0];

		Init_EliteCat();
	}

	public void OnClick_Adopt()
	{
		// The button and label switch to the reward state first. The ID comes from the island and
		// tab the page is showing, so the adopted cat matches the displayed one.
		EliteAdoptBtn.SetActive(false);
		EliteAdoptLabel.text = Localization.Get("Book_Reward");

		int ID = GetEliteCatId();
		MonoSingleton<GameManager>.instance.CatMgr.AdoptNewCat( ID );
		MonoSingleton<UIManager>.instance.PopUpMgr.CreateBookRewardPopUp( ID );
	}

	
	public void OnClick_No()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button);
		End ();	
	}
	
	private void End()
	{
		// Undoes the AddPopUp call made in Start before the object is destroyed.
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
		Destroy(gameObject);
	}
}
