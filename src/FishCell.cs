using UnityEngine;

/// <summary>
/// One cell of the fish board: its index (set by FishCellManager.Init) and the sprite showing its
/// fish. A tap is passed to the board for the waiting skill.
/// </summary>
public class FishCell : MonoBehaviour
{
	public int Index;
	[SerializeField] UISprite Fish;

	public void SetFish(EFISH_TYPE _eType, bool _bSelect)
	{
		// 빈 칸은 GetFishSpriteName(None) 의 "bubble"
		Fish.spriteName = GameDefine.GetFishSpriteName(_eType);
		// 교환 스킬의 첫 번째 선택은 노란색
		Fish.color = _bSelect ? Color.yellow : Color.white;
	}

	void OnClick()
	{
		MonoSingleton<GameManager>.instance.FishCellMgr.OnClickCell(Index);
	}
}
