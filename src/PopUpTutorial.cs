/*
 * Two-page tutorial popup: After and Before swap which page and which buttons are active, and No
 * reopens the island menu and then closes the popup.
 */
using UnityEngine;

public class PopUpTutorial : PopUp {

	/// <summary>
	/// Expects at least two pages and three buttons; btns[2] shows on the first page only, and
	/// btns[0] and btns[1] on the second.
	/// </summary>
	public GameObject[] tutorialObj;
    public GameObject[] btns;

    private void Start()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
        tutorialObj[0].SetActive(true);
        tutorialObj[1].SetActive(false);
        btns[0].SetActive(false);
        btns[1].SetActive(false);
        btns[2].SetActive(true);
    }

    public void OnClick_No()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        // The menu is asked to fade in before the popup removes itself.
        MonoSingleton<UIManager>.instance.Island_Menu.SetState(EMenuState.Openning);
        End();
    }

    public void OnClick_After()
    {
        tutorialObj[0].SetActive(false);
        tutorialObj[1].SetActive(true);
        btns[0].SetActive(true);
        btns[1].SetActive(true);
        btns[2].SetActive(false);
    }

    public void OnClick_Before()
    {
        tutorialObj[0].SetActive(true);
        tutorialObj[1].SetActive(false);
        btns[0].SetActive(false);
        btns[1].SetActive(false);
        btns[2].SetActive(true);
    }

    #region End Function
    private void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
    #endregion
}
