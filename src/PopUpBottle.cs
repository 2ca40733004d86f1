/*
 * Runs a popup where a finished ad grants one random skill item. Start shows only the ad button
 * and registers the popup. The ad result comes back through a lambda that starts a coroutine,
 * which applies it a frame later in Callback_AD. On success, the highlight moves onto the chosen
 * skill, the ad button gives way to a label naming the prize, and one unit of the matching
 * currency is added.
 */
using System.Collections;
using UnityEngine;

public class PopUpBottle : PopUp
{
    [SerializeField]
    GameObject ChoiceEffect;
    [SerializeField]
    GameObject[] Skills;
    [SerializeField]
	GameObject Btn_AD;
    [SerializeField]
    UILabel Btn_End;

    /// <summary>
    /// Set once a reward is granted; after that, a further click only hides the ad button instead
    /// of requesting another ad.
    /// </summary>
    bool PlayedAD = false;

	void Start ()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

        ChoiceEffect.SetActive(false);
        Btn_AD.SetActive(true);
        Btn_End.gameObject.SetActive(false);

        if (null == MainPanel)
            MainPanel = gameObject.GetComponent<UIPanel>();

        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
	}

    public void OnClick_BtnAD()
    {
		if(PlayedAD)
        {
            Btn_AD.SetActive(false);
            return;
        }

		MonoSingleton<AdvertisementManager>.instance.RequestAD((_reward) => StartCoroutine(CheckReward(_reward)));
    }

    IEnumerator CheckReward (bool _reward)
    {
        // Waits one frame, so the result is applied from this popup's coroutine rather than inside
        // the ad manager's callback.
        yield return null;

        Callback_AD(_reward);
    }

    void Callback_AD(bool _finished)
    {
        // An unfinished ad (false) changes nothing, so the ad button stays available for another
        // try.
        if(_finished)
        {
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.result);

            PlayedAD = true;
			// The integer Random.Range excludes its max, so RandIdx is 0, 1 or 2, which indexes
			// Skills and matches the three cases below.
			int RandIdx = Random.Range(0, 3);
            // Reparenting and zeroing localPosition centres the highlight on the chosen skill.
            ChoiceEffect.transform.parent = Skills[RandIdx].transform;
            ChoiceEffect.transform.localPosition = Vector3.zero;

            ChoiceEffect.SetActive(true);
            Btn_AD.SetActive(false);
            Btn_End.gameObject.SetActive(true);

			switch(RandIdx)
            {
                case 0:
                    Btn_End.text = Localization.Get("Skill_ChangePosition") 
                                    + " " + string.Format(Localization.Get("ItemCount"), 1);

                    MonoSingleton<GameManager>.instance.AddData(ECurrencyType.Swap, 1);
                    break;
                case 1:
                    Btn_End.text = Localization.Get("Skill_FishingRod") 
                                    + " " + string.Format(Localization.Get("ItemCount"), 1);

                    MonoSingleton<GameManager>.instance.AddData(ECurrencyType.Rod, 1);
                    break;
                case 2:
                    Btn_End.text = Localization.Get("Skill_FishingNets") 
                                    + " " + string.Format(Localization.Get("ItemCount"), 1);

                    MonoSingleton<GameManager>.instance.AddData(ECurrencyType.Nets, 1);
                    break;
            }
        }
    }

    public void OnClick_Close()
    {
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        End();
    }

    void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
}
