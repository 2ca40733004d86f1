using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The fish merging board. Cell index = row * size + column, row 0 at the top, column 0 at the
/// left. A swipe slides every fish to that side and merges equal pairs into the next type; the
/// board lives in memory only (Init builds a fresh one).
/// </summary>
public class FishCellManager : MonoBehaviour
{
	[SerializeField] ECellBox CellBox = ECellBox.Cell4x4;
	[SerializeField] FishCell[] Cells;

	public bool ShakeEffect;

	/// <summary>
	/// Raised after every change of the board or of the waiting skill; true while paused.
	/// </summary>
	public static event Action<bool> OnEventSkillCheck;

	enum EMoveDir { Left, Right, Up, Down }
	enum ESkill { None, Swap, Rod }

	int m_iSize = 4;
	EFISH_TYPE[] m_eCells = new EFISH_TYPE[16];

	ESkill m_eSkill = ESkill.None;
	int m_iSwapFirst = -1;
	bool m_bPause;
	bool m_bShaking;
	Vector2 m_vDrag;

	// 흔들기 무늬 (Random 을 쓰지 않아 물고기 생성 순서가 바뀌지 않는다)
	static readonly Vector3[] ShakeOffsets = { new Vector3(8f, 0f, 0f), new Vector3(-8f, 0f, 0f), new Vector3(0f, 6f, 0f), new Vector3(0f, -6f, 0f) };
	const float ShakeTime = 0.3f;

	void Awake()
	{
		// 새 씬: 이전 씬의 구독자를 버린다 (구독은 모두 Start 에서 한다)
		OnEventSkillCheck = null;
	}

	public void Init()
	{
		// 5x5 는 칸이 25개 있을 때만, 아니면 4x4
		m_iSize = (CellBox == ECellBox.Cell5x5 && Cells.Length >= 25) ? 5 : 4;
		m_eCells = new EFISH_TYPE[m_iSize * m_iSize];

		for(int i = 0; i < Cells.Length; i++)
		{
			Cells[i].Index = i;
			Cells[i].gameObject.SetActive(i < m_eCells.Length);
		}

		m_eSkill = ESkill.None;
		m_iSwapFirst = -1;
		m_vDrag = Vector2.zero;

		AddRandomFish();
		AddRandomFish();

		ShakeEffect = MonoSingleton<LocalDataManager>.instance.ShakeEffect_Get();

		Refresh();
	}

	public void SetPause(bool _pause)
	{
		m_bPause = _pause;
		m_vDrag = Vector2.zero;
		// 멈추면 기다리던 스킬도 취소 (다시 풀릴 때 아이콘이 흰색이 된다)
		if(_pause) { m_eSkill = ESkill.None; m_iSwapFirst = -1; RefreshCells(); }
		RaiseSkillCheck();
	}

	public bool HasMoreCellData(int _n)
	{
		return FishCount() >= _n;
	}

	public bool CanUse_FishingNets()
	{
		return FishCount() >= 1;
	}

	#region Swipe (NGUI drag events on the board)
	void OnDragStart()
	{
		m_vDrag = Vector2.zero;
	}

	void OnDrag(Vector2 _delta)
	{
		m_vDrag += _delta;
	}

	void OnDragEnd()
	{
		Vector2 vDrag = m_vDrag;
		m_vDrag = Vector2.zero;

		// 교환/낚싯대가 칸을 기다리는 동안 밀면 처음 고른 칸이 빈 칸이 될 수 있다
		if(m_bPause || m_eSkill != ESkill.None)
		{
			return;
		}

		// 큰 축으로 방향을 정한다, 같으면 무시 (NGUI 의 y 는 위가 +)
		if(Mathf.Abs(vDrag.x) > Mathf.Abs(vDrag.y))
		{
			Move(vDrag.x > 0f ? EMoveDir.Right : EMoveDir.Left);
		}
		else if(Mathf.Abs(vDrag.y) > Mathf.Abs(vDrag.x))
		{
			Move(vDrag.y > 0f ? EMoveDir.Up : EMoveDir.Down);
		}
	}
	#endregion

