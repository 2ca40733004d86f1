using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
/// <summary>
/// Piles collected fish on the altar in tiers that follow the fish currency, and shows the clear
/// medal once the island has been cleared.
/// </summary>
public class Altar : MonoBehaviour
{
    /// <summary>
    /// 제단 이미지 3개
    /// </summary>
    [SerializeField]
    public GameObject[] AltarImg;

    /// <summary>
    /// 물고기 이펙트 오브젝트
    /// </summary>
    [SerializeField]
    public GameObject FishOffSet;

    /// <summary>
    /// 생성할 물고기 프리팹
    /// </summary>
    [SerializeField]
    private GameObject AltarEffectPrefab;

    /// <summary>
    /// 꼭대기 최고로 높은 물고기 채워진후 메달을 띄운다.
    /// </summary>
    [SerializeField]
    public TweenPosition GameClear;

    /// <summary>
    /// 시작위치
    /// </summary>
    [SerializeField]
    public Vector3 StartPos;

    /// <summary>
    /// 엔드위치
    /// </summary>
    [SerializeField]
    public Vector3 EndPos;

    /// <summary>
    /// 한계치 달성시 변경되는 모습.
    /// </summary>
    [SerializeField]
    public UITexture FishImg;

    /// <summary>
    /// 이펙트 풀
    /// </summary>
    private List<AltarEffect> m_listEffect = new List<AltarEffect>();

    /// <summary>
    /// 제단에 정착한 물고기 목록
    /// </summary>
    private List<AltarEffect> m_listFish = new List<AltarEffect>();

    /// <summary>
    /// 연출 대기 중인 물고기 종류
    /// </summary>
    private Queue<EFISH_TYPE> m_QueueEffect = new Queue<EFISH_TYPE>();

    /// <summary>
    /// 큐를 비우는 코루틴이 도는 중인지
    /// </summary>
    private bool m_bEffectRunning = false;

    /// <summary>
    /// 현재 물고기 재화량
    /// </summary>
    private ulong CurFishCount = 0;

    void Start()
    {
        // Subscribed here and never removed in the shown code, so the static event keeps a
        // reference to this altar after it is destroyed.
        GameManager.OnEventChangeCurrency_Fish += Change_FishValue;
        // The count must be read before InitStayFishEffect, which sizes the initial pile from it;
        // when it is 0 no fish are built.
        CurFishCount = GameManager.instance.GetData(ECurrencyType.Fish);
        InitStayFishEffect();
        // 업그레이드 체크
        CheckAltarUpgrade();
        // 게임 클리어 체크 
        CheckGameClear();
    }

    /// <summary>
    /// 전부 지우기
    /// </summary>
    public void Clear()
    {
        // Pooled in-flight effects and settled fish are two separate lists, so both are destroyed
        // and then both lists and the pending queue are emptied.
        for (int i = 0; i < m_listEffect.Count; ++i)
            Destroy(m_listEffect[i].gameObject);

        for (int i = 0; i < m_listFish.Count; ++i)
            Destroy(m_listFish[i].gameObject);

        m_listEffect.Clear();
        m_listFish.Clear();
        m_QueueEffect.Clear();
    }

    /// <summary>
    /// 최상단 물고기 스프라이트 및 연출 관련
    /// </summary>
    public void CheckGameClear(bool _Init = true)
    {
        // Runs as a coroutine because the medal animation waits between its down and up tweens.
        StartCoroutine(TopFishHangingTween(_Init));
    }

