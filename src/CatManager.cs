/*
 * Keeps the cats of the current island. m_cCatData holds the island type and its CatData list,
 * which is loaded from and saved to LocalDataManager, while CatObjects holds the spawned Cat
 * components, one per list entry. Init clears everything, resets the collection flags, loads the
 * list and adds a random normal cat if it is empty; it then spawns each cat and marks it
 * collected. SaveCatData writes only after Init has finished and while the stored island type
 * still matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class IslandCatData
{
	public ELandType		IslandType;
	public List<CatData>	listCatData = new List<CatData>();
}

/// <summary>
/// Serializable per-cat record; Scale defaults to 1 and Additional_Acc to empty.
/// </summary>
[System.Serializable]
public class CatData {

	public int		CatIndex;
	public string	Additional_Acc = string.Empty;
	public float	Scale = 1.0f;

	public CatData()
	{

	}
}

public class CatManager : MonoBehaviour
{
	/// <summary>
	/// Set at the end of Init and cleared when a map change starts, gating SaveCatData.
	/// </summary>
	bool						bInit = false;

	IslandCatData				m_cCatData	= new IslandCatData();
	
	public List<Cat>			CatObjects	= new List<Cat>();
	
	public float				MoveMaxX	= 280.0f;
	public float				MoveMaxY	= 35.0f;

	/////////////////////////////////////////////////////////

	public int			Max_NormalCat	= 35;
	public int			Max_SpecilCat	= 15;
	/// <summary>
	/// The loops run to Max_NormalCat and Max_SpecilCat, so these arrays must be at least that
	/// long.
	/// </summary>
	public bool[]		NormalCat	= new bool[35];
	public bool[]		SpecialCat	= new bool[15];

	public bool[]		EliteCat	= new bool[2];

	public void SaveCatData()
	{
		if( false == bInit )
		{
			return;
		}

		// An empty list is never written, so a save after Clear leaves stored data untouched.
		if( 0 != m_cCatData.listCatData.Count )
		{
			if( MonoSingleton<LocalDataManager>.instance.Current_IslandType_Get() != (int)m_cCatData.IslandType )
			{
				Debug.LogError("CatManager.SaveCatData() :: Not match island type");
				return;
			}
			
			MonoSingleton<LocalDataManager>.instance.Island_CatInfo_Set( m_cCatData.IslandType , m_cCatData.listCatData);
		}
	}
	
	public IEnumerator Process_ChangeMap()
	{
		yield return null;

		// Clearing bInit first blocks saves of the half-rebuilt list until Init completes.
		bInit = false;
		Clear ();
		Init ();

		yield return null;
	}

	public void Clear()
	{
		if( 0 != m_cCatData.listCatData.Count )
		{
			m_cCatData.listCatData.Clear();
		}

		if (0 != CatObjects.Count) 
		{
			for( int n=0; n<CatObjects.Count; ++ n )
			{
				Destroy( CatObjects[n].gameObject );
				CatObjects[n] = null;
			}
			CatObjects.Clear();
		}
	}

	public void Init()
	{
		Clear ();


		//컬렉션
		for (int i = 0; i < Max_NormalCat; i++) {
			NormalCat [i] = false;
		}
		for (int i = 0; i < Max_SpecilCat; i++) {
			SpecialCat [i] = false;
		}
		for (int i = 0; i < EliteCat.Length; i++) {
			EliteCat [i] = false;
		}

		ExtansionMoveX ();



		int iType = MonoSingleton<LocalDataManager>.instance.Current_IslandType_Get();
		
		// An island type of -1 falls back to Sand.
		m_cCatData.IslandType = (ELandType)( (iType != (int)ELandType.None) ? iType : (int)ELandType.Sand );
		
		MonoSingleton<LocalDataManager>.instance.Island_CatInfo_Get( m_cCatData.IslandType, ref m_cCatData.listCatData);
		
		if( 0 == m_cCatData.listCatData.Count )
		{
			// Picks from ids 0..34, the normal range used by AddCollection.
			int iCatId = Random.Range(0, 35);
			AddNewCatData( iCatId );
		}

		for (int n = 0; n < m_cCatData.listCatData.Count; ++n) 
		{
			AddNewCatObj( m_cCatData.listCatData[n] );
		}
		
		bInit = true;
	}

	public void AdoptNewCat(int _iCatId)
	{

		// There is no duplicate check, and FindCatData returns only the first entry with a given
		// id.
		AddNewCatObj( AddNewCatData( _iCatId ) );
	}

	private CatData AddNewCatData( int _iCatId )
	{
		CatData data = new CatData();
		data.CatIndex = _iCatId;
		
		m_cCatData.listCatData.Add(data);

		return data;
	}

	public CatData FindCatData( int _iCatId )
	{
		for( int n = 0; n < m_cCatData.listCatData.Count; ++ n )
		{
			if( m_cCatData.listCatData[n].CatIndex == _iCatId )
			{
				return m_cCatData.listCatData[n];
			}
		}
		return null;
	}

	private void AddNewCatObj( CatData _data )
	{
		Cat cat = NGUITools.AddChild( gameObject, ResourcesManager.instance.GetCatPrefab(_data.CatIndex) ).GetComponent<Cat>();
		cat.Init ( _data );
		CatObjects.Add(cat);
		AddCollection(_data.CatIndex);
	}

	public void ExtansionMoveX()
	{
		// GroundCount 5 gives (5-3)*120+40 = 280, and 3 gives 40. Two or fewer gives a negative
		// value, so 280 is used.
		float fX = ( MonoSingleton<GameManager>.instance.IslandMgr.GroundCount - 3 ) * 120.0f + 40.0f;
		MoveMaxX = ( 0 < fX ) ? fX : 280.0f;
	}

	public void NewAdoptCats(ref List<int> _listCats, bool _onlyNormalCat = false )
	{
		for(int i=0 ; i<Max_NormalCat ; i++)
		{
			if(NormalCat[i] == false)
			{
				// Appends to the caller's list without clearing it.
				_listCats.Add(i); 
			}
		}

		if (_onlyNormalCat == true)
			return;

		for(int i=0 ; i<Max_SpecilCat ; i++)
		{
			if(SpecialCat[i]==false ) 
			{
				// Special ids are offset by the island's start id from GameDefine.
				_listCats.Add(i + GameDefine.GetSpecialCatStartId(m_cCatData.IslandType)); 
			}
		}

	}

	public int GetNewCatCount(){
	
		int count = 0;
		// Counts only normal and special cats; EliteCat is not included.
		for (int i = 0; i < Max_NormalCat; i++) {
			if (NormalCat [i] == false) {

				count++;
			}
		}
		for (int i = 0; i < Max_SpecilCat; i++) {
			if (SpecialCat [i] == false) {
				
				count++;
			}
		}

		return count;
	}

	private void AddCollection(int _id)
	{
		// Ids below 35 mark NormalCat[id]. Ids 35..999 use id % 100, so 112 marks SpecialCat[12],
		// and ids of 1000 and up use id % 1000, so 1001 marks EliteCat[1]. Special and elite
		// remainders beyond the arrays are ignored.
		if(_id < 35)
		{
			
		
			NormalCat[_id] = true; 
		}
		else if(_id <1000)
		{
			int specialId = _id % 100;
			
			if(specialId < 15)
				SpecialCat[specialId] = true; 
		}
		else
		{
			int EliteId = _id % 1000;
			
			if(EliteId < 2)
				EliteCat[EliteId] = true; 
		}
	}
}
