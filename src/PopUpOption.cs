/*
 * Runs the options popup. Start plays the popup sound, registers with the popup manager and calls
 * Init, which copies the stored settings from LocalDataManager into the indicators, the language
 * highlights and the volume slider. Each handler reads the stored value, flips or replaces it,
 * updates its indicator, writes it back and then tells the owning manager to apply it. A language
 * change rebuilds the popup through Reopen, and a completed cloud load resets the game. Every way
 * of closing the popup here goes through End, which unregisters it before destroying it.
 */
using UnityEngine;
using System.Collections;

public class PopUpOption : PopUp
{
    /// <summary>
    /// Platform button groups. Init shows the Android group and hides the iOS group on every
    /// platform.
    /// </summary>
    public GameObject Android;
    public GameObject IOS;

    /// <summary>
    /// Highlight widgets indexed 0 to 6 in the order of the trailing note. Init writes all seven
    /// indices, so the array needs at least seven entries.
    /// </summary>
    public UIWidget[] Language; //한국어, 영어, 일본어, 중국어(번체), 중국어(간체), 스페인어, 포루투갈어    

    /// <summary>
    /// Index 0 shows background music on and index 1 shows effects on. Sound_Get(true) and
    /// Sound_Set(true, …) address music, and false addresses effects.
    /// </summary>
    public GameObject[] Sound;
    /// <summary>
    /// Init loads this slider from the stored volume, and OnClick_BGM_Volum writes its value back.
    /// </summary>
    public UISlider BGM_Volum;

    public GameObject Push;
    public GameObject ShakeEffect;