    IEnumerator TopFishHangingTween(bool _Init)
    {
        // 외섬 풀업 연출을 위해 딜레이 처리.
        yield return null;

        // 초기화의 경우 메달의 표시 유무 적용.
        if (_Init)
        {
            // MinValue means no clear time was stored for this island, which keeps the medal
            // hidden.
            DateTime lastTopIslandFish = DateTime.MinValue;
            LocalDataManager.instance.Island_ClearTime_Get(GameManager.instance.IslandMgr.IslandType, ref lastTopIslandFish);

            // 1회 적용시.
            if (lastTopIslandFish > DateTime.MinValue)
            {
                GameClear.gameObject.SetActive(true);
                // The texture flag is true once AltarFishChangeDays have passed since the clear,
                // for example a clear on day 0 with a 7-day value turns true after day 7.
                FishImg.mainTexture = ResourcesManager.instance.GetTopFishTexture(
                    GameManager.instance.IslandMgr.IslandType,
                    (lastTopIslandFish.AddDays(GameDefine.AltarFishChangeDays).Ticks - TimeManager.instance.GetRealTime.Ticks) < 0);
            }
            else
            {
                GameClear.gameObject.SetActive(false);
            }
        }
        else
        {
            // In create mode the panel first scrolls to the altar so the medal animation is on
            // screen.
            if (GameManager.instance.IslandMgr.IsCreateMode)
                GameManager.instance.IslandMgr.MoveUsingSpringPanel((int)EHamelQuest.PrologueMain_8_Altar);

            if (true == GameClear.gameObject.activeSelf)
            {
                // 규브 내려오는 연출 적용.
                GameClear.ResetToBeginning();
                // Drops from EndPos to StartPos, swaps the texture after one second, then rises
                // back to EndPos.
                GameClear.from = EndPos;
                GameClear.to = StartPos;
                GameClear.PlayForward();

                // The swap waits for the down tween so the texture changes while the medal is
                // lowered.
                yield return MonoSingleton<TimeManager>.instance.Wait1Sec;

                // 규브 이미지를 1회용 처리로 변경한다.
                FishImg.mainTexture = ResourcesManager.instance.GetTopFishTexture(GameManager.instance.IslandMgr.IslandType, false);
                // 큐브 다시 올라가는 연출
                GameClear.ResetToBeginning();
                GameClear.from = StartPos;
                GameClear.to = EndPos;
                GameClear.PlayForward();
            }
            else
            {
                // 최초 1회 off된 상태에서 시작한 경우.
                GameClear.gameObject.SetActive(true);
                // The first clear only rises from StartPos to EndPos and sets the non-expired
                // texture.
                GameClear.ResetToBeginning();
                GameClear.from = StartPos;
                GameClear.to = EndPos;
                GameClear.PlayForward();
                FishImg.mainTexture = ResourcesManager.instance.GetTopFishTexture(GameManager.instance.IslandMgr.IslandType, false);
            }
        }
    }

    /// <summary>
    /// 제단 업그레이드 체크
    /// </summary>
    public void CheckAltarUpgrade()
    {
        // Ground count picks how many of the three altar images are shown: under 7 one, 7 to 11
        // two, 12 and up all three.
        int iGroundCount = GameManager.instance.IslandMgr.GroundCount;

        // 7층까지는 단계
        if (iGroundCount < 7)
        {   
            AltarImg[0].SetActive(true);
            AltarImg[1].SetActive(false);
            AltarImg[2].SetActive(false);
        }
        // 12층까지는 단계
        else if (iGroundCount < 12)
        {
            AltarImg[0].SetActive(true);
            AltarImg[1].SetActive(true);
            AltarImg[2].SetActive(false);
        }
        // 12층 부터는 단계
        else
        {
            AltarImg[0].SetActive(true);
            AltarImg[1].SetActive(true);
            AltarImg[2].SetActive(true);
        }
    }

    #region 물고기

    /// <summary>
    /// 물고기 재화 변경 이밴트
    /// </summary>
    /// <param name="_uVal"></param>
    public void Change_FishValue(ulong _uVal)
    {
        // A lower currency can only remove settled fish here; new fish are added only through
        // AddAltarEffectQueue.
        CurFishCount = _uVal;

        // FishEffect
        RemoveStayEffect();
    }

