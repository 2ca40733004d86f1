/*
 * Drives one island cat. Init applies a CatData, places the cat at a random ground point and
 * starts the Cat_ActionState coroutine, which loops forever choosing states through Doing. Each
 * state change calls Prepare_State, which rebuilds the layered NGUI sprites from the state name,
 * while SetCatTween and SetFaceState adjust the rotation tween and face pose. A cat may sit in an
 * IslandBuilding; buildingSitPos holds that seat and must be left before the cat walks or is
 * expelled. Panel depth follows y so that cats sort by height.
 */
using UnityEngine;
using System.Collections;

public class Cat : MonoBehaviour {

	public Transform[]				FaceTransform;

	public Color					BodyColor = Color.white;
	public Color[]					PatternColors;

	public string[]					Patterns;
	public string[]					Accessorys;

	public string					Additional_Acc;	

	public UISprite[]				CatSprites;	

	public CatState					eState = CatState.Walk;

	#region TRANSFORM COMPONENTS

	[SerializeField]
	private TweenRotation			CatTweenRot;

	[SerializeField]
	private GameObject				CatObj;

	[SerializeField]
	private float					fWalkSpeed      = 50.0f;

	#endregion
	private UIPanel					panel;

	protected CatData				data;
	private	BuildingSitPos			buildingSitPos;

	private int						DepthInBuilding = 4;
	private int						DepthOnGround	= 100;

	/// <summary>
	/// data
	/// </summary>
	public int ID
	{
		// Returns -1 when no CatData is set, as in Editor_ChangeSet.
		get{ return ( data != null ? data.CatIndex : -1 );	}
	}

	public void Editor_ChangeSet()
	{
		// Passing null skips InitCatState's placement and coroutine, so only the sprite slots and
		// the drawn state refresh, with the rotation tween stopped at identity.
		Init (null);
		Prepare_State();
		CatTweenRot.enabled = false;
		CatTweenRot.transform.localRotation = Quaternion.identity;
	}
	
	public virtual void Init(CatData _data)
	{
		data = _data;

		/// pattern sprite set active
		for (int n=(int)CatSprite.Pattern_Start;n<(int)CatSprite.Pattern_End; n++) {
			// Only the first Patterns.Length pattern slots stay active; for example, one pattern
			// enables Pattern_Start and hides the rest up to Pattern_End. The accessory slots
			// below follow the same rule.
			CatSprites[n].gameObject.SetActive( n < (int)CatSprite.Pattern_Start + Patterns.Length ); } 
		/// accessory sprite set active
		for (int n=(int)CatSprite.Accessory_Start;n<(int)CatSprite.Accessory_End; n++) {
			CatSprites[n].gameObject.SetActive( n < (int)CatSprite.Accessory_Start + Accessorys.Length); } 

		// Does nothing when _data is null.
		InitCatState ();
	}

	public void UpdateCatState()
	{
		// Reapplies the costume and scale from data and redraws the current state without moving
		// the cat or restarting its coroutine.
		if (data != null) 
		{
			Additional_Acc = data.Additional_Acc;
			CatObj.transform.localScale = new Vector3(data.Scale, data.Scale, 1);
			Prepare_State ();
		}
	}

	protected virtual void InitCatState()
	{
		if (data != null) 
		{
			Additional_Acc = data.Additional_Acc;
			CatObj.transform.localScale = new Vector3(data.Scale, data.Scale, 1);
			// Integer Random.Range excludes the maximum, so with the defaults x falls in 0..279
			// and y in 0..34.
			transform.localPosition = new Vector3(Random.Range(0, (int)MonoSingleton<GameManager>.instance.CatMgr.MoveMaxX), Random.Range(0, (int)MonoSingleton<GameManager>.instance.CatMgr.MoveMaxY), .0f);

			// Values 0 or 1 out of 0..2 give two chances in three to try sitting in the building
			// under the starting x.
			if( Random.Range(0,3) < 2 )
			{
				IslandBuilding building = FindNearbyBuilding();
				if( null != building && building.Sit( this, out buildingSitPos ) )
				{
					// Doing(true) never picks Walk, so a seated cat starts in an idle pose; ground
					// depth is not set on this path.
					Doing( true );
					StartCoroutine(Cat_ActionState());
					return;
				}
			}

			Doing( false );
			// Depth is 100 - y, so a cat with a smaller y gets a larger depth: y 10 gives 90, and
			// y 30 gives 70.
			ChangePanelDepth( DepthOnGround - (int)transform.localPosition.y );
			StartCoroutine(Cat_ActionState());
		}
	}

