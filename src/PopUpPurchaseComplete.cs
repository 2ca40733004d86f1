/*
 * Shows what a completed purchase granted. Start fills in MainPanel from the object's UIPanel when
 * it is unset and registers the popup with the popup manager. Init plays the result sound and, by
 * product type, chooses an icon sprite and a localized description. An unknown product closes the
 * popup at once, and the close button likewise unregisters and destroys it through End.
 */
using UnityEngine;

public class PopUpPurchaseComplete : PopUp
{
    public UISprite ProductImg;
    public UILabel ProductExplain;
    public GameObject SpecialProduct;

    void Start()
    {
        // MainPanel falls back to a UIPanel on the same object only when none was assigned.
        if (null == MainPanel) MainPanel = this.gameObject.GetComponent<UIPanel>();
        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
    }

    /// <summary>
    /// Each case sets the icon and text, and nothing is reset between cases. The image therefore
    /// stays active for every product except the special skill box.
    /// </summary>
    public void Init(EProductType _id)
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.result);

        switch (_id)
        {
            case EProductType.one_fishswap_skill:
                {
                    // The single-skill texts follow one pattern: the skill name, then the
                    // ItemCount template formatted with 1, then the Get word, joined by spaces.
                    ProductImg.spriteName = "Icon_Item1";
                    ProductExplain.text = Localization.Get("Skill_ChangePosition") + " " + string.Format(Localization.Get("ItemCount"), 1) + " " + Localization.Get("Get");
                }
                break;
            case EProductType.one_fishingrod_skill:
                {
                    ProductImg.spriteName = "Icon_Item2";
                    ProductExplain.text = Localization.Get("Skill_FishingRod") + " " + string.Format(Localization.Get("ItemCount"), 1) + " " + Localization.Get("Get");
                }
                break;
            case EProductType.one_fishingnets_skill:
                {
                    ProductImg.spriteName = "Icon_Item3";
                    ProductExplain.text = Localization.Get("Skill_FishingNets") + " " + string.Format(Localization.Get("ItemCount"), 1)+" "+Localization.Get("Get");
                }
                break;
            case EProductType.pearltofish:
                {
                    // The pearl-to-fish exchange uses one localized explanation rather than a
                    // formatted count.
                    ProductImg.spriteName = "Shop_item_5";
                    ProductExplain.text = Localization.Get("pearltofish_Explain");
                }
                break;
            case EProductType.specialskillbox:
                {
                    // This bundle has no single icon, so ProductImg is hidden and the
                    // SpecialProduct group is shown instead.
                    ProductImg.gameObject.SetActive(false);
                    SpecialProduct.SetActive(true);
                    // Builds three lines, one per skill, each with
                    // GameDefine.SpecialSkillBoxAmount as the count, joined by newlines.
                    ProductExplain.text = Localization.Get("Skill_ChangePosition") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount)+" "+Localization.Get("Get")+"\n"+
                        Localization.Get("Skill_FishingRod") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount)+" "+Localization.Get("Get")+"\n"+
                        Localization.Get("Skill_FishingNets") + " " + string.Format(Localization.Get("ItemCount"), GameDefine.SpecialSkillBoxAmount)+" "+Localization.Get("Get");
                }
                break;
            case EProductType.pearlbox_1:
                {
                    ProductImg.spriteName = "Shop_item_0";
                    ProductExplain.text = Localization.Get("pearlbox_1_Explain");
                }
                break;
            case EProductType.pearlbox_2:
                {
                    ProductImg.spriteName = "Shop_item_1";
                    ProductExplain.text = Localization.Get("pearlbox_2_Explain");
                }
                break;
            case EProductType.pearlbox_3:
                {
                    ProductImg.spriteName = "Shop_item_2";
                    ProductExplain.text = Localization.Get("pearlbox_3_Explain");
                }
                break;
            case EProductType.pearlbox_4:
                {
                    ProductImg.spriteName = "Shop_item_3";
                    ProductExplain.text = Localization.Get("pearlbox_4_Explain");
                }
                break;
            case EProductType.pearlbox_5:
                {
                    ProductImg.spriteName = "Shop_item_4";
                    ProductExplain.text = Localization.Get("pearlbox_5_Explain");
                }
                break;
            case EProductType.no_adsbox:
                {
                    ProductImg.spriteName = "Shop_item_NoAD";
                    ProductExplain.text = Localization.Get("noads_Explain");
                }
                break;
            case EProductType.rollingmouse:
                {
                    ProductImg.spriteName = "Shop_RollingMouse";
                    ProductExplain.text = Localization.Get("rollingmouse_Reward");
                }
                break;
            case EProductType.facebook:
                {
                    ProductImg.spriteName = "Shop_Facebook";
                    ProductExplain.text = Localization.Get("facebook_Reward");
                }
                break;
            default:
                {
                    // Products without a case get no icon or text, so the popup is removed rather
                    // than shown empty.
                    End();
                }
                break;
        }
    }

    public void OnClick_Close()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        End();
    }

    /// <summary>
    /// RemovePopUp undoes the AddPopUp done in Start before the object is destroyed.
    /// </summary>
    void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(this.gameObject);
    }
}
