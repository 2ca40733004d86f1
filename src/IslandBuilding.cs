using UnityEngine;

/// <summary>
/// The building on a plot: its floor sprites and the seats cats sit on once it is finished.
/// </summary>
public class IslandBuilding : MonoBehaviour
{
	[SerializeField]
	UISprite[] Floors;

	[SerializeField]
	BuildingSitPos[] SitPos;

	// 공사중 표시, 완공 후 터치 대기 표시.
	[SerializeField]
	GameObject ConstructObj;
	[SerializeField]
	GameObject EndOfBuildObj;

	EBuildingFloor m_eFloor = EBuildingFloor.None;
	EBuildingState m_eState = EBuildingState.Empty;

	public void Init(EBuildingType _type, EBuildingFloor _floor, EBuildingState _state)
	{
		m_eFloor = _floor;
		m_eState = _state;

		// Seats above the floor the building now has lose their cats.
		for(int i = 0; i < SitPos.Length; i++)
		{
			if(SitPos[i].Floor > _floor)
			{
				SitPos[i].Expel();
			}
		}

		UIAtlas pAtlas = MonoSingleton<GameManager>.instance.IslandMgr.GetLandAtlas();

		for(int i = 0; i < Floors.Length; i++)
		{
			Floors[i].atlas = pAtlas;
			Floors[i].spriteName = string.Format("{0}_0{1}", _type.ToString(), i);
			// Sprite i is floor i + 1; the floor being built is drawn faint.
			Floors[i].gameObject.SetActive(i < (int)_floor);
			Floors[i].alpha = (i == (int)_floor - 1 && _state == EBuildingState.Construct) ? 0.5f : 1.0f;
		}

		ConstructObj.SetActive(_state == EBuildingState.Construct);
		EndOfBuildObj.SetActive(_state == EBuildingState.EndOfBuild);
	}

	/// <summary>
	/// The building is pulled down: every seated cat leaves.
	/// </summary>
	public void Expel()
	{
		for(int i = 0; i < SitPos.Length; i++)
		{
			SitPos[i].Expel();
		}
	}

	public bool HasSit()
	{
		if(m_eState != EBuildingState.Stay)
		{
			return false;
		}

		for(int i = 0; i < SitPos.Length; i++)
		{
			if(SitPos[i].Useable(m_eFloor))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Seats the cat on the first free seat of a finished building.
	/// </summary>
	public bool Sit(Cat _cat, out BuildingSitPos _pos)
	{
		_pos = null;

		if(m_eState != EBuildingState.Stay)
		{
			return false;
		}

		for(int i = 0; i < SitPos.Length; i++)
		{
			if(SitPos[i].Useable(m_eFloor) && SitPos[i].Sit(_cat))
			{
				_pos = SitPos[i];
				return true;
			}
		}

		return false;
	}
}