    /// <summary>
    /// 외부에서 물고기 감소시키기
    /// </summary>
    private void RemoveStayEffect()
    {
        // Cap is the upper fish count of the tier for the current currency (9, 17, 24, 30, 35,
        // else 38), so a currency drop from 600 to 300 trims the pile from up to 24 to 17.
        int count = 0;

        switch (GetAltarFishStep())
        {
            case AltarFishStep.Step_1:
                count = 9;
                break;
            case AltarFishStep.Step_2:
                count = 17;
                break;
            case AltarFishStep.Step_3:
                count = 24;
                break;
            case AltarFishStep.Step_4:
                count = 30;
                break;
            case AltarFishStep.Step_5:
                count = 35;
                break;
            default:
                count = 38;
                break;
        }

        if (count < m_listFish.Count)
        {
            for (int i = count; i < m_listFish.Count; ++i)
                m_listFish[i].RemoveObj();

            // Extra fish are removed from the end, so the lower tiers filled first stay in place.
            m_listFish.RemoveRange(count, m_listFish.Count - count);
        }
    }

    /// <summary>
    /// 제단에 정착한 물고기 수에 해당하는 스탭 9 - 17 - 24 - 30 - 35 
    /// </summary>
    /// <returns></returns>
    private AltarFishStep GetRemainFishStep()
    {
        // Tier of the pile itself, from how many fish are settled, using the same 9/17/24/30/35
        // bounds as the currency tiers.
        if (m_listFish.Count < 9)
            return AltarFishStep.Step_1;
        else if (m_listFish.Count < 17)
            return AltarFishStep.Step_2;
        else if (m_listFish.Count < 24)
            return AltarFishStep.Step_3;
        else if (m_listFish.Count < 30)
            return AltarFishStep.Step_4;
        else if (m_listFish.Count < 35)
            return AltarFishStep.Step_5;

        return AltarFishStep.Step_6;
    }

    /// <summary>
    /// 물고기 이펙트 종료. (애니메이션 완료 기점임으로 제단에 고정시키는 루틴 포함)
    /// </summary>
    /// <param name="_eType"></param>
    public void EffectFinish(Vector3 _vLocal, Quaternion _vRot, EFISH_TYPE _eType)
    {
        // Called once a fish finishes flying; it is either added as a new settled fish or replaces
        // a random fish in the current tier.
        AltarEffect target = this.GetStayEffect();

        target.StayEffect(_vLocal, _vRot, _eType);
    }

    /// <summary>
    /// 색상별 구간 이펙트처리
    /// </summary>
    /// <returns></returns>
    private AltarFishStep GetAltarFishStep()
    {
        // Currency bounds are 200, 500, 1000, 1500 and 2000; for example 750 fish falls in Step_3.
        if (CurFishCount < 200)
            return AltarFishStep.Step_1;
        // 1단계
        else if (CurFishCount < 500)
            return AltarFishStep.Step_2;
        // 2단계
        else if (CurFishCount < 1000)
            return AltarFishStep.Step_3;
        // 3단계
        else if (CurFishCount < 1500)
            return AltarFishStep.Step_4;
        // 4단계
        else if (CurFishCount < 2000)
            return AltarFishStep.Step_5;
        // 5단계

        return AltarFishStep.Step_6;
    }

