using System;
using UnityEngine;

/// <summary>
/// One product and its price, set in the inspector. Fish and Pearl prices are paid here, Cash goes
/// to the store through PurchaserManager, and a product with no price currency is free.
/// </summary>
public class PurchaseObject : MonoBehaviour
{
	public EProductType		ProductType;
	public ECurrencyType	PriceType;
	public float			Price;

	public float GetPriceValue()
	{
		return Price;
	}

	public string GetPriceString()
	{
		return string.Format("{0:n0}", Price);
	}

	public void OnClick()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		RequestBuy(null);
	}

	public void RequestBuy(Action<EPurchaseResult> _callback)
	{
		GameManager gm = MonoSingleton<GameManager>.instance;

		switch (PriceType)
		{
			case ECurrencyType.Fish:
			case ECurrencyType.Pearl:
				{
					if (!gm.SubData(PriceType, (int)Price))
					{
						// 재화 부족: 상점으로 안내
						MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get("Shop"),
							Localization.Get("Shop_NotEnoughCurrency"), Localization.Get("Confirm"), Localization.Get("Close"),
							(bool _ok) =>
							{
								if (_ok) MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
							}, BoxBtnType.Two);

						Answer(_callback, EPurchaseResult.Cancelled);
						return;
					}

					// 상점 상품이면 지급 (입양, 건설 등은 호출한 쪽이 처리)
					gm.PurchaserManager.GiveProduct(ProductType);
					Answer(_callback, EPurchaseResult.Purchased);
				}
				break;

			case ECurrencyType.Cash:
				gm.PurchaserManager.BuyProduct(ProductType, _callback);
				break;

			default:
				{
					// 가격 없는 상품 (페이스북 좋아요): 보상은 처음 한 번만, 받은 상품은 구매 목록에 남긴다
					if (!gm.IsPurchased(ProductType))
					{
						gm.PurchaserManager.GiveProduct(ProductType);
						gm.AddPurchasedList(ProductType);
					}

					Answer(_callback, EPurchaseResult.Purchased);
				}
				break;
		}
	}

	void Answer(Action<EPurchaseResult> _callback, EPurchaseResult _result)
	{
		if (null != _callback)
			_callback(_result);
	}
}
