using UnityEngine;
using TapjoyUnity;


namespace TapjoyUnity
{
    // The sample implementation of TapjoyRuntimeCallbacks used in this sample project.
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks {
        public override string GetFyberUserId() {
            return string.Empty;
        }
    }
}

/// <summary>
/// Sets up the UI frame for the screen ratio and switches cameras and menus by UI mode.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    [SerializeField]
    private GameObject MainCam;
    [SerializeField]
    private GameObject ZoomCam;
    public UIWidget Layout;
    public GameObject OffSet;
    public UIMenu Island_Menu;
    public GameInterface Game_Menu;
    public PopUpManager PopUpMgr;
    private UIMode m_mode;
    public UIMode Mode
    {
        get { return m_mode; }
    }


    public override void Init()
    {
        //You Need to set up UI WIDTH RATION - to make UI frame
        //So we define basic frame by "only Height Ratio" not a whole ratio 
        //Reference UI/Common/Offset - we call UIRoot's Manual Height = "If you change manual height, you Have to change Offset localPosition" 
        if ((Screen.width / 9.0f * 18.5f) < Screen.height)
        {
            UIRoot.list[0].manualHeight = 1350;
            OffSet.transform.localPosition = new Vector3(0, -35.0f); //-35.0f = (default_height - 1350.0f)/2
            // 1350/h*h is just 1350, so this is 1350-70 = 1280, the height left after the 35 px
            // offset on each side.
            int _height = ((int)(1350.0f / Screen.height * Screen.height)) - 70;
            // Width follows the screen ratio in frame units; e.g. 1080x2340 gives 1350/2340*1080 =
            // 623.
            int resizeWidth = (int)(1350.0f / Screen.height * Screen.width);
            Layout.SetDimensions(resizeWidth, _height);
        }
        else
        {
            // This always comes to 1280; only the width follows the screen ratio.
            int resizeHeight = (int)(1280.0f / Screen.height * Screen.height);
            int resizeWidth = (int)(1280.0f / Screen.height * Screen.width);
            Layout.SetDimensions(resizeWidth, resizeHeight);
        }
        // Reapplies the current mode so cameras and menus match it after the layout changes.
        ChangeUIMode(m_mode);
    }

    public void Init_Menu()
    {
        Island_Menu.Init();
    }

    #region Mode change
    public void ChangeUIMode(UIMode _state)
    {
        // The mode is stored before the switch so the menu code called below already sees the new
        // mode.
        m_mode = _state;
        switch (m_mode)
        {
            case UIMode.Adopt:
                MainCam.SetActive(true);
                ZoomCam.SetActive(false);
                Island_Menu.gameObject.SetActive(true);
                Game_Menu.gameObject.SetActive(true);
                Island_Menu.SetState(EMenuState.Closing);
                break;
            case UIMode.Default:
                MainCam.SetActive(true);
                ZoomCam.SetActive(false);
                Island_Menu.gameObject.SetActive(true);
                Game_Menu.gameObject.SetActive(true);
                Island_Menu.SetState(EMenuState.Openning);
                break;
            case UIMode.ZoomIn:
                MainCam.SetActive(false);
                ZoomCam.SetActive(true);
                Island_Menu.gameObject.SetActive(false);
                Game_Menu.gameObject.SetActive(false);
                // ZoomIn hides both menus and leaves the island menu state alone; a later SetState
                // on it returns early while it is inactive.
                break;
        }
    }
    #endregion
}
