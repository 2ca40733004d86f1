using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Cash purchases through the app store. A paid product is granted at once and confirmed with
/// PopUpPurchaseComplete; restore gives back the kept (non-consumable) products.
/// </summary>
public class PurchaserManager : MonoBehaviour
{
	public void BuyProduct(EProductType _type, Action<EPurchaseResult> _callback)
	{
		PurchaseFailureReason? failure = StoreService.Purchase(_type.ToString());

		EPurchaseResult result = EPurchaseResult.Purchased;
		if (null == failure)
			GiveProduct(_type);
		else
			result = EPurchaseResult.Cancelled;

		if (null != _callback)
			_callback(result);
	}

	public void RestorePurchases()
	{
		StoreService.RestoreTransactions((string _productId) =>
		{
			// 소모성이 아닌 상품만 복구
			if (EProductType.no_adsbox.ToString() == _productId)
				MonoSingleton<GameManager>.instance.AddPurchasedList(EProductType.no_adsbox);
		});
	}

	/// <summary>
	/// Grants a paid shop product and opens the confirmation. Products the caller handles itself
	/// (adoption, building) grant nothing.
	/// </summary>
	public void GiveProduct(EProductType _type)
	{
		GameManager gm = MonoSingleton<GameManager>.instance;

		switch (_type)
		{
			case EProductType.one_fishswap_skill:		gm.AddData(ECurrencyType.Swap, 1); break;
			case EProductType.one_fishingrod_skill:		gm.AddData(ECurrencyType.Rod, 1); break;
			case EProductType.one_fishingnets_skill:	gm.AddData(ECurrencyType.Nets, 1); break;
			case EProductType.specialskillbox:
				gm.AddData(ECurrencyType.Swap, GameDefine.SpecialSkillBoxAmount);
				gm.AddData(ECurrencyType.Rod, GameDefine.SpecialSkillBoxAmount);
				gm.AddData(ECurrencyType.Nets, GameDefine.SpecialSkillBoxAmount);
				break;
			case EProductType.pearltofish:				gm.AddData(ECurrencyType.Fish, GameDefine.PearlToFishAmount); break;
			case EProductType.pearlbox_1:
			case EProductType.pearlbox_2:
			case EProductType.pearlbox_3:
			case EProductType.pearlbox_4:
			case EProductType.pearlbox_5:
				gm.AddData(ECurrencyType.Pearl, GameDefine.PearlBoxAmounts[_type - EProductType.pearlbox_1]);
				break;
			case EProductType.facebook:					gm.AddData(ECurrencyType.Pearl, GameDefine.FacebookRewardPearl); break;
			case EProductType.no_adsbox:				gm.AddPurchasedList(_type); break;
			default:
				return;
		}

		MonoSingleton<UIManager>.instance.PopUpMgr.CreatePurchaseCompletePopUp(_type);
	}
}
