/*
 * Top menu button that tints itself by state and forwards taps, with that state, to the island
 * menu.
 */
using UnityEngine;

public class UIMenuBtn : MonoBehaviour 
{
    public ETopBtn  Button = ETopBtn.camera;
    [SerializeField]
    private UISprite m_Img;
    private EBtnState m_eState;
    public EBtnState State
    {
        get { return m_eState; }
    }

    [SerializeField]
    private UIWidget[] OtherWidget;

    public void SetState(EBtnState _state)
    {
        m_eState = _state;
        switch (m_eState)
        {
            case EBtnState.activated:
                // Activated is yellow, enabled is white and disabled is gray; the same color is
                // copied to every OtherWidget.
                m_Img.color = Color.yellow;
                break;
            case EBtnState.enabled:
                m_Img.color = Color.white;
                break;
            case EBtnState.disabled:
                m_Img.color = Color.gray;
                break;
        }
        OtherWidgetColor(m_Img.color);
    }

    private void OtherWidgetColor(Color _col)
    {
        for(int i = 0; i < OtherWidget.Length; ++i)
        {
            OtherWidget[i].color = _col;
        }
    }

    #region Button Event
    public void OnBtnEvent()
    {
        // The menu reads this state to choose the action, so SetState decides what the next tap
        // does.
        MonoSingleton<UIManager>.instance.Island_Menu.OnBtnEvent(Button, m_eState);
    }
    #endregion
}
