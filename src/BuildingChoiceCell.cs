/*
 * Draws one building type as a stack of floor sprites, either as a selectable cell that reports
 * picks to a building-creation popup or as a plain display of how many floors are built; selecting
 * fades a highlight in or out.
 */
using UnityEngine;

public class BuildingChoiceCell : MonoBehaviour
{
    private EBuildingType type;
    public EBuildingType Type { get { return type; } }
    
    [SerializeField]
    UISprite[] Floor;

    [SerializeField]
    TweenAlpha ChoiceTween;

    [SerializeField]
    UILabel FloorLabel;

    PopUpCreateBuilding Parent;

    bool bOn = false;

    public void Init(EBuildingType _type, PopUpCreateBuilding _parent)
    {
        Parent = _parent;
        type = _type;

        for (int i = 0; i < Floor.Length; ++i)
        {
            Floor[i].atlas = GameManager.instance.IslandMgr.GetLandAtlas();
            // Sprite names are the type name plus "_0" and the floor index, so floor 2 reads
            // "<type>_02".
            Floor[i].spriteName = string.Format("{0}_0{1}", _type.ToString(), i);
        }
    }

    public void Init(EBuildingType _type, int _floor)
    {
        Parent = null;
        //선택용이 아닌 일반 건물용.
        type = _type;
        
        for (int i = 0; i < Floor.Length; ++i)
        {
            Floor[i].atlas = GameManager.instance.IslandMgr.GetLandAtlas();
            Floor[i].spriteName = string.Format("{0}_0{1}", _type.ToString(), i);
            // Built floors are opaque and the rest dimmed; with _floor 2 and three sprites the
            // alphas are 1, 1, 0.2.
            Floor[i].alpha = i < _floor ? 1.0f : 0.2f;
        }

        if (null != FloorLabel)
        {
            FloorLabel.text = string.Format("{0}/3", _floor);
        }
    }



    public void OnSelect()
    {
        if (null != Parent)
            Parent.OnEventChoiceBuilding(type);

    }

    public void SelectEffect(bool _On)
    {
        // Repeating the current state returns before the tween restarts.
        if (bOn == _On)
            return;

        bOn = _On;

        // Starting from the current alpha keeps a fade that is reversed midway from jumping; it
        // is read before the reset moves the value back to the old start.
        ChoiceTween.from = ChoiceTween.value;
        ChoiceTween.ResetToBeginning();
        ChoiceTween.duration = 0.5f;
        ChoiceTween.to = bOn ? 1.0f : 0.0f;
        ChoiceTween.PlayForward();
    }
}
