using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Cash purchases through the app store. A paid product is granted at once and confirmed with
/// PopUpPurchaseComplete; restore gives back the kept (non-consumable) products.
/// </summary>
public class PurchaserManager : MonoBehaviour
{
	// 진주 상자 pearlbox_1 ~ pearlbox_5 의 진주 수 (GameDefine 에 없는 값)
	public static int[]	PearlBoxAmounts = { 100, 300, 650, 1400, 3000 };
	public static int	PearlToFishAmount = 10000;		// pearltofish 의 물고기 수
	public static int	SpecialSkillBoxAmount = 30;		// specialskillbox: 스킬마다 30개
	public static int	FacebookRewardPearl = 50;		// 페이스북 좋아요 보상 진주

	public void BuyProduct(EProductType _type, Action<EPurchaseResult> _callback)
	{
		PurchaseFailureReason? failure = StoreService.Purchase(_type.ToString());

		EPurchaseResult result = EPurchaseResult.Purchased;
		if (null == failure)
			GiveProduct(_type);
		else if (PurchaseFailureReason.PurchasingUnavailable == failure)
			result = EPurchaseResult.PurchasingUnavailable;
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
	/// (adoption, building) return false and grant nothing.
	/// </summary>
	public bool GiveProduct(EProductType _type)
	{
		GameManager gm = MonoSingleton<GameManager>.instance;

		switch (_type)
		{
			case EProductType.one_fishswap_skill:		gm.AddData(ECurrencyType.Swap, 1); break;
			case EProductType.one_fishingrod_skill:		gm.AddData(ECurrencyType.Rod, 1); break;
			case EProductType.one_fishingnets_skill:	gm.AddData(ECurrencyType.Nets, 1); break;
			case EProductType.specialskillbox:
				gm.AddData(ECurrencyType.Swap, SpecialSkillBoxAmount);
				gm.AddData(ECurrencyType.Rod, SpecialSkillBoxAmount);
				gm.AddData(ECurrencyType.Nets, SpecialSkillBoxAmount);
				break;
			case EProductType.pearltofish:				gm.AddData(ECurrencyType.Fish, PearlToFishAmount); break;
			case EProductType.pearlbox_1:
			case EProductType.pearlbox_2:
			case EProductType.pearlbox_3:
			case EProductType.pearlbox_4:
			case EProductType.pearlbox_5:
				gm.AddData(ECurrencyType.Pearl, PearlBoxAmounts[_type - EProductType.pearlbox_1]);
				break;
			case EProductType.facebook:					gm.AddData(ECurrencyType.Pearl, FacebookRewardPearl); break;
			case EProductType.no_adsbox:				gm.AddPurchasedList(_type); break;
			default:
				return false;
		}

		MonoSingleton<UIManager>.instance.PopUpMgr.CreatePurchaseCompletePopUp(_type);
		return true;
	}
}
