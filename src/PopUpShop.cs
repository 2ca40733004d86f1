/*
 * Runs a shop pop-up. On Start it registers with the pop-up manager, shows the no-ads offer only
 * while that product is unbought, and sets up two link buttons. The facebook button goes through a
 * purchase request, and a Purchased result refreshes the buttons and records the product. Closing,
 * or opening the skill shop, unregisters and destroys the pop-up.
 */
using UnityEngine;

public class PopUpShop : PopUp
{
	public PurchaseObject rollingmouse;
	public GameObject rollingmouse_rewardObj;
	public UILabel rollingmouse_btnTxt;

	public PurchaseObject facebook;
	public GameObject facebook_rewardObj;
	public UILabel facebook_btnTxt;

	public GameObject NoAds;

	public UIPanel GoodsPanel;

    void Start()
    {
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

		// MainPanel may already be set; it is looked up only when empty, and must exist before the
		// goods panel depth is derived from it.
		if(null == MainPanel)
		{
        	MainPanel = gameObject.GetComponent<UIPanel>();
		}
        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);

		NoAds.SetActive(!MonoSingleton<GameManager>.instance.IsPurchased(EProductType.no_adsbox));

		// Draws goods above the main panel, e.g. main depth 5 gives goods depth 6.
		GoodsPanel.depth = MainPanel.depth + 1;
		Init_SpecialBtns();
    }

	public void Init_SpecialBtns()
	{
		rollingmouse_rewardObj.SetActive(false);
		rollingmouse_btnTxt.text = Localization.Get("Link");
		rollingmouse_btnTxt.transform.localPosition = Vector3.zero;

		// Once bought, the facebook button matches the other link button: reward hidden, label
		// Link and centred; otherwise it reads Get.
		if(true == MonoSingleton<GameManager>.instance.IsPurchased(facebook.ProductType))
		{
			facebook_rewardObj.SetActive(false);
			facebook_btnTxt.text = Localization.Get("Link");
			facebook_btnTxt.transform.localPosition = Vector3.zero;
		}
		else
		{
			facebook_btnTxt.text = Localization.Get("Get");
		}
	}

	public void OnClick_RollingMouse()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		Application.OpenURL("http://onelink.to/examplegame");
	}

	public void OnClick_Facebook()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		facebook.RequestBuy((EPurchaseResult _result) =>
		{
			// The page opens for every result; only Purchased refreshes the buttons and records
			// the product.
			Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
				    
			if(EPurchaseResult.Purchased == _result)
			{
				Init_SpecialBtns();
				MonoSingleton<GameManager>.instance.AddPurchasedList(facebook.ProductType);
			}
		});
	}

	public void OnClick_Close()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		End();
	}

	public void OnClick_SkillShop()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.CreateSkillShopPopUp();
		End();
	}

	private void End()
    {
		// Unregisters before destroying, so the manager's list drops this pop-up before its object
		// goes.
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
		Destroy(gameObject);
    }
}
