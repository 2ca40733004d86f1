/*
 * A single-sprite cat: Init skips the pattern and accessory slots, and Prepare_State only runs or
 * stops the rotation tween and names the body sprite from SpecialName plus the state, for example
 * Foo_Sleep. Face, line and costume sprites are left untouched.
 */
using UnityEngine;

public class CatSpecial : Cat {

	public string			 SpecialName = string.Empty;
	
	public override void Init(CatData _data)
	{
		data = _data;
		InitCatState ();
	}
	
	public override void Prepare_State()
	{
		string strState = string.Format("{0}_{1}", SpecialName, GetCatStateString());

		// tween set 
		SetCatTween();
		
		CatSprites[(int)CatSprite.Body].spriteName = strState;
		CatSprites[(int)CatSprite.Body].MakePixelPerfect();
	}

	protected override string GetCatStateString()
	{
		switch( eState )
		{
		case CatState.Walk:		return "Walk";
		case CatState.Back: 	return "Back";
		case CatState.Grooming: return "Grooming";
		case CatState.Play: 	return "Play";
		case CatState.Sit: 		return "Sit";
		case CatState.Sleep: 	return "Sleep";
		}
		return string.Empty;
	}
}
