using UnityEngine;

/// <summary>
/// Picks the building for an empty bought plot: one cell per building type of the island, built as
/// picked or as a random type of the island, each paid with its own PurchaseObject.
/// </summary>
public class PopUpCreateBuilding : PopUp
{
	[SerializeField]
	BuildingChoiceCell[] Cells;

	[SerializeField]
	UILabel NameLabel;
	[SerializeField]
	UILabel ExplainLabel;

	[SerializeField]
	PurchaseObject BuildChoice;
	[SerializeField]
	PurchaseObject BuildRandom;

	// 섬마다 건물 7종, _House 부터 연속.
	const int iTypeCount = 7;

	IslandGround m_Ground;
	EBuildingType m_eFirstType = EBuildingType.None;
	EBuildingType m_eChoice = EBuildingType.None;

	void Start()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
	}

	public void Init(IslandGround _ground)
	{
		m_Ground = _ground;
		m_eFirstType = EBuildingType.Sand_House + (int)MonoSingleton<GameManager>.instance.IslandMgr.IslandType * iTypeCount;

		for(int i = 0; i < Cells.Length; i++)
		{
			Cells[i].Init(m_eFirstType + i, this);
		}

		OnEventChoiceBuilding(m_eFirstType);
	}

	public void OnEventChoiceBuilding(EBuildingType _type)
	{
		m_eChoice = _type;

		for(int i = 0; i < Cells.Length; i++)
		{
			Cells[i].SelectEffect(Cells[i].Type == _type);
		}

		NameLabel.text = Localization.Get(GameDefine.GetBuildingName(_type));
		ExplainLabel.text = Localization.Get(GameDefine.GetBuildingExplain(_type));
	}

	#region Button Events

	public void OnClick_BuildChoice()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		BuildChoice.RequestBuy((EPurchaseResult _result) =>
		{
			if(_result == EPurchaseResult.Purchased)
			{
				Build(m_eChoice);
			}
		});
	}

	public void OnClick_BuildRandom()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

		BuildRandom.RequestBuy((EPurchaseResult _result) =>
		{
			if(_result == EPurchaseResult.Purchased)
			{
				Build(m_eFirstType + Random.Range(0, iTypeCount));
			}
		});
	}

	public void OnClick_Close()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
		End();
	}

	#endregion

	void Build(EBuildingType _type)
	{
		// The plot keeps the book and the save up to date itself.
		m_Ground.StartBuild(_type);
		End();
	}

	void End()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
		Destroy(gameObject);
	}
}
