/*
 * Zoom view menu: it refreshes the share badge on enable, opens the zoom screenshot popup and
 * returns to Default mode.
 */
using UnityEngine;

public class UIZoomMenu : MonoBehaviour 
{
    [SerializeField]
    GameObject ShareRewardObj;

    void OnEnable()
    {
        ShareRewardObj.SetActive(MonoSingleton<GameManager>.instance.CanShareReward());
    }

    public void OnClick_Camera()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.CreateScreenshotZoom();
        ShareRewardObj.SetActive(false);

    }
    public void OnClick_ZoomOut()
    {
        MonoSingleton<SoundManager>.instance.PlayMeow();
        // Default mode switches back to the main camera and fades the island menu in.
        MonoSingleton<UIManager>.instance.ChangeUIMode(UIMode.Default);
    }
}