	public void UnEquipAdditional_Acc()
	{
		// Clears both the cat's copy and the CatData, so a later CatManager save drops the
		// costume; the sprite changes at the next Prepare_State call.
		if (data != null) {
			Additional_Acc = string.Empty;
			data.Additional_Acc = string.Empty;
		}
	}

	public virtual void Prepare_State()
	{
		// Every sprite name below is built from this prefix; for example, Sleep gives
		// Cat_Sleep_Body and Cat_Sleep_Line.
		string strState = GetCatStateString();
		
		// tween set 
		SetCatTween();
		
		// set tex.
		CatSprites[(int)CatSprite.Body].spriteName = string.Format( "{0}_Body", strState );
		CatSprites[(int)CatSprite.Line].spriteName = string.Format( "{0}_Line", strState );
		CatSprites[(int)CatSprite.Body].MakePixelPerfect();
		CatSprites[(int)CatSprite.Line].MakePixelPerfect();

		CatSprites[(int)CatSprite.Body].color = BodyColor;

		// Face
		SetFaceState();

		if( 0 < Patterns.Length )
		{
			for (int n=(int)CatSprite.Pattern_Start;n<(int)CatSprite.Pattern_Start+Patterns.Length; n++) 
			{ 
				CatSprites[n].spriteName = string.Format( "{0}_Pattern_{1}", strState, Patterns[ n - (int)CatSprite.Pattern_Start ] );
				// PatternColors is indexed in step with Patterns, so it needs at least as many
				// entries.
				CatSprites[n].color = PatternColors[ n - (int)CatSprite.Pattern_Start ];
				CatSprites[n].MakePixelPerfect();
			}
		}

		if( 0 < Accessorys.Length )
		{
			for (int n=(int)CatSprite.Accessory_Start;n<(int)CatSprite.Accessory_Start+Accessorys.Length; n++) 
			{ 
				// Accessories use the _VCos_ infix, while the extra costume uses _Cos_.
				CatSprites[n].spriteName = string.Format( "{0}_VCos_{1}", strState, Accessorys[ n - (int)CatSprite.Accessory_Start ] );
				CatSprites[n].MakePixelPerfect();
			}
		}

		// The extra costume uses the first slot after the accessories; a cat with all three
		// accessory slots (6 to 8) filled has none left for it.
		if( (int)CatSprite.Accessory_Start + Accessorys.Length < CatSprites.Length )
			CatSprites[ (int)CatSprite.Accessory_Start + Accessorys.Length ].gameObject.SetActive( !string.IsNullOrEmpty( Additional_Acc ) );
		if( !string.IsNullOrEmpty( Additional_Acc ) && (int)CatSprite.Accessory_Start + Accessorys.Length < CatSprites.Length )
		{
			CatSprites[ (int)CatSprite.Accessory_Start + Accessorys.Length ].spriteName = string.Format("{0}_Cos_{1}", strState, Additional_Acc );
			CatSprites[ (int)CatSprite.Accessory_Start + Accessorys.Length ].MakePixelPerfect();
		}
	}

	public void ChangePanelDepth( int _iDepth )
	{
		// The UIPanel is looked up once and cached in panel; ChangePanelAlpha shares the same
		// cache.
		if (null == panel) {
			panel = gameObject.GetComponent<UIPanel>();
		}
		panel.depth = _iDepth;
	}

	public void ChangePanelAlpha( float _fVal )
	{
		if (null == panel) {
			panel = gameObject.GetComponent<UIPanel>();
		}
		panel.alpha = _fVal;
	}

	protected virtual string GetCatStateString()
	{
		switch( eState )
		{
		case CatState.Walk:		return "Cat_Walk";
		case CatState.Back: 	return "Cat_Back";
		case CatState.Grooming: return "Cat_Grooming";
		case CatState.Play: 	return "Cat_Play";
		case CatState.Sit: 		return "Cat_Sit";
		case CatState.Sleep: 	return "Cat_Sleep";
		}
		// Any state not listed yields an empty prefix.
		return string.Empty;
	}

	protected void SetCatTween()
	{
		// Only Walk keeps the rotation tween running; every other state stops it and resets the
		// tweened transform to identity, so no leftover tilt remains.
		switch( eState )
		{
		case CatState.Walk:
			CatTweenRot.enabled = true;
			break;
		case CatState.Back: 
			CatTweenRot.enabled = false;
			CatTweenRot.transform.localRotation = Quaternion.identity;
			break;
		case CatState.Grooming: 
			CatTweenRot.enabled = false;
			CatTweenRot.transform.localRotation = Quaternion.identity;
			break;
		case CatState.Play: 
			CatTweenRot.enabled = false;
			CatTweenRot.transform.localRotation = Quaternion.identity;
			break;
		case CatState.Sit:
			CatTweenRot.enabled = false;
			CatTweenRot.transform.localRotation = Quaternion.identity;
			break;
		case CatState.Sleep: 
			CatTweenRot.enabled = false;
			CatTweenRot.transform.localRotation = Quaternion.identity;
			break;
		}
	}