    /// <summary>
    /// 물고기 구간 별로 div 했을때 착지점이 어딘지
    /// </summary>
    /// <returns></returns>
    private Vector3 GetLandingPos()
    {
        Vector3 vReturnPos = Vector3.zero;

        // 단계를 체크해서 재화 구간의 낮은쪽에 추가 시킨다.
        AltarFishStep curStep = GetAltarFishStep();
        // The lower of the currency tier and the pile tier is used, so a thin pile fills its
        // bottom layers first even when the currency is high.
        AltarFishStep remainStep = GetRemainFishStep();
        AltarFishStep finalStep = curStep;

        if (remainStep < curStep)
            finalStep = remainStep;

        switch (finalStep)
        {
            case AltarFishStep.Step_1:
                {
                    // Random.Range with ints excludes the maximum, so 51 gives -50..50 and (-2, 3)
                    // gives a jitter of -2..2.
                    vReturnPos.x = UnityEngine.Random.Range(-50, 51); // -x50 ~ 50
                    vReturnPos.y = -60 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_2:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-40, 41);  // -x40 ~ 40
                    vReturnPos.y = -45 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_3:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-40, 41); // -x40 ~ 40
                    vReturnPos.y = -30 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_4:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-30, 31); // -x30 ~ 30
                    vReturnPos.y = -15 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_5:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-20, 21); // -x20 ~ 20
                    vReturnPos.y = 0 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_6:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-10, 11); // -10 ~ 10
                    vReturnPos.y = 15 + UnityEngine.Random.Range(-2, 3);
                }
                break;
        }

        // Each higher tier lands 15 units higher and narrower, which forms the stacked shape.
        return vReturnPos;
    }

    /// <summary>
    /// 현재 단계를 선정하고 착지점 찾기
    /// </summary>
    /// <param name="_step"></param>
    /// <returns></returns>
    private Vector3 GetLandingPos(AltarFishStep _step)
    {
        // Same layout as the parameterless overload, but with a tier given directly, as the
        // initial pile needs.
        Vector3 vReturnPos = Vector3.zero;

        switch (_step)
        {
            case AltarFishStep.Step_1:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-50, 51); // -x50 ~ 50
                    vReturnPos.y = -60 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_2:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-40, 41);  // -x40 ~ 40
                    vReturnPos.y = -45 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_3:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-40, 41); // -x40 ~ 40
                    vReturnPos.y = -30 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_4:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-30, 31); // -x30 ~ 30
                    vReturnPos.y = -15 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_5:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-20, 21); // -x20 ~ 20
                    vReturnPos.y = 0 + UnityEngine.Random.Range(-2, 3);
                }
                break;
            case AltarFishStep.Step_6:
                {
                    vReturnPos.x = UnityEngine.Random.Range(-10, 11); // -10 ~ 10
                    vReturnPos.y = 15 + UnityEngine.Random.Range(-2, 3);
                }
                break;
        }

        return vReturnPos;
    }

    /// <summary>
    /// 물고기 연출에 사용할 풀 찾기
    /// </summary>
    /// <returns></returns>
    private AltarEffect GetEffect()
    {
        // Reuses the first inactive effect; a new one is created and kept for reuse only when
        // every effect is in flight.
        for (int i = 0; i < m_listEffect.Count; ++i)
        {
            // 사용 가능한 경우 바로 사용.
            if (false == m_listEffect[i].Active)
                return m_listEffect[i];
        }

        // 신규 생성 및 목록에 추가
        AltarEffect newEffect = NGUITools.AddChild(FishOffSet, AltarEffectPrefab).GetComponent<AltarEffect>();
        m_listEffect.Add(newEffect);

        return newEffect;
    }

    /// <summary>
    /// 이펙트 큐에 추가하여 이펙트 하나씩 처리
    /// </summary>
    /// <param name="_eType"></param>
    public void AddAltarEffectQueue(EFISH_TYPE _eType)
    {
        // A coroutine is started only when none is draining, so a single coroutine drains it,
        // also while it waits after taking the last fish.
        if (false == m_bEffectRunning)
            StartCoroutine(StartAltarEffect());

        m_QueueEffect.Enqueue(_eType);
    }

    /// <summary>
    /// 물고기 하나씩 처리
    /// </summary>
    /// <returns></returns>
    IEnumerator StartAltarEffect()
    {
        m_bEffectRunning = true;

        // 1프레임 대기 (한번이라도 먹은 물고기 연출 오브젝트 활성화 이후 처리를 위해)
        yield return null;

        while (m_QueueEffect.Count != 0)
        {
            // 이펙트 종류만 Deueue
            EFISH_TYPE eType = m_QueueEffect.Dequeue();

            // None and lower types are dropped without playing an effect.
            if (eType <= EFISH_TYPE.None)
                continue;

            // 최종 물고기가 정착할 위치
            Vector3 vPos = GetLandingPos();

            // 사용중이지 않는 이펙트 가져오기.
            AltarEffect effect = GetEffect();

            effect.StartEffect(vPos, eType);

            // 0.01초 대기
            yield return TimeManager.instance.Wait01Sec;
        }

        m_bEffectRunning = false;
    }

    // Disabling the object stops the drain; the fish still queued play once it is enabled again.
    void OnDisable()
    {
        m_bEffectRunning = false;
    }

    void OnEnable()
    {
        if (0 < m_QueueEffect.Count)
            StartCoroutine(StartAltarEffect());
    }

    /// <summary>
    /// 단계별 
    /// </summary>
    /// <returns></returns>
    public AltarEffect GetStayEffect()
    {
        int maxIndex = 0;
        int minIndex = 0;

        // minIndex..maxIndex is the slot range of the current currency tier, for example Step_3
        // covers slots 17 to 23.
        switch (GetAltarFishStep())
        {
            case AltarFishStep.Step_1:
                {   // 0~9단계 까지
                    maxIndex = 9;
                    minIndex = 0;
                }
                break;
            case AltarFishStep.Step_2:
                {   // 0~17단계 까지
                    maxIndex = 17;
                    minIndex = 9;
                }
                break;
            case AltarFishStep.Step_3:
                {   // 0~24단계 까지
                    maxIndex = 24;
                    minIndex = 17;
                }
                break;
            case AltarFishStep.Step_4:
                {   // 0~30단계 까지
                    maxIndex = 30;
                    minIndex = 24;
                }
                break;
            case AltarFishStep.Step_5:
                {   // 0~35단계 까지
                    maxIndex = 35;
                    minIndex = 30;
                }
                break;
            case AltarFishStep.Step_6:
                {   // 0~38단계 까지
                    maxIndex = 38;
                    minIndex = 35;
                }
                break;
        }

        // Below the tier cap a new settled fish is added; at the cap a random fish inside this
        // tier is reused, so the pile never grows past 38.
        if (m_listFish.Count < maxIndex)
        {
            AltarEffect newEffect = NGUITools.AddChild(FishOffSet, AltarEffectPrefab).GetComponent<AltarEffect>();
            m_listFish.Add(newEffect);

            return newEffect;
        }

        // The int Range excludes maxIndex, so the index stays within the list.
        return m_listFish[UnityEngine.Random.Range(minIndex, maxIndex)];
    }

    /// <summary>
    /// 초기 연출이 되어 있는 물고기 구현.
    /// </summary>
    private void InitStayFishEffect()
    {
        // With no currency the altar starts empty.
        if (0 == CurFishCount)
            return;

        int maxIndex = 0;

        switch (GetAltarFishStep())
        {
            case AltarFishStep.Step_1:
                {   // 0~9단계 까지
                    maxIndex = 9;
                }
                break;
            case AltarFishStep.Step_2:
                {   // 0~17단계 까지
                    maxIndex = 17;
                }
                break;
            case AltarFishStep.Step_3:
                {   // 0~24단계 까지
                    maxIndex = 24;
                }
                break;
            case AltarFishStep.Step_4:
                {   // 0~30단계 까지
                    maxIndex = 30;
                }
                break;
            case AltarFishStep.Step_5:
                {   // 0~35단계 까지
                    maxIndex = 35;
                }
                break;
            default:
                {   // 0~38단계 까지
                    maxIndex = 38;
                }
                break;
        }

        // 최대 38개 끝
        for (int i = 0; i < maxIndex; ++i)
        {
            AltarEffect newEffect = NGUITools.AddChild(FishOffSet, AltarEffectPrefab).GetComponent<AltarEffect>();
            m_listFish.Add(newEffect);

            AltarFishStep _step = AltarFishStep.Step_1;

            // Each fish index is mapped to its own tier so the pile is built bottom-up whatever
            // the currency tier.
            if (i < 9)
                _step = AltarFishStep.Step_1;
            else if (i < 17)
                _step = AltarFishStep.Step_2;
            else if (i < 24)
                _step = AltarFishStep.Step_3;
            else if (i < 30)
                _step = AltarFishStep.Step_4;
            else if (i < 35)
                _step = AltarFishStep.Step_5;
            else
                _step = AltarFishStep.Step_6;

            newEffect.StayEffect(GetLandingPos(_step),
                                        Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360)),
                                        (EFISH_TYPE)UnityEngine.Random.Range((int)EFISH_TYPE.Type_1, (int)EFISH_TYPE.Type_Max));
        }
    }
    #endregion
}