	/// <summary>
	/// The k-th cell of a line, counted from the side the fish slide to.
	/// </summary>
	int LineIndex(EMoveDir _dir, int _line, int _k)
	{
		switch(_dir)
		{
			case EMoveDir.Left:  return _line * m_iSize + _k;
			case EMoveDir.Right: return _line * m_iSize + (m_iSize - 1 - _k);
			case EMoveDir.Up:    return _k * m_iSize + _line;
			default:             return (m_iSize - 1 - _k) * m_iSize + _line;
		}
	}

	void Move(EMoveDir _dir)
	{
		bool bChanged = false;
		List<EFISH_TYPE> listMerged = new List<EFISH_TYPE>();
		List<EFISH_TYPE> listFish = new List<EFISH_TYPE>();
		List<EFISH_TYPE> listLine = new List<EFISH_TYPE>();

		for(int line = 0; line < m_iSize; line++)
		{
			listFish.Clear();
			listLine.Clear();

			for(int k = 0; k < m_iSize; k++)
			{
				EFISH_TYPE eType = m_eCells[LineIndex(_dir, line, k)];
				if(eType != EFISH_TYPE.None)
				{
					listFish.Add(eType);
				}
			}

			// 벽 쪽부터 두 마리씩, 합쳐진 물고기는 이번 이동에서 다시 합쳐지지 않는다
			for(int i = 0; i < listFish.Count; i++)
			{
				if(i + 1 < listFish.Count && listFish[i] == listFish[i + 1] && listFish[i] != EFISH_TYPE.Type_15)
				{
					EFISH_TYPE eNew = listFish[i] + 1;
					listLine.Add(eNew);
					listMerged.Add(eNew);
					i++;
				}
				else
				{
					listLine.Add(listFish[i]);
				}
			}

			for(int k = 0; k < m_iSize; k++)
			{
				int idx = LineIndex(_dir, line, k);
				EFISH_TYPE eType = k < listLine.Count ? listLine[k] : EFISH_TYPE.None;
				if(m_eCells[idx] != eType)
				{
					m_eCells[idx] = eType;
					bChanged = true;
				}
			}
		}

		if(bChanged == false)
		{
			return;
		}

		for(int i = 0; i < listMerged.Count; i++)
		{
			MonoSingleton<GameManager>.instance.AddData(ECurrencyType.Fish, GameDefine.GetFishValue(listMerged[i]));
			MonoSingleton<GameManager>.instance.IslandMgr.CreateAltarEffect(listMerged[i]);
			MonoSingleton<SoundManager>.instance.PlayBubble();
		}

		if(listMerged.Count > 0 && ShakeEffect && m_bShaking == false)
		{
			StartCoroutine(Shake());
		}

		AddRandomFish();
		Refresh();
	}

	IEnumerator Shake()
	{
		m_bShaking = true;
		Vector3 vOrigin = transform.localPosition;
		float fTime = 0f;

		for(int i = 0; fTime < ShakeTime; i++)
		{
			transform.localPosition = vOrigin + ShakeOffsets[i % ShakeOffsets.Length];
			yield return null;
			fTime += Time.deltaTime;
		}

		transform.localPosition = vOrigin;
		m_bShaking = false;
	}

	#region Skills
	public void Skill_FishSwap()
	{
		StartSkill(ESkill.Swap, 2);
	}

	public void Skill_FishingRod()
	{
		StartSkill(ESkill.Rod, 1);
	}

	/// <summary>
	/// Waits for taps; a skill tapped while one waits cancels it (the waiting one's icon would stay yellow).
	/// </summary>
	void StartSkill(ESkill _eSkill, int _iNeedFish)
	{
		if(m_bPause)
		{
			return;
		}

		bool bCancel = (m_eSkill != ESkill.None);
		m_eSkill = ESkill.None;
		m_iSwapFirst = -1;

		if(bCancel || HasMoreCellData(_iNeedFish) == false)
		{
			Refresh();
			return;
		}

		m_eSkill = _eSkill;
		// 노란 스킬 아이콘을 지우지 않도록 이벤트 없이 표시만
		RefreshCells();
	}