	void SetFaceState()
	{
		// Back hides the face, and Walk puts it at the origin. The other states copy position and
		// rotation from their FaceTransform entry, so FaceTransform needs one per CatFaceTransform
		// value used.
		switch( eState )
		{
		case CatState.Walk:
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( true );
			CatSprites[(int)CatSprite.Face].transform.localPosition = Vector3.zero;
			CatSprites[(int)CatSprite.Face].transform.localRotation = Quaternion.identity;
			break;
		case CatState.Back: 
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( false );
			break;
		case CatState.Grooming: 
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( true );
			CatSprites[(int)CatSprite.Face].transform.localPosition = FaceTransform[(int)CatFaceTransform.Grooming].localPosition;
			CatSprites[(int)CatSprite.Face].transform.localRotation = FaceTransform[(int)CatFaceTransform.Grooming].localRotation;
			break;
		case CatState.Play: 
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( true );
			CatSprites[(int)CatSprite.Face].transform.localPosition = FaceTransform[(int)CatFaceTransform.Play].localPosition;
			CatSprites[(int)CatSprite.Face].transform.localRotation = FaceTransform[(int)CatFaceTransform.Play].localRotation;
			break;
		case CatState.Sit: 
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( true );
			CatSprites[(int)CatSprite.Face].transform.localPosition = FaceTransform[(int)CatFaceTransform.Sit].localPosition;
			CatSprites[(int)CatSprite.Face].transform.localRotation = FaceTransform[(int)CatFaceTransform.Sit].localRotation;
			break;
		case CatState.Sleep: 
			CatSprites[(int)CatSprite.Face].gameObject.SetActive( true );
			CatSprites[(int)CatSprite.Face].transform.localPosition = FaceTransform[(int)CatFaceTransform.Sleep].localPosition;
			CatSprites[(int)CatSprite.Face].transform.localRotation = FaceTransform[(int)CatFaceTransform.Sleep].localRotation;
			break;
		}
	}
	
	#region Island State Methodes

	IslandBuilding FindNearbyBuilding()
	{
		// Maps local x to a building index: x 100 gives (100+160)/120 ≈ 2.17, truncated to 2. Only
		// positive results are looked up, so x at or below -160 yields null.
		float floatIndex = ( transform.localPosition.x + 160.0f ) / 120.0f;
		if( 0.0f < floatIndex )
		{
			return MonoSingleton<GameManager>.instance.IslandMgr.FindBuildingObj( (int)floatIndex );
		}
		return null;
	}
	
	IslandBuilding FindBuilding( int _iX )
	{
		// Uses the same mapping as FindNearbyBuilding, but for a planned goal x.
		float floatIndex = ( _iX + 160 ) / 120.0f;
		if( 0.0f < floatIndex )
		{
			return MonoSingleton<GameManager>.instance.IslandMgr.FindBuildingObj( (int)floatIndex );
		}
		return null;
	}
	
	void Doing( bool _bStay = false )
	{
		// Random.Range(31,100) gives 31..99, so a staying cat never draws Walk (below 30). From
		// 0..99 the split is 30% Walk and 14% for each of the other five states.
		int iRandom = _bStay ? Random.Range(31, 100 ) : Random.Range(0, 100 );
		
		if( iRandom < 30 )		 eState = CatState.Walk;
		else if( iRandom < 44 )  eState = CatState.Back;
		else if( iRandom < 58 )  eState = CatState.Grooming;
		else if( iRandom < 72 )	 eState = CatState.Play;
		else if( iRandom < 86 )  eState = CatState.Sit;
		else				     eState = CatState.Sleep;
		
		// Redraws the sprites for the new state; Cat_ActionState reads eState on its next pass.
		Prepare_State ();
	}

