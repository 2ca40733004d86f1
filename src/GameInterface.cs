/*
 * Keeps the HUD in step with GameManager's currency counts and lets the player fire the three
 * fish-cell skills. Start first pushes the current fish, pearl and skill counts into the labels,
 * then subscribes to GameManager's static change events, so later changes arrive through the same
 * Change_ methods. The Skills sprites and SkillCount labels share indices: 0 is swap, 1 is rod and
 * 2 is nets. Each skill button checks its count and opens a shop prompt when the count is zero;
 * otherwise it hands off to FishCellMgr, and FishCellManager's skill-check event recolours the
 * buttons through CheckSkills.
 */
using UnityEngine;

public class GameInterface : MonoBehaviour
{
	[SerializeField] UILabel Fish;
	[SerializeField] TweenScale FishEffect;
	[SerializeField] UILabel Pearl;
	[SerializeField] TweenScale PearlEffect;

	[SerializeField] UISprite[] Skills;
	[SerializeField] UILabel[] SkillCount;

	void Start()
	{
		Change_FishValue(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Fish));
		Change_PearlValue(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Pearl));

		Change_SwapValue(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Swap));
		Change_RodValue(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Rod));
		Change_NetsValue(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Nets));

		// Colours the skill buttons once for the starting board; after this, FishCellManager's
		// event drives the recolouring.
		CheckSkills(false);

		GameManager.OnEventChangeCurrency_Fish += Change_FishValue;
		GameManager.OnEventChangeCurrency_Pearl += Change_PearlValue;

		GameManager.OnEventChangeCurrency_Swap += Change_SwapValue;
		GameManager.OnEventChangeCurrency_Rod += Change_RodValue;
		GameManager.OnEventChangeCurrency_Nets += Change_NetsValue;
		
		FishCellManager.OnEventSkillCheck += CheckSkills;
	}

	public void Change_FishValue(ulong _uVal)
	{
		// The n0 format adds group separators and no decimals, e.g. 1234567 becomes 1,234,567
		// under a culture that groups with commas.
		Fish.text = string.Format("{0:n0}", _uVal);

		// Rewinding before playing restarts the scale pulse on every change, even if the previous
		// pulse is still running.
		FishEffect.ResetToBeginning();
		FishEffect.PlayForward();
	}

	public void Change_PearlValue(ulong _uVal)
	{
		Pearl.text = string.Format("{0:n0}", _uVal);

		PearlEffect.ResetToBeginning();
		PearlEffect.PlayForward();
	}

	public void Change_SwapValue(ulong _uVal)
	{
		SkillCount[0].text = string.Format("{0:n0}", _uVal);
	}

	public void Change_RodValue(ulong _uVal)
	{
		SkillCount[1].text = string.Format("{0:n0}", _uVal);
	}

	public void Change_NetsValue(ulong _uVal)
	{
		SkillCount[2].text = string.Format("{0:n0}", _uVal);
	}

	public void Skill_BackStep()
	{
		MonoSingleton<SoundManager>.instance.PlayMeow();

		// With no swaps left, the player is offered the skill shop instead; the popup's callback
		// decides whether the shop opens.
		if(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Swap) < 1UL)
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get("Shop"), Localization.Get("Shop_NotEnoughSkillPoint"), Localization.Get("Confirm"), Localization.Get("Close"), Callback_MoveToSkillShop, BoxBtnType.Two);
			
			return;
		}

		// Only a button that CheckSkills marked usable (white) turns yellow; a gray button stays
		// gray while the skill call still goes ahead.
		if(Skills[0].color == Color.white)
		{
			Skills[0].color = Color.yellow;
		}

        MonoSingleton<GameManager>.instance.FishCellMgr.Skill_FishSwap ();
	}

	public void Skill_FishingRod()
	{
		MonoSingleton<SoundManager>.instance.PlayMeow();

		if(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Rod) < 1UL)
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get("Shop"), Localization.Get("Shop_NotEnoughSkillPoint"), Localization.Get("Confirm"), Localization.Get("Close"), Callback_MoveToSkillShop, BoxBtnType.Two);
			
			return;
		}

		if(Skills[1].color == Color.white)
		{
			Skills[1].color = Color.yellow;
		}

        MonoSingleton<GameManager>.instance.FishCellMgr.Skill_FishingRod ();
	}

	public void Skill_FishingNets()
	{
		MonoSingleton<SoundManager>.instance.PlayMeow();

		if(MonoSingleton<GameManager>.instance.GetData(ECurrencyType.Nets) < 1UL)
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreatePopUpBox(Localization.Get("Shop"), Localization.Get("Shop_NotEnoughSkillPoint"), Localization.Get("Confirm"), Localization.Get("Close"), Callback_MoveToSkillShop, BoxBtnType.Two);
			return;
		}

        MonoSingleton<GameManager>.instance.FishCellMgr.Skill_FishingNets ();
	}

	void Callback_MoveToSkillShop(bool _move)
	{
		// Opens the skill shop only when the popup reports true; any other answer just leaves the
		// prompt closed.
		if(true == _move)
		{
			MonoSingleton<UIManager>.instance.PopUpMgr.CreateSkillShopPopUp();
		}
	}

	void CheckSkills(bool _bForceOff)
	{
		// Force-off greys every skill whatever the board state; otherwise each button is white
		// only when FishCellMgr reports that its skill can be used now.
		if(_bForceOff)
		{
			Skills[0].color = Color.gray;
			Skills[1].color = Color.gray;
			Skills[2].color = Color.gray;
		}
		else
		{
			Skills[0].color = MonoSingleton<GameManager>.instance.FishCellMgr.HasMoreCellData (2) == true ? Color.white : Color.gray;
			Skills[1].color = MonoSingleton<GameManager>.instance.FishCellMgr.HasMoreCellData (1) == true ? Color.white : Color.gray;
			Skills[2].color = MonoSingleton<GameManager>.instance.FishCellMgr.CanUse_FishingNets () == true ? Color.white : Color.gray;
		}
	}
}
