using UnityEngine;

/// <summary>
/// Destroys itself when its finishing tween ends.
/// </summary>
public class BuildEndEffect : MonoBehaviour
{
    //FARM 건물 생성 완료시 재생.
    public void OnFinishTween()
    {
        Destroy(this.gameObject);
    }
}