	public void Skill_FishingNets()
	{
		if(m_bPause)
		{
			return;
		}

		m_eSkill = ESkill.None;
		m_iSwapFirst = -1;

		if(CanUse_FishingNets() && MonoSingleton<GameManager>.instance.SubData(ECurrencyType.Nets, 1))
		{
			EFISH_TYPE eLowest = EFISH_TYPE.Type_Max;
			for(int i = 0; i < m_eCells.Length; i++)
			{
				if(m_eCells[i] != EFISH_TYPE.None && m_eCells[i] < eLowest)
				{
					eLowest = m_eCells[i];
				}
			}

			for(int i = 0; i < m_eCells.Length; i++)
			{
				if(m_eCells[i] == eLowest)
				{
					CatchFish(i);
				}
			}

			RefillIfEmpty();
		}

		Refresh();
	}

	public void OnClickCell(int _index)
	{
		if(m_bPause || m_eSkill == ESkill.None || _index < 0 || _index >= m_eCells.Length || m_eCells[_index] == EFISH_TYPE.None)
		{
			return;
		}

		if(m_eSkill == ESkill.Rod)
		{
			m_eSkill = ESkill.None;
			if(MonoSingleton<GameManager>.instance.SubData(ECurrencyType.Rod, 1))
			{
				CatchFish(_index);
				RefillIfEmpty();
			}
		}
		else if(m_iSwapFirst == -1)
		{
			m_iSwapFirst = _index;
			RefreshCells();
			return;
		}
		else
		{
			if(m_iSwapFirst == _index)
			{
				return;
			}

			if(MonoSingleton<GameManager>.instance.SubData(ECurrencyType.Swap, 1))
			{
				EFISH_TYPE eTemp = m_eCells[m_iSwapFirst];
				m_eCells[m_iSwapFirst] = m_eCells[_index];
				m_eCells[_index] = eTemp;
			}

			m_eSkill = ESkill.None;
			m_iSwapFirst = -1;
		}

		Refresh();
	}

	void CatchFish(int _index)
	{
		EFISH_TYPE eType = m_eCells[_index];
		m_eCells[_index] = EFISH_TYPE.None;

		MonoSingleton<GameManager>.instance.AddData(ECurrencyType.Fish, GameDefine.GetFishValue(eType));
		MonoSingleton<GameManager>.instance.IslandMgr.CreateAltarEffect(eType);
		MonoSingleton<SoundManager>.instance.PlayBubble();
	}

	/// <summary>
	/// A skill that empties the board starts it again with two fish, or no swipe could change it.
	/// </summary>
	void RefillIfEmpty()
	{
		if(FishCount() == 0)
		{
			AddRandomFish();
			AddRandomFish();
		}
	}
	#endregion

	int FishCount()
	{
		int iCount = 0;
		for(int i = 0; i < m_eCells.Length; i++)
		{
			if(m_eCells[i] != EFISH_TYPE.None)
			{
				iCount++;
			}
		}
		return iCount;
	}

	void AddRandomFish()
	{
		List<int> listEmpty = new List<int>();
		for(int i = 0; i < m_eCells.Length; i++)
		{
			if(m_eCells[i] == EFISH_TYPE.None)
			{
				listEmpty.Add(i);
			}
		}

		if(listEmpty.Count > 0)
		{
			m_eCells[listEmpty[UnityEngine.Random.Range(0, listEmpty.Count)]] = EFISH_TYPE.Type_1;
		}
	}

	void RefreshCells()
	{
		for(int i = 0; i < m_eCells.Length; i++)
		{
			Cells[i].SetFish(m_eCells[i], i == m_iSwapFirst);
		}
	}

	void Refresh()
	{
		RefreshCells();
		RaiseSkillCheck();
	}

	void RaiseSkillCheck()
	{
		if(null != OnEventSkillCheck)
		{
			OnEventSkillCheck(m_bPause);
		}
	}
}