	/// <summary>
	/// 타워에서 다시 지상으로 내쫓기기
	/// </summary>
	public void BeExpelled()
	{
		// Leaving the seat puts the cat at the top of the ground band (MoveMaxY) and recomputes
		// depth from there.
		if( null != buildingSitPos )
		{
			buildingSitPos.Leave();
			buildingSitPos = null;
			Vector3 vPos = transform.localPosition;
			vPos.y = MonoSingleton<GameManager>.instance.CatMgr.MoveMaxY;
			transform.localPosition = vPos;
			ChangePanelDepth( DepthOnGround - (int)vPos.y );
		}

		Doing(false);		
		// Stopping every coroutine before restarting keeps a single Cat_ActionState loop running
		// and drops any walk in progress.
		StopAllCoroutines ();
		StartCoroutine (Cat_ActionState ());
	}

	IEnumerator Cat_ActionState()
	{
		while (true) 
		{
			switch (eState)
			{
			case CatState.Walk:
			{
				// Two walks in three aim for a building, unless the cat is stepping out of a seat.
				bool bGoCatTower = Random.Range(0, 3) < 2;

				if( null != buildingSitPos )
				{
					buildingSitPos.Leave();
					buildingSitPos = null;
					Vector3 vPos = transform.localPosition;
					vPos.y = MonoSingleton<GameManager>.instance.CatMgr.MoveMaxY;
					transform.localPosition = vPos;
					ChangePanelDepth( DepthOnGround - (int)vPos.y );
					bGoCatTower = false;
					yield return null;
				}

				bool Arrive = false;
				Vector3 vStart = transform.localPosition;
				int iX = Random.Range(0, (int)MonoSingleton<GameManager>.instance.CatMgr.MoveMaxX);
				int iY = Random.Range(0, (int)MonoSingleton<GameManager>.instance.CatMgr.MoveMaxY);
				Vector3 vGoal = new Vector3(iX, iY, .0f);

				if( bGoCatTower )
				{
					IslandBuilding building = FindBuilding( iX );
					if( null != building )
					{
						if( building.HasSit() )
						{
							// Snaps the goal to the building's sitting x at the top edge: iX 150
							// gives 150 - (190 % 120) = 80. FindNearbyBuilding at x 80 then gives
							// (80+160)/120 = 2, the same building that FindBuilding(150) found.
							vGoal = new Vector3( iX - ( iX + 40 ) % 120, MonoSingleton<GameManager>.instance.CatMgr.MoveMaxY, 0.0f );
						}
						else
						{
							bGoCatTower = false;
						}
					}
					else
					{
						bGoCatTower = false;
					}
				}

				// Turns the sprite 180° about y when the goal lies to the right, and 0° otherwise.
				CatObj.transform.localRotation = Quaternion.Euler( 0, (vGoal.x > vStart.x) ? 180.0f : 0.0f, 0);

				while (!Arrive) {

					float fMove = Time.deltaTime * fWalkSpeed;
					float fDist = Vector3.Distance (vGoal, transform.localPosition);
				
					// The cat moves fWalkSpeed units per second. Once the remaining distance is
					// under one frame's step, it snaps to the goal instead of overshooting.
					if (fDist < fMove) {
						transform.localPosition = vGoal;
						ChangePanelDepth( DepthOnGround - (int)vGoal.y );
						Arrive = true;
					} else {
					
						Vector3 vDir = (vGoal - transform.localPosition).normalized;
						Vector3 vPos = transform.localPosition + (vDir * fMove);
						transform.localPosition = vPos;
						ChangePanelDepth( DepthOnGround - (int)vPos.y );
						Arrive = false;
					}

					yield return null;
				}
				yield return null;

				if( bGoCatTower )
				{
					IslandBuilding building = FindNearbyBuilding();
					// If Sit fails on arrival, the cat picks from all states instead of staying.
					if( null != building && building.Sit( this, out buildingSitPos ) )
					{
						Doing( true );
					}
					else
					{
						Doing( false );
					}
				}
				else
				{
					Doing( false );
				}

			}
				break;
			default:
			{
				// Idle states hold for one of three TimeManager waits, chosen evenly.
				int iWaitType = Random.Range(0, 3);

				switch( iWaitType )
				{
				case 0:
					yield return MonoSingleton<TimeManager>.instance.Wait5Sec;
					break;
				case 1:
					yield return MonoSingleton<TimeManager>.instance.Wait10Sec;
					break;
				case 2:
					yield return MonoSingleton<TimeManager>.instance.Wait12Sec;
					break;
				}

				// A seated cat keeps an idle pose two times in three; otherwise Doing(false) may
				// pick Walk, whose branch then leaves the seat.
				if( null != buildingSitPos && Random.Range(0, 3) < 2 )
				{
					Doing( true );
				}
				else
				{
					Doing( false );
				}
			}
				break;
			}
			// Each pass ends with a one-frame yield before the next state is handled.
			yield return null;
		}
	}
	#endregion
}
