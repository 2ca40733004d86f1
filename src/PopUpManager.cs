using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates every popup from PopUpPrefabs (indexed by EPopUp) under this object and keeps the open
/// ones, each new one drawn above the rest.
/// </summary>
public class PopUpManager : MonoBehaviour
{
	public GameObject[] PopUpPrefabs;

	List<PopUp> m_listPopUp = new List<PopUp>();

	// 팝업 안의 패널이 +1, +2 를 쓰므로 간격을 둔다.
	const int iBaseDepth = 10;
	const int iDepthGap = 10;

	#region List
	/// <summary>
	/// Puts the popup's MainPanel above the open ones. A popup already in the list stays where it is,
	/// so the Create functions can add it before its Init and its Start can add it again.
	/// </summary>
	public void AddPopUp(PopUp _popup)
	{
		m_listPopUp.RemoveAll(p => p == null);

		if( m_listPopUp.Contains(_popup) )
		{
			return;
		}

		if( null == _popup.MainPanel )
		{
			_popup.MainPanel = _popup.GetComponent<UIPanel>();
		}

		int iDepth = iBaseDepth;
		for( int i = 0; i < m_listPopUp.Count; i++ )
		{
			if( null != m_listPopUp[i].MainPanel && m_listPopUp[i].MainPanel.depth + iDepthGap > iDepth )
			{
				iDepth = m_listPopUp[i].MainPanel.depth + iDepthGap;
			}
		}

		if( null != _popup.MainPanel )
		{
			_popup.MainPanel.depth = iDepth;
		}

		m_listPopUp.Add(_popup);
	}

	public void RemovePopUp(PopUp _popup)
	{
		m_listPopUp.Remove(_popup);
	}

	T CreatePopUp<T>(EPopUp _eType) where T : PopUp
	{
		T pPopUp = NGUITools.AddChild(gameObject, PopUpPrefabs[(int)_eType]).GetComponent<T>();
		AddPopUp(pPopUp);
		return pPopUp;
	}
	#endregion

	#region Create
	public void CreatePopUpBox(string _strTitle, string _strContents, string _strYes, string _strNo, Action<bool> _callback, BoxBtnType _type = BoxBtnType.Two)
	{
		CreatePopUp<PopUpBox>(EPopUp.Box).Init(_strTitle, _strContents, _strYes, _strNo, _callback, _type);
	}

	/// <summary>
	/// A yes/no box that shows what the yes costs.
	/// </summary>
	public void CreateCurrencyPopUpBox(string _strTitle, string _strContents, string _strYes, string _strNo, ECurrencyType _eCurrency, int _iPrice, Action<bool> _callback)
	{
		CreatePopUp<PopUpCurrencyBox>(EPopUp.CurrencyBox).Init(_strTitle, _strContents, _strYes, _strNo, _eCurrency, _iPrice, _callback);
	}

	public void CreateBookPopUp()
	{
		CreatePopUp<PopUpBook>(EPopUp.Book);
	}

	public void CreateBookRewardPopUp(int _iCatId)
	{
		CreatePopUp<PopUpBookReward>(EPopUp.BookReward).Init(_iCatId);
	}

	public void CreateBottlePopUp()
	{
		CreatePopUp<PopUpBottle>(EPopUp.Bottle);
	}

	public void CreateMapPopUp()
	{
		CreatePopUp<PopUpMap>(EPopUp.Map).Init();
	}

	public void CreateOptionPopUp()
	{
		CreatePopUp<PopUpOption>(EPopUp.Option);
	}

	public void CreatePopUpCatAdopt()
	{
		CreatePopUp<PopUpCatAdopt>(EPopUp.CatAdopt);
	}

	public void CreatePopUpPortReward(Action<bool> _callback)
	{
		CreatePopUp<PopUpPortReward>(EPopUp.PortReward).Init(_callback);
	}

	/// <summary>
	/// The screen is taken before the popup shows, so the shot holds only the game.
	/// </summary>
	public void CreateScreenshotMain()
	{
		Texture2D pTexture = ScreenCapture.CaptureScreenshotAsTexture();
		CreatePopUp<PopUpScreenShot>(EPopUp.ScreenShotMain).ImgLoad(pTexture);
	}

	public void CreateScreenshotZoom()
	{
		Texture2D pTexture = ScreenCapture.CaptureScreenshotAsTexture();
		CreatePopUp<PopUpScreenShot>(EPopUp.ScreenShotZoom).ImgLoad(pTexture);
	}

	public void CreateShopPopUp()
	{
		CreatePopUp<PopUpShop>(EPopUp.Shop);
	}

	public void CreateSkillShopPopUp()
	{
		CreatePopUp<PopUpSkillShop>(EPopUp.SkillShop);
	}

	public void CreateTutorialPopUp()
	{
		CreatePopUp<PopUpTutorial>(EPopUp.Tutorial);
	}

	public void CreatePurchaseCompletePopUp(EProductType _eProduct)
	{
		CreatePopUp<PopUpPurchaseComplete>(EPopUp.PurchaseComplete).Init(_eProduct);
	}

	public void CreateQuickBuildPopUp(GroundData _data)
	{
		CreatePopUp<PopUpQuickBuild>(EPopUp.QuickBuild).Init(_data);
	}

	public void CreateBuildingPopUp(IslandGround _ground)
	{
		CreatePopUp<PopUpCreateBuilding>(EPopUp.ConstructBuilding).Init(_ground);
	}
	#endregion
}
