/*
 * Skill shop popup: it labels the single skill packs and the special box, and passes each buy tap
 * to that item's purchase object. Start registers the popup, and End removes it and destroys the
 * object.
 */
using System;
using UnityEngine;

public class PopUpSkillShop : PopUp
{
    /// <summary>
    /// Needs at least six labels: 0 to 2 are single swap, rod and nets items, and 3 to 5 are the
    /// same skills at the box amount.
    /// </summary>
    public UILabel[]        SkillContents;

    [SerializeField]
    PurchaseObject one_fishswap_skill = null;
    [SerializeField]
    PurchaseObject one_fishingrod_skill = null;
    [SerializeField]
    PurchaseObject one_fishingnets_skill = null;


    [SerializeField]
    PurchaseObject PurchaserObj_specialskillbox;

    static Action<EPurchaseResult> OnCallBack;

    private void Start()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

        if (null == MainPanel)
        {
            MainPanel = gameObject.GetComponent<UIPanel>();
        }

        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);

        // Each label is the skill name, a space, then the ItemCount format filled with the count:
        // 1 here, and GameDefine.SpecialSkillBoxAmount for the box rows.
        SkillContents[0].text = Localization.Get("Skill_ChangePosition") + " " + string.Format(Localization.Get("ItemCount"), 1);
        SkillContents[1].text = Localization.Get("Skill_FishingRod") + " " + string.Format(Localization.Get("ItemCount"), 1);
        SkillContents[2].text = Localization.Get("Skill_FishingNets") + " " + string.Format(Localization.Get("ItemCount"), 1);

        SkillContents[3].text = Localization.Get("Skill_ChangePosition") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount);
        SkillContents[4].text = Localization.Get("Skill_FishingRod") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount);
        SkillContents[5].text = Localization.Get("Skill_FishingNets") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount);
    }

    public void OnClick_BuyFishSwap()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        // Passing null requests the purchase with no result callback, so this popup takes no
        // action afterwards.
        one_fishswap_skill.RequestBuy(null);
    }

    public void OnClick_BuyFishingRod()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        one_fishingrod_skill.RequestBuy(null);
    }

    public void OnClick_BuyFishingNets()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        one_fishingnets_skill.RequestBuy(null);
    }

    public void OnClick_BuySpecialGoods()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        PurchaserObj_specialskillbox.RequestBuy((_result) =>
        {
            if (_result == EPurchaseResult.Purchased)
            {
            }
        }
        );
    }

    public void OnClick_No()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        End();
    }

    public void OnClick_Shop()
    {
        // The shop popup is created before this one is removed and destroyed.
        MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
        End();
    }

    #region End Function
    private void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
    #endregion
}
