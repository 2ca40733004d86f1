/*
 * Runs the island top menu. It fades the menu widget in and out through Close, Closing, Open and
 * Openning states, and routes top button taps from UIMenuBtn into popups, zoom, adopt or build
 * mode. The TweenAlpha finish callback turns the moving states into settled ones. Build mode
 * activates its own button and disables the rest. Tapping a non-enabled button while in create
 * mode leaves create mode, re-enables all buttons and restarts a timer that fades the menu after a
 * ten second wait. While the UI is in Adopt mode, every button except adopt returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMenu : MonoBehaviour 
{
    /// <summary>
    /// The starting state, applied in Start; the tween finish callback also reads it to pick the
    /// settled state.
    /// </summary>
    public EMenuState State = EMenuState.Close;
    private TweenAlpha tween_Alpha;
    private UIWidget widget;

    //ShareReward
    public GameObject ShareRewardObj;
    /// <summary>
    /// Book reward badge; CheckBookReward sets it, and a book button tap hides it.
    /// </summary>
    public GameObject BookRewardObj;

    /// <summary>
    /// The buttons this menu drives; each button's state decides what its tap does in OnBtnEvent.
    /// </summary>
    public UIMenuBtn[] MenuBtns;

    void Start ()
    {
        tween_Alpha = gameObject.GetComponent<TweenAlpha>();
        if (null == tween_Alpha)
        {
            Debug.LogError("UIMenu : Can not find TweenAlpha");
        }
        else
        {
            // The finish callback is set once here, so every fade ends in Finish_TweenCallBack.
            tween_Alpha.SetOnFinished(Finish_TweenCallBack);
        }

        widget = gameObject.GetComponent<UIWidget>();
        if (null == widget)
        {
            Debug.LogError("UIMenu : Can not find UIWidget");
        }

        // SetState needs tween_Alpha and widget, so it runs after both lookups.
        SetState(State);

        Init();
    }

    public void Init()
    {
        AllBtnStateChange(EBtnState.enabled);
    }

    private void CheckShareReward()
    {
        ShareRewardObj.SetActive(MonoSingleton<GameManager>.instance.CanShareReward());
    }

    public void CheckBookReward()
    {
        // Cat badge condition: EliteCat[0] is false and the new cat count is zero.
        bool isUpdateCatImage = MonoSingleton<GameManager>.instance.CatMgr.EliteCat[0] == false && MonoSingleton<GameManager>.instance.CatMgr.GetNewCatCount() == 0;
        bool isUpdateFinBuilding = false;

        // Buildings are checked only when EliteCat[1] is false, and CheckBuildingBook runs before
        // they are read. Example: with EliteCat[1] false and every building at F3, the badge shows
        // even if the cat condition fails.
        if (MonoSingleton<GameManager>.instance.CatMgr.EliteCat[1] == false)
        {
            isUpdateFinBuilding = true;
            MonoSingleton<GameManager>.instance.IslandMgr.CheckBuildingBook();

            for (int i = 0; i < MonoSingleton<GameManager>.instance.IslandMgr.Buildings.Length; ++i)
            {
                // The flag stays true only if every building reads F3; an empty list also leaves it
                // true.
                if (MonoSingleton<GameManager>.instance.IslandMgr.Buildings[i] != (int)EBuildingFloor.F3)
                {
                    isUpdateFinBuilding = false;
                }
            }
        }

        BookRewardObj.SetActive(isUpdateCatImage || isUpdateFinBuilding);
    }

    #region State
    public void SetState(EMenuState _state)
    {
        // Calls on an inactive menu are dropped, including the tween finish and timer calls.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        switch(_state)
        {
            // Close and Open set alpha at once, with no tween.
            case EMenuState.Close:
                widget.alpha = 0.0f;
                State = _state;
                break;
            case EMenuState.Closing:
                // Repeated Closing calls are ignored, so a running fade out is not restarted.
                if (State == EMenuState.Close || State == EMenuState.Closing)
                    return;
                State = _state;
                if (null != tween_Alpha)
                {
                    tween_Alpha.ResetToBeginning();
                    tween_Alpha.from = 1.0f;
                    tween_Alpha.to = 0.0f;
                    tween_Alpha.PlayForward();
                }
                break;
            case EMenuState.Open:
                widget.alpha = 1.0f;
                State = _state;
                break;
            case EMenuState.Openning:
                // With no activated button, the auto-hide timer restarts here even when the menu
                // is already open, so each Openning call pushes the fade out back by another ten
                // second wait. StopAllCoroutines also cancels any earlier timer.
                if (!HasAnyActivatedBtn()) {
                    StopAllCoroutines();
                    StartCoroutine(DisableMenu());
                }
                if (State == EMenuState.Open || State == EMenuState.Openning)
                    return;
                // The share badge is refreshed only when the menu actually starts fading in.
                CheckShareReward();
                State = _state;
                if (null != tween_Alpha)
                {
                    tween_Alpha.ResetToBeginning();
                    tween_Alpha.from = 0.0f;
                    tween_Alpha.to = 1.0f;
                    tween_Alpha.PlayForward();
                }
                break;
        }
    }


    //**Be carefull the alpha will change to 1 if after tween completed
    public void Finish_TweenCallBack()
    {
        // A finish from Closing settles to Close and a finish from Openning settles to Open, which
        // pins alpha to 0 or 1.
        switch(State)
        {
            case EMenuState.Closing:
            case EMenuState.Close:
                SetState(EMenuState.Close);
                break;
            case EMenuState.Openning:
            case EMenuState.Open:
                SetState(EMenuState.Open);
                break;
        }
    }
    #endregion

    #region 버튼 비활성화 시간 체크 함수
    IEnumerator DisableMenu()
    {
        // After the wait the menu fades out, unless StopAllCoroutines in Openning or build mode
        // cancels the timer first.
        yield return MonoSingleton<TimeManager>.instance.Wait10Sec;
        SetState(EMenuState.Closing);
    }
    #endregion

    #region Button Event
    /// <summary>
    /// _state is the tapped button's own state. Enabled runs the action at once, while activated or
    /// disabled acts only in create mode, leaving create mode first. Example: during build the
    /// other buttons are disabled, so a shop tap ends create mode, re-enables every button,
    /// restarts the timer and opens the shop.
    /// </summary>
    public void OnBtnEvent(ETopBtn _topBtn, EBtnState _state)
    {
        switch(_topBtn)
        {
            case ETopBtn.camera:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.PopUpMgr.CreateScreenshotMain();
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.CreateScreenshotMain();
                }
                // The share badge hides on every camera tap that gets past the Adopt check, even
                // when nothing opens.
                ShareRewardObj.SetActive(false);
                break;
            case ETopBtn.shop:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.CreateShopPopUp();
                }
                break;
            case ETopBtn.zoom:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                // The meow plays before the state check, so it sounds even when the tap does
                // nothing.
                MonoSingleton<SoundManager>.instance.PlayMeow();
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.ChangeUIMode(UIMode.ZoomIn);
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.ChangeUIMode(UIMode.ZoomIn);
                }
                break;
            case ETopBtn.map:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.PopUpMgr.CreateMapPopUp();
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.CreateMapPopUp();
                }
                break;
            // Adopt has no Adopt mode check, so it stays usable while adopting.
            case ETopBtn.adopt:
                MonoSingleton<SoundManager>.instance.PlayMeow();
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<GameManager>.instance.IslandMgr.AdoptMode();
                    }
                }
                else
                {
                    MonoSingleton<GameManager>.instance.IslandMgr.AdoptMode();
                }
                break;
            case ETopBtn.build:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                MonoSingleton<SoundManager>.instance.PlayMeow();
                // Only an activated build button ends create mode; a disabled one does nothing.
                if (_state == EBtnState.activated)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                    }
                }
                else if (_state == EBtnState.enabled)
                {
                    // Entering build stops the auto-hide timer, so the menu stays up while
                    // building.
                    StopAllCoroutines();
                    // Marks build activated and disables every other button, which routes their
                    // taps through the create mode branch.
                    BtnActivate(ETopBtn.build, false);
                    MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(true);
                }
                break;
            case ETopBtn.option:
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.PopUpMgr.CreateOptionPopUp();
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.CreateOptionPopUp();
                }
                break;
            case ETopBtn.book:
                #region Book
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;

                // The book badge hides on every tap that gets past the Adopt check.
                BookRewardObj.SetActive(false);

                if (_state != EBtnState.enabled)
                {
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        StartCoroutine(DisableMenu());
                        AllBtnStateChange(EBtnState.enabled);
                        MonoSingleton<GameManager>.instance.IslandMgr.CreateMode(false);
                        MonoSingleton<UIManager>.instance.PopUpMgr.CreateBookPopUp();
                    }
                }
                else
                {
                    MonoSingleton<UIManager>.instance.PopUpMgr.CreateBookPopUp();
                }
                #endregion
                break;
            case ETopBtn.moregames:
                #region MoreGames
                if (MonoSingleton<UIManager>.instance.Mode == UIMode.Adopt) return;
                if (_state != EBtnState.enabled)
                {
                    // Unlike the other buttons, this branch keeps create mode and the button
                    // states as they are.
                    if (MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode)
                    {
                        Application.OpenURL("http://moregames.example/");
                    }
                }
                else
                {
                    Application.OpenURL("http://moregames.example/");
                }
                #endregion
                break;
        }
    }

    void BtnActivate(ETopBtn _activateBtn, bool _otherEnable = true)
    {
        // Every button whose type matches is activated; the others become enabled, or disabled
        // when _otherEnable is false.
        for(int i = 0; i < MenuBtns.Length; ++i)
        {
            if(MenuBtns[i].Button == _activateBtn)
            {
                MenuBtns[i].SetState(EBtnState.activated);
            }
            else
            {
                MenuBtns[i].SetState(_otherEnable == true ? EBtnState.enabled : EBtnState.disabled);
            }
        }
    }

    void AllBtnStateChange(EBtnState _to)
    {
        for(int i = 0; i < MenuBtns.Length; ++i)
        {
            MenuBtns[i].SetState(_to);
        }
    }

    /// <summary>
    /// Sets only the buttons matching _btn and leaves the rest unchanged.
    /// </summary>
    void BtnStateChange(ETopBtn _btn, EBtnState _to)
    {
        for (int i = 0; i < MenuBtns.Length; ++i)
        {
            if (MenuBtns[i].Button == _btn)
            {
                MenuBtns[i].SetState(_to);
            }
        }
    }

    /// <summary>
    /// Returns true on the first activated button; an empty array gives false.
    /// </summary>
    bool HasAnyActivatedBtn() {
        for (int i = 0; i < MenuBtns.Length; ++i) {
            if (EBtnState.activated == MenuBtns[i].State) {
                return true;
            }
        }

        return false;
    }

    #endregion
}
