using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The island map: one MapCell per island (its Type set in the scene) with the island's name and
/// plot count. Open islands can be moved to; closed ones are grey and ignore the tap.
/// </summary>
public class PopUpMap : PopUp
{
	public MapCell[] MapCells;

	void Start()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
	}

	public void Init()
	{
		IslandManager pIslandMgr = MonoSingleton<GameManager>.instance.IslandMgr;

		for(int i = 0; i < MapCells.Length; i++)
		{
			MapCell pCell = MapCells[i];
			int iGround;

			// 현재 섬은 저장 전일 수 있어 메모리의 땅 수를 쓴다
			if(pCell.Type == pIslandMgr.IslandType)
			{
				iGround = pIslandMgr.GroundCount;
			}
			else
			{
				List<GroundData> listGround = new List<GroundData>();
				MonoSingleton<LocalDataManager>.instance.Island_LandInfo_Get(pCell.Type, ref listGround);
				iGround = listGround.Count;
			}

			bool bOpen = pCell.Type == ELandType.Sand
				|| pCell.Type == pIslandMgr.IslandType
				|| iGround > 0
				|| (pCell.Type == pIslandMgr.GetNextIsland() && pIslandMgr.IsBuildAll());

			pCell.Name.text = Localization.Get("Island_" + pCell.Type.ToString());
			pCell.Size.text = iGround.ToString();
			pCell.Img.color = bOpen ? Color.white : Color.gray;
			pCell.OnEventRequestMove = bOpen ? (System.Action<ELandType>)OnEventRequestMove : null;
		}
	}

	void OnEventRequestMove(ELandType _type)
	{
		if(_type == MonoSingleton<GameManager>.instance.IslandMgr.IslandType)
		{
			return;
		}

		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		MonoSingleton<GameManager>.instance.ChangeMap(_type);
		End();
	}

	public void OnClick_Close()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		End();
	}

	void End()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
		Destroy(gameObject);
	}
}
