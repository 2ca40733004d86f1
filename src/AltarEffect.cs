using UnityEngine;

/// <summary>
/// One fish sprite, used both as a flying effect and as a settled fish on the altar.
/// </summary>
public class AltarEffect : MonoBehaviour
{
    [SerializeField]
    private TweenPosition m_EffectPosition;

    [SerializeField]
    private UISprite m_Img;
    public Vector3 NormalScale = new Vector3(0.5f, 0.5f, 1f);
    /// <summary>
    /// 활성화 가능여부
    /// </summary>
    bool m_bActive = false;
    
    /// <summary>
    /// 이펙트 타입
    /// </summary>
    EFISH_TYPE m_eType;

    /// <summary>
    /// 활성화 여부.
    /// </summary>
    public bool Active
    {
        get
        {
            return m_bActive;
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void StartEffect(Vector3 _vLocal, EFISH_TYPE _eType)
    {
        // Marked active here so that Altar.GetEffect will not hand this instance out again until
        // EndEffect.
        gameObject.SetActive(true);

        m_bActive = true;
        m_eType = _eType;

        // None or lower types still show the Type_1 sprite.
        if (m_eType <= EFISH_TYPE.None)
        {
            m_Img.spriteName = GameDefine.GetFishSpriteName(EFISH_TYPE.Type_1);
        }
        else
        {
            m_Img.spriteName = GameDefine.GetFishSpriteName(m_eType);
        }

        // 이미지 변경에 의해서 강제 변경시 스케일이 강제 호출되므로 스케일 재조정
        m_Img.MakePixelPerfect();
        // MakePixelPerfect resets the scale, so NormalScale has to be applied after it.
        m_Img.transform.localScale = NormalScale;
        // 이펙트 랜덤 각도
        m_Img.transform.localRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360));

        transform.localPosition = _vLocal;

        // 연출
        m_EffectPosition.ResetToBeginning();
        m_EffectPosition.PlayForward();
    }

    /// <summary>
    /// 이펙트 애니메이션 종료시 정착
    /// </summary>
    public void EndEffect()
    {
        // Clearing the flag returns this effect to the pool before the altar settles a fish at its
        // final position and rotation.
        m_bActive = false;

        gameObject.SetActive(false);

        GameManager.instance.IslandMgr.PostAltarEffectProcess(transform.localPosition, m_Img.transform.localRotation, m_eType);
    }

    /// <summary>
    /// 초기상태 연출
    /// </summary>
    public void StayEffect(Vector3 _vLocal, Quaternion _vRot, EFISH_TYPE _eType)
    {
        gameObject.SetActive(true);

        m_bActive = true;

        // Unlike StartEffect, the type is used as given, with no fallback for None.
        m_Img.spriteName = GameDefine.GetFishSpriteName(_eType);

        // 이미지 변경에 의해서 강제 변경시 스케일이 강제 호출되므로 스케일 재조정
        m_Img.MakePixelPerfect();
        m_Img.transform.localScale = NormalScale;
        m_Img.transform.localRotation = _vRot;

        transform.localPosition = _vLocal;
    }

    public void RemoveObj()
    {
        Destroy(this.gameObject);
    }

}
