using UnityEngine;

/// <summary>
/// A seat for one cat on a building, usable only from a minimum floor.
/// </summary>
public class BuildingSitPos : MonoBehaviour
{
    Cat SittingCat = null;

    [SerializeField]
    GameObject Pos;

    [SerializeField]
    EBuildingFloor ActivateFloor;

    public EBuildingFloor Floor { get { return ActivateFloor; } }

    public bool Useable(EBuildingFloor _floor)
    {
        //앉는 고곳에 다른 Cat이 앉아있을 경우 불가능
        if (SittingCat != null)
        {
            return false;
        }

        //이 위치의 활성화 층과 현재 건물의 층을 비교해서 활성화 불가능층이라면 useable을 false로 한다.
        if (ActivateFloor <= _floor)
        {
            return true;
        }

        return false;
    }

    public bool Sit(Cat _cat)
    {
        if (SittingCat != null)
        {
            return false;
        }
        if (null != _cat)
        {
            SittingCat = _cat;
            SittingCat.transform.position = Pos.transform.position;

            // Depth 4 draws the seated cat above the building.
            SittingCat.ChangePanelDepth(4);
            return true;
        }

        return false;
    }

    public void Leave()
    {
        // Called when the cat leaves; Expel does not clear the seat itself.
        SittingCat = null;
    }

    //매트가 접혀서 더 이상 고양이가 올라갈 수 없는 상황 - 기존에 자리잡고있던 고양이들을 내쫒는다.
    public void Expel()
    {
        if(null != SittingCat)
        {
            SittingCat.BeExpelled();
        }
    }
}
