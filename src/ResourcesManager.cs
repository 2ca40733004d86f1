using UnityEngine;

/// <summary>
/// Loads the per-island prefabs and textures from Resources by path, e.g. "Altar/Sand".
/// </summary>
public class ResourcesManager : MonoSingleton<ResourcesManager>
{
	public GameObject GetCatPrefab(int _iCatId)
	{
		return Resources.Load<GameObject>(string.Format("Cat/{0}", _iCatId));
	}

	public GameObject GetAltarPrefab(ELandType _eType)
	{
		return Resources.Load<GameObject>(string.Format("Altar/{0}", _eType));
	}

	public GameObject GetPortPrefab(ELandType _eType)
	{
		return Resources.Load<GameObject>(string.Format("Port/{0}", _eType));
	}

	public GameObject GetBGPrefab(ELandType _eType)
	{
		return Resources.Load<GameObject>(string.Format("BG/{0}", _eType));
	}

	/// <summary>
	/// The prefab that carries the island's building UIAtlas.
	/// </summary>
	public GameObject GetBuildingAltas(ELandType _eType)
	{
		return Resources.Load<GameObject>(string.Format("BuildingAtlas/{0}", _eType));
	}

	public TexturePack GetLandTexturePack(ELandType _eType)
	{
		GameObject pPrefab = Resources.Load<GameObject>(string.Format("LandTexture/{0}", _eType));

		return (null != pPrefab) ? pPrefab.GetComponent<TexturePack>() : null;
	}

	/// <summary>
	/// The medal fish on top of the altar; the expired one once the clear has grown old.
	/// </summary>
	public Texture2D GetTopFishTexture(ELandType _eType, bool _bExpired)
	{
		return Resources.Load<Texture2D>(string.Format(_bExpired ? "TopFish/{0}_Expired" : "TopFish/{0}", _eType));
	}
}
