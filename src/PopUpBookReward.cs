/*
 * Shows a reward popup holding a walking cat spawned from the given id. Start registers the popup
 * with the popup manager; closing runs the game manager's all-clear check, then unregisters and
 * destroys the popup.
 */
using UnityEngine;

public class PopUpBookReward : PopUp
{
    public GameObject CatPos;   // 고양이 나오는 곳

    private void Start()
    {
        if (null == MainPanel)
            MainPanel = gameObject.GetComponent<UIPanel>();

        MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
    }

    public void Init(int _id)
    {
        CatSpecial cat =
            NGUITools.AddChild(CatPos, ResourcesManager.instance.GetCatPrefab(_id)).GetComponent<CatSpecial>();

        cat.eState = CatState.Walk;
        cat.Editor_ChangeSet();
        // The cat draws one depth above the popup panel, and its z scale of 0 flattens it.
        cat.ChangePanelDepth(MainPanel.depth + 1);

        cat.transform.localScale = new Vector3(2.0f, 2.0f, 0.0f);

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.meow);
    }

    public void OnClick_Close()
    {
        MonoSingleton<GameManager>.instance.CheckAllClear();
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        End();
    }

    void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
        Destroy(gameObject);
    }
}
