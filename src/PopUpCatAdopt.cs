/*
 * Runs the cat adoption screen. A boat tweens in carrying up to three sleeping cats, the player
 * picks one and pays for it, and the adopted cat leaves on a separate boat. The offered ids and
 * the time they were drawn live in an AdoptCatData saved per island type. On open, that data is
 * reloaded, or redrawn when missing or older than the refresh period. CatObjs mirrors listCatId
 * seat by seat, with null matching -1 for an empty seat. Closing, refreshing and expiry all run
 * the exit tween, whose finish callback either redraws and sails back in or ends the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AdoptCatData
{
    public List<int> listCatId = new List<int>(3);
    public DateTime ViewTime = DateTime.MinValue;   // 보상화면 처리시간
}

public class PopUpCatAdopt : PopUp
{
    [SerializeField]
    UIWidget Layout;

    [SerializeField]
    TweenPosition tweenPos;
    [SerializeField]
    Vector3 TweenStartPos;
    [SerializeField]
    Vector3 TweenEndPos;

    [SerializeField]
    TweenScale ViewObj;

    [SerializeField]
    UILabel View_RefreshTime;

    [SerializeField]
    GameObject ChoiceNoti;
    [SerializeField]
    GameObject FullNoti;

    [SerializeField]
    TweenScale Box;
    [SerializeField]
    UISprite Box_Button_img;
    [SerializeField]
    UISprite Box_Currency_img;
    [SerializeField]
    UILabel Box_Currency_Val;

    [SerializeField]
    GameObject[] SitPos;

    [SerializeField]
    TweenPosition SingleBoat;

    [SerializeField]
    PurchaseObject NormalCat;
    [SerializeField]
    PurchaseObject SpecialCat;

    [SerializeField]
    PurchaseObject AdoptRefresh;

    /// <summary>
    /// The cat riding SingleBoat after adoption; it is detached from CatObjs, and this popup
    /// destroys it when the next adoption replaces it.
    /// </summary>
    Cat EffectCat;

    List<Cat> CatObjs = new List<Cat>(3);

    AdoptCatData m_AdoptData = new AdoptCatData();

    /// <summary>
    /// Stays -1 until OpenBox records a seat; OnClick_Adopt treats -1 as no selection and just
    /// hides the box.
    /// </summary>
    int iAdoptIndex = -1;

    Vector3 vSelectScale = new Vector3(1.5f, 1.5f, 1.5f);

    // ------------------ 함수 --------------------

    void Start()
    {
        if (null == MainPanel)
            MainPanel = gameObject.GetComponent<UIPanel>();

        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
        // The menu goes to Closing here and back to Openning in End, so the two calls stay paired.
        MonoSingleton<UIManager>.instance.Island_Menu.SetState(EMenuState.Closing);

        // Setting
        SetBoxActive(false);
        ViewObj.gameObject.SetActive(false);

        int iNewCatCnt = MonoSingleton<GameManager>.instance.CatMgr.GetNewCatCount();

        // The new cat count drives three things: under 4 hides the refresh timer, exactly 0 shows
        // FullNoti, and 4 or more starts the countdown coroutine.
        SetFull(iNewCatCnt < 4);

        FullNoti.SetActive(iNewCatCnt == 0);

        AdoptDataLoad();
        TweenStart(true);

        if (iNewCatCnt >= 4)
            StartCoroutine(UpdateRefreshTime());

        // 높이 1280 기준으로 화면 비율에 맞춘 크기
        var DeviceHeight = (int)(1280f / Screen.height * Screen.height);
        // Height comes to about 1280 and width keeps the screen aspect; for example, on a
        // 1920x1080 screen, 1280/1080*1920 ≈ 2275.6, which is cast down to 2275.
        var DeviceWidth = (int)(1280f / Screen.height * Screen.width);

        Layout.SetDimensions(DeviceWidth, DeviceHeight);
    }

    IEnumerator UpdateRefreshTime()
    {
        while (true)
        {
            // Remaining time is ViewTime plus the refresh period minus real time. ViewTime is
            // renewed only by NewAdoptData, after the exit tween started by RefreshEvent finishes.
            TimeSpan CurProgessTime = (m_AdoptData.ViewTime.AddHours(GameDefine.AdoptCatRefreshTimeH))
                                        - MonoSingleton<TimeManager>.instance.GetRealTime;

            if (CurProgessTime.TotalSeconds < 0)
            {
                RefreshEvent();
            }

            // Uses the TimeSpan hour, minute and second components; for example, 1h 5m 9s left
            // shows 01:05:09.
            View_RefreshTime.text = string.Format("{0:00}:{1:00}:{2:00}",
                                        CurProgessTime.Hours, CurProgessTime.Minutes, CurProgessTime.Seconds);

            yield return MonoSingleton<TimeManager>.instance.Wait1Sec;
        }
    }

    void RefreshEvent()
    {
        // Hides the cats and the box, then sails the boat out; OnFinishRefreshEventTween redraws
        // and sails back in.
        ViewObj.gameObject.SetActive(false);
        SetBoxActive(false);
        TweenStart(false, true);
    }

    void SetFull(bool _full)
    {
        // True hides both the refresh timer and ChoiceNoti; false shows the timer and leaves
        // ChoiceNoti as it is.
        View_RefreshTime.gameObject.SetActive(!_full);

        if (_full)
            ChoiceNoti.SetActive(!_full);
    }

    /// <summary>
    /// 저장된 입양 데이터 로드
    /// </summary>
    void AdoptDataLoad()
    {
        MonoSingleton<LocalDataManager>.instance.Island_AdoptData_Get(MonoSingleton<GameManager>.instance.IslandMgr.IslandType,
                                                                        ref m_AdoptData);

        // With no saved offer for this island, the first draw is normal cats only; an expired
        // offer is redrawn with special cats allowed.
        if (DateTime.MinValue == m_AdoptData.ViewTime)
        {
            NewAdoptData(true);
        }
        else if ((m_AdoptData.ViewTime.AddHours(GameDefine.AdoptCatRefreshTimeH)) 
                < MonoSingleton<TimeManager>.instance.GetRealTime)
        {
            NewAdoptData(false);
        }
        else
        {
            // A still-valid offer is rebuilt seat by seat, and -1 seats add null placeholders so
            // CatObjs indices keep matching listCatId.
            for (int j = 0; j < m_AdoptData.listCatId.Count; j++)
            {
                CreateCatObj(j, m_AdoptData.listCatId[j]);
            }
        }
    }

    void AdoptDataSave()
    {
        // Keyed by the current island type, the same key AdoptDataLoad reads back.
        MonoSingleton<LocalDataManager>.instance.Island_AdoptData_Set(MonoSingleton<GameManager>.instance.IslandMgr.IslandType,
                                                                        m_AdoptData);
    }

    /// <summary>
    /// 새로운 입양 데이터 작성
    /// </summary>
    /// <param name="_onlyNormalCat">노말 고양이 여부</param>
    void NewAdoptData(bool _onlyNormalCat = false)
    {
        // Restarts the refresh period from now.
        m_AdoptData.ViewTime = MonoSingleton<TimeManager>.instance.GetRealTime;

        List<int> listCatId = new List<int>();
        // NewAdoptCats fills listCatId with candidate ids. Four or more candidates keep the
        // refresh timer visible through SetFull.
        MonoSingleton<GameManager>.instance.CatMgr.NewAdoptCats(ref listCatId, _onlyNormalCat);
        SetFull(listCatId.Count < 4);

        // Draws up to three different cats without replacement. If fewer are available, the
        // extra saved seats are emptied (-1, cat removed), as an adopted seat is.
        for (int j = 0; j < 3; j++)
        {
            if (0 == listCatId.Count)
            {
                if (j < m_AdoptData.listCatId.Count)
                    m_AdoptData.listCatId[j] = -1;
                if (j < CatObjs.Count && null != CatObjs[j])
                {
                    Destroy(CatObjs[j].gameObject);
                    CatObjs[j] = null;
                }
                continue;
            }

            // Drawing a random index and then removing it prevents a repeated id; with five
            // candidates, seat 0 draws from 5, seat 1 from 4 and seat 2 from 3.
            int iRnd = UnityEngine.Random.Range(0, listCatId.Count);

            if (j < m_AdoptData.listCatId.Count)
            {
                m_AdoptData.listCatId[j] = listCatId[iRnd];
            }
            else
            {
                m_AdoptData.listCatId.Add(listCatId[iRnd]);
            }

            CreateCatObj(j, listCatId[iRnd]);
            listCatId.RemoveAt(iRnd);
        }

        // Saved once, after all three seats are set.
        AdoptDataSave();
    }

    void CreateCatObj(int iPos, int iCatId)
    {
        // An index below CatObjs.Count replaces that seat. Otherwise the cat is appended, which
        // lands at iPos when iPos equals Count, as in both callers' ascending loops.
        if (iPos < CatObjs.Count)
        {
            // -1 on an existing seat leaves that seat unchanged.
            if (iCatId == -1)
                return;

            if (null != CatObjs[iPos])
            {
                Destroy(CatObjs[iPos].gameObject);
                CatObjs[iPos] = null;
            }

            Cat cat = NGUITools.AddChild(SitPos[iPos], ResourcesManager.instance.GetCatPrefab(iCatId)).GetComponent<Cat>();

            // New cats sit asleep and draw one depth above the popup panel.
            cat.eState = CatState.Sleep;
            cat.Editor_ChangeSet();
            cat.ChangePanelDepth(MainPanel.depth + 1);

            CatObjs[iPos] = (cat);
        }
        else
        {
            if (iCatId == -1)
            {
                CatObjs.Add(null);
                return;
            }

            Cat cat = NGUITools.AddChild(SitPos[iPos], ResourcesManager.instance.GetCatPrefab(iCatId)).GetComponent<Cat>();

            cat.eState = CatState.Sleep;
            cat.Editor_ChangeSet();
            cat.ChangePanelDepth(MainPanel.depth + 1);

            CatObjs.Add(cat);
        }
    }

    void TweenStart(bool _Start, bool _refreshEvent = false)
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.boat);

        tweenPos.ResetToBeginning();
        // True sails in from TweenStartPos to TweenEndPos; false runs the same path back out.
        tweenPos.from = (_Start) ? TweenStartPos : TweenEndPos;
        tweenPos.to = (_Start) ? TweenEndPos : TweenStartPos;
        tweenPos.PlayForward();

        // Finish callbacks are added with oneShot true, so each removes itself after firing and
        // callbacks from earlier trips do not run again.
        if (_Start)
            tweenPos.AddOnFinished(OnFinishStartTween, true);
        else if (_refreshEvent)
            tweenPos.AddOnFinished(OnFinishRefreshEventTween, true);
        else
            tweenPos.AddOnFinished(OnFinishEndTween, true);
    }

    void OnFinishStartTween()
    {
        ViewObj.gameObject.SetActive(true);
    }

    void OnFinishRefreshEventTween()
    {
        // The default argument false lets this redraw include special cats.
        NewAdoptData();
        TweenStart(true);
    }

    void OnFinishEndTween()
    {
        End();
    }

    public void OnClick_AdoptCat_Sit1()
    {
        SelectCatAni(0);
    }

    public void OnClick_AdoptCat_Sit2()
    {
        SelectCatAni(1);
    }

    public void OnClick_AdoptCat_Sit3()
    {
        SelectCatAni(2);
    }

    void SelectCatAni(int _iIndex)
    {
        // 울음 소리
        MonoSingleton<SoundManager>.instance.PlayMeow();

        ChoiceNoti.SetActive(false);

        // Clicks on an out-of-range or emptied seat are ignored.
        if (_iIndex < CatObjs.Count
            && null != CatObjs[_iIndex])
        {
            // Tapping the cat already Adopting returns it to Sleep at normal scale and hides the
            // box. Any other tap makes that cat the only Adopting one, enlarged by vSelectScale,
            // and opens the box.
            if (CatObjs[_iIndex].eState == CatState.Adopting)
            {
                CatObjs[_iIndex].transform.localScale = Vector3.one;
                CatObjs[_iIndex].eState = CatState.Sleep;
                CatObjs[_iIndex].Prepare_State();
                SetBoxActive(false);
            }
            else
            {
                for (int j = 0; j < CatObjs.Count; j++)
                {
                    if (null != CatObjs[j])
                    {
                        CatObjs[j].eState = (j == _iIndex) ? CatState.Adopting : CatState.Sleep;
                        CatObjs[j].transform.localScale = (j == _iIndex) ? vSelectScale : Vector3.one;
                        CatObjs[j].Prepare_State();
                    }
                }
                OpenBox(_iIndex); // 박스 UI를 오픈 한다.
            }
        }
    }

    void OpenBox(int _iIndex)
    {
        if (_iIndex < CatObjs.Count
            && null != CatObjs[_iIndex])
        {
            //박스 띄우는 효과음
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

            iAdoptIndex = _iIndex;

            // Ids below 35 are priced with NormalCat in Fish and others with SpecialCat in Pearl;
            // OnClick_Adopt uses the same test to choose which purchase to run.
            bool isFishCat = m_AdoptData.listCatId[_iIndex] < 35;

            Box_Currency_img.spriteName = isFishCat
                        ? GameDefine.GetCurrencyImgName(ECurrencyType.Fish)
                        : GameDefine.GetCurrencyImgName(ECurrencyType.Pearl);
            Box_Currency_img.MakePixelPerfect();

            Box_Currency_Val.text = isFishCat ? NormalCat.GetPriceString() : SpecialCat.GetPriceString();
            Box_Button_img.color = isFishCat ? GameDefine.YesBtnColor : GameDefine.NoBtnColor;

            SetBoxActive(true);
            // Resetting before PlayForward replays the pop-in scale tween each time the box opens.
            Box.ResetToBeginning();
            Box.PlayForward();
        }
    }

    void SetBoxActive(bool _active)
    {
        Box.gameObject.SetActive(_active);
    }

    public void OnClick_Adopt()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        if (-1 == iAdoptIndex)
        {
            SetBoxActive(false);
            return;
        }

        if (iAdoptIndex < CatObjs.Count
            && null != CatObjs[iAdoptIndex])
        {
            bool isFishCat = m_AdoptData.listCatId[iAdoptIndex] < 35;

            if (isFishCat)
            {
                // The result arrives in Callback_Adopt, which reads iAdoptIndex again at that
                // point.
                NormalCat.RequestBuy(Callback_Adopt);
            }
            else
            {
                SpecialCat.RequestBuy(Callback_Adopt);
            }
        }
    }

    void Callback_Adopt(EPurchaseResult _result)
    {
        if (_result == EPurchaseResult.Purchased)
        {
            // On Purchased, the cat object goes to the adoption effect, its id is registered with
            // the cat manager, and the seat is cleared to -1 and null so later selections skip it.
            // Saving right away keeps the seat empty after a reload. Other results change nothing.
            StartAdoptingEffect(CatObjs[iAdoptIndex]);

            MonoSingleton<GameManager>.instance.CatMgr.AdoptNewCat(m_AdoptData.listCatId[iAdoptIndex]);
            m_AdoptData.listCatId[iAdoptIndex] = -1;
            CatObjs[iAdoptIndex] = null;

            AdoptDataSave();

            SetBoxActive(false);
        }
    }

    public void StartAdoptingEffect(Cat _cat)
    {
        // Any previous effect cat is destroyed first, so one cat rides SingleBoat at a time.
        if (null != EffectCat)
        {
            Destroy(EffectCat.gameObject);
            EffectCat = null;
        }

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.duck);

        EffectCat = _cat;

        // Depth two above the panel keeps it over the seated cats at one above; reparenting with a
        // zero localPosition makes it move with the boat tween.
        EffectCat.ChangePanelDepth(MainPanel.depth + 2);
        EffectCat.transform.parent = SingleBoat.transform;
        EffectCat.transform.localPosition = Vector3.zero;

        SingleBoat.ResetToBeginning();
        SingleBoat.PlayForward();
    }

    public void OnClick_Close()
    {
        // Ignored unless the UI is in Adopt mode.
        if (MonoSingleton<UIManager>.instance.Mode != UIMode.Adopt)
            return;

        MonoSingleton<UIManager>.instance.Island_Menu.CheckBookReward();

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        // The popup is not destroyed here; End runs from OnFinishEndTween once the boat has left.
        TweenStart(false);
        ViewObj.gameObject.SetActive(false);
        SetBoxActive(false);

        MonoSingleton<GameManager>.instance.IslandMgr.SetAdoptPos();
    }

    public void OnClick_Refresh()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        // Shows a confirm box priced in Pearl from AdoptRefresh. Confirming starts the purchase,
        // and only a Purchased result runs RefreshEvent.
        MonoSingleton<UIManager>.instance.PopUpMgr.CreateCurrencyPopUpBox(Localization.Get("Adopt_Title"),
                            Localization.Get("Adopt_RefreshExplain"),
                            Localization.Get("Confirm"), Localization.Get("Close"), ECurrencyType.Pearl,
                            (int)AdoptRefresh.GetPriceValue(), Callback_RequestRefresh);
    }

    void Callback_RequestRefresh(bool _refresh)
    {
        if (_refresh)
        {
            AdoptRefresh.RequestBuy((_result) =>
            {
                if (_result == EPurchaseResult.Purchased)
                {
                    RefreshEvent();
                }
            });
        }
    }

    void End()
    {
        // Stops the countdown coroutine before destruction, then unregisters the popup and reopens
        // the island menu.
        StopAllCoroutines();

        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        MonoSingleton<UIManager>.instance.Island_Menu.SetState(EMenuState.Openning);
        Destroy(gameObject);
    }

}