    /// <summary>
    /// Registering with AddPopUp here pairs with RemovePopUp in End.
    /// </summary>
    void Start()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);

        Init();
    }

    public void Init()
    {
        //iOS, Android가 다름
        Android.SetActive(true);
        IOS.SetActive(false);

        //언어.
        switch (MonoSingleton<LocalDataManager>.instance.Language_Get())
        {
            case ELanguage.Korean:
                Language[0].color = GameDefine.YesBtnColor;
                Language[1].color = Color.gray;
                Language[2].color = Color.gray;
                Language[3].color = Color.gray;
                Language[4].color = Color.gray;
                Language[5].color = Color.gray;
                Language[6].color = Color.gray;
                break;
            case ELanguage.English:
                Language[0].color = Color.gray;
                Language[1].color = GameDefine.YesBtnColor;
                Language[2].color = Color.gray;
                Language[3].color = Color.gray;
                Language[4].color = Color.gray;
                Language[5].color = Color.gray;
                Language[6].color = Color.gray;
                break;
            case ELanguage.Japanese:
                Language[0].color = Color.gray;
                Language[1].color = Color.gray;
                Language[2].color = GameDefine.YesBtnColor;
                Language[3].color = Color.gray;
                Language[4].color = Color.gray;
                Language[5].color = Color.gray;
                Language[6].color = Color.gray;
                break;
            case ELanguage.TraditionalChinese:
                Language[0].color = Color.gray;
                Language[1].color = Color.gray;
                Language[2].color = Color.gray;
                Language[3].color = GameDefine.YesBtnColor;
                Language[4].color = Color.gray;
                Language[5].color = Color.gray;
                Language[6].color = Color.gray;
                break;
            case ELanguage.SimplifiedChinese:
                Language[0].color = Color.gray;
                Language[1].color = Color.gray;
                Language[2].color = Color.gray;
                Language[3].color = Color.gray;
                Language[4].color = GameDefine.YesBtnColor;
                Language[5].color = Color.gray;
                Language[6].color = Color.gray;
                break;
            case ELanguage.Spanish:
                Language[0].color = Color.gray;
                Language[1].color = Color.gray;
                Language[2].color = Color.gray;
                Language[3].color = Color.gray;
                Language[4].color = Color.gray;
                Language[5].color = GameDefine.YesBtnColor;
                Language[6].color = Color.gray;
                break;
            case ELanguage.Portuguese:
                Language[0].color = Color.gray;
                Language[1].color = Color.gray;
                Language[2].color = Color.gray;
                Language[3].color = Color.gray;
                Language[4].color = Color.gray;
                Language[5].color = Color.gray;
                Language[6].color = GameDefine.YesBtnColor;
                break;
        }

        //배경음악.
        Sound[0].SetActive(MonoSingleton<LocalDataManager>.instance.Sound_Get(true));
        //이펙트음.
        Sound[1].SetActive(MonoSingleton<LocalDataManager>.instance.Sound_Get(false));
        //배경음악 볼륨.
        BGM_Volum.value = MonoSingleton<LocalDataManager>.instance.Sound_BGM_Volum_Get();

        //Push.
        Push.SetActive(MonoSingleton<LocalDataManager>.instance.Push_Get());

        //화면 흔들림 효과.
        ShakeEffect.SetActive(MonoSingleton<LocalDataManager>.instance.ShakeEffect_Get());
    }

    /// <summary>
    /// Does nothing when the requested language is already stored, so tapping the highlighted
    /// language neither reloads text nor reopens the popup. Otherwise the order is: store the
    /// language, apply it to the running game, then rebuild this popup so its highlights and
    /// localized labels match.
    /// </summary>
    void TryChangeLanguage(ELanguage _type)
    {
        if (MonoSingleton<LocalDataManager>.instance.Language_Get() != _type)
        {
            MonoSingleton<LocalDataManager>.instance.Language_Set(_type);    //언어적용.
            MonoSingleton<GameManager>.instance.ChangeLanguage(_type); //바로 적용.
            StartCoroutine(Reopen());   //갱신을 위해서 옵션창을 껐다가 다시 열어줌.
        }
    }

    /// <summary>
    /// The curtain goes up before the one-second wait and comes down only after the replacement
    /// popup exists. The replacement is created before End runs. End must stay last, because
    /// destroying this GameObject stops the coroutine.
    /// </summary>
    IEnumerator Reopen()
    {
        MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(true);
        yield return MonoSingleton<TimeManager>.instance.Wait1Sec;

        MonoSingleton<UIManager>.instance.PopUpMgr.CreateOptionPopUp();
        MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(false);

        End();
    }

    public void OnClick_Language_EN()
    {
        TryChangeLanguage(ELanguage.English);
    }

    public void OnClick_Language_KO()
    {
        TryChangeLanguage(ELanguage.Korean);
    }

    public void OnClick_Language_JP()
    {
        TryChangeLanguage(ELanguage.Japanese);
    }

    public void OnClick_Language_CN_T()
    {
        TryChangeLanguage(ELanguage.TraditionalChinese);
    }

    public void OnClick_Language_CN_S()
    {
        TryChangeLanguage(ELanguage.SimplifiedChinese);
    }

    public void OnClick_Language_SP()
    {
        TryChangeLanguage(ELanguage.Spanish);
    }

    public void OnClick_Language_PO()
    {
        TryChangeLanguage(ELanguage.Portuguese);
    }

    /// <summary>
    /// Toggle pattern shared with the effect, push and shake handlers: invert the stored flag, show
    /// it, store it, then notify the manager. CheckMute_BGM runs after Sound_Set, so the stored
    /// flag is already updated when it is called.
    /// </summary>
    public void OnClick_BGM()
    {
        var temp = !MonoSingleton<LocalDataManager>.instance.Sound_Get(true);
        Sound[0].SetActive(temp);
        MonoSingleton<LocalDataManager>.instance.Sound_Set(true, temp);
        MonoSingleton<SoundManager>.instance.CheckMute_BGM();
    }

    //배경음악 볼륨.
    public void OnClick_BGM_Volum()
    {
        // Stores the slider's current value rather than toggling a flag, then CheckVolume_BGM is
        // called to apply it.
        MonoSingleton<LocalDataManager>.instance.Sound_BGM_Volum_Set(BGM_Volum.value);
        MonoSingleton<SoundManager>.instance.CheckVolume_BGM();
    }

    /// <summary>
    /// Same toggle as OnClick_BGM, but for effects, using Sound[1] and the false key.
    /// </summary>
    public void OnClick_Effect()
    {
        var temp = !MonoSingleton<LocalDataManager>.instance.Sound_Get(false);
        Sound[1].SetActive(temp);
        MonoSingleton<LocalDataManager>.instance.Sound_Set(false, temp);
        MonoSingleton<SoundManager>.instance.CheckMute_Effect();
    }

    /// <summary>
    /// LocalPushSetting is called only after the new push flag has been stored.
    /// </summary>
    public void OnClick_Push()
    {
        var temp = !MonoSingleton<LocalDataManager>.instance.Push_Get();
        Push.SetActive(temp);
        MonoSingleton<LocalDataManager>.instance.Push_Set(temp);
        MonoSingleton<GameManager>.instance.LocalPushSetting();

        // The Tui notification is cancelled on every toggle, both when turning push on and when
        // turning it off.
        LocalNotification.CancelNotification((int)PushNotification.Tui);
    }

    /// <summary>
    /// Besides storing the flag, it writes the flag straight into FishCellMgr so the running game
    /// follows the change at once.
    /// </summary>
    public void OnClick_ShakeEffect()
    {
        var temp = !MonoSingleton<LocalDataManager>.instance.ShakeEffect_Get();
        ShakeEffect.SetActive(temp);
        MonoSingleton<LocalDataManager>.instance.ShakeEffect_Set(temp);

        MonoSingleton<GameManager>.instance.FishCellMgr.ShakeEffect = temp;
    }

    /// <summary>
    /// Opens the tutorial first, then closes this popup.
    /// </summary>
    public void OnClick_Help()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.CreateTutorialPopUp();
        End();
    }

    /// <summary>
    /// A user who is not logged in only gets the login prompt, and the save is not retried
    /// afterward, so it needs another tap. Once logged in, the game is paused and the curtain is
    /// raised before CloudDataProcess(true, …) starts. The callback lowers the curtain before it
    /// shows the result box, and the options popup stays open after a save.
    /// </summary>
    public void OnClick_Save()
    {
        //로그인이 안되어있는지 검사.
        if (MonoSingleton<GameManager>.instance.LoginSystem.IsLogin() == false)
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Login();
            return;
        }

        //게임의 진행을 막음.
        MonoSingleton<GameManager>.instance.PauseSave();

        //네트워크 막.
        MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(true);

        //저장 시작.
        MonoSingleton<GameManager>.instance.CloudDataProcess(true, (_Status) =>
            {
                //네트워크 막 해제.
                MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(false);

                //출력 텍스트.
                string _Msg = string.Empty;

                // Each status maps to a localized message key. A status outside these four leaves
                // the message empty, and the box still appears.
                switch (_Status)
                {
                    case CloudStatus.Complete:
                        _Msg = Localization.Get("Cloud_Complete");
                        break;
                    
                    case CloudStatus.Error:
                        _Msg = Localization.Get("Cloud_Error");
                        break;
                    
                    case CloudStatus.ErrorID:
                        _Msg = Localization.Get("Cloud_DifferentID");
                        break;
                    
                    case CloudStatus.ErrorNoData:
                        _Msg = Localization.Get("Cloud_NoData");
                        break;
                }

                //결과 표시.
                MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(
                    Localization.Get("Option"),
                    _Msg,
                    Localization.Get("Confirm"),
                    string.Empty,
                    null,
                    BoxBtnType.One
                );
            }
        );

        return;
    }

    /// <summary>
    /// Uses the same login gate as saving. A two-button confirmation comes first, and only Confirm
    /// starts CloudDataProcess(false, …). Unlike saving, this path does not call PauseSave.
    /// </summary>
    public void OnClick_Load()
    {
        //로그인이 안되어있는지 검사.
        if (MonoSingleton<GameManager>.instance.LoginSystem.IsLogin() == false)
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Login();
            return;
        }

        MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(
            Localization.Get("Option"),
            Localization.Get("Load_Notification"),
            Localization.Get("Confirm"),
            Localization.Get("Close"),
            (_Ok) =>
            {
                // Close or any other negative answer drops out here, before the curtain is raised.
                if (_Ok == false)
                    return;

                //네트워크 막.
                MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(true);

                //복구 시작.
                MonoSingleton<GameManager>.instance.CloudDataProcess(false, (_Status) =>
                {
                    //네트워크 막 해제.
                    MonoSingleton<TimeManager>.instance.NetworkCheckCurtain(false);

                    string _Msg = string.Empty;
                    switch (_Status)
                    {
                        // A completed load resets the game and closes this popup without a result
                        // box. The error cases below keep the popup open and show a one-button
                        // message.
                        case CloudStatus.Complete:
                            MonoSingleton<GameManager>.instance.GameReset();
                            End();
                            break;
                        
                        case CloudStatus.Error:
                            _Msg = Localization.Get("Cloud_Error");
                            MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(
                                Localization.Get("Option"),
                                _Msg,
                                Localization.Get("Confirm"),
                                string.Empty,
                                null,
                                BoxBtnType.One
                            );
                            break;
                        
                        case CloudStatus.ErrorID:
                            _Msg = Localization.Get("Cloud_DifferentID");
                            MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(
                                Localization.Get("Option"),
                                _Msg,
                                Localization.Get("Confirm"),
                                string.Empty,
                                null,
                                BoxBtnType.One
                            );
                            break;
                        
                        case CloudStatus.ErrorNoData:
                            _Msg = Localization.Get("Cloud_NoData");
                            MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(
                                Localization.Get("Option"),
                                _Msg,
                                Localization.Get("Confirm"),
                                string.Empty,
                                null,
                                BoxBtnType.One
                            );
                            break;
                    }
                });
            },
            BoxBtnType.Two
        );
    }

    /// <summary>
    /// There is no login check here; RestorePurchases is called directly.
    /// </summary>
    public void OnClick_Restore()
    {
        //로그인에 따른 구매 기록 구하기.
        MonoSingleton<GameManager>.instance.PurchaserManager.RestorePurchases();
    }

    /// <summary>
    /// Only prompts for login. When the user is already logged in, the tap does nothing.
    /// </summary>
    public void OnClick_ConnectAccount()
    {
        //로그인 유무 검사.
        if (MonoSingleton<GameManager>.instance.LoginSystem.IsLogin() == false)
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Login();
        }
    }

    /// <summary>
    /// When logged out, the tap only starts the login, and the leaderboard needs a second tap.
    /// Achievements below work the same way.
    /// </summary>
    public void OnClick_Leaderboard()
    {
        //로그인 유무 검사.
        if (MonoSingleton<GameManager>.instance.LoginSystem.IsLogin() == false)
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Login();
        }
        else
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Btn_Game_Leaderboard();
        }
    }

    public void OnClick_Achievement()
    {
        //로그인 유무 검사.
        if (MonoSingleton<GameManager>.instance.LoginSystem.IsLogin() == false)
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Login();
        }
        else
        {
            MonoSingleton<GameManager>.instance.LoginSystem.Btn_Game_Achievement();
        }
    }

    /// <summary>
    /// Opens a fixed external page through Application.OpenURL.
    /// </summary>
    public void OnClick_MoreGames()
    {
        Application.OpenURL("http://moregames.example/games");
    }

    /// <summary>
    /// Only this close path plays the button sound. The help, language and load paths call End
    /// directly.
    /// </summary>
    public void OnClick_No()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        End();
    }

    /// <summary>
    /// Unregisters before destroying, so the popup manager drops its entry for this popup before
    /// the object goes away.
    /// </summary>
    void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
}
