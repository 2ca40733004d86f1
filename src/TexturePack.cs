using UnityEngine;

/// <summary>
/// The ground textures of one island, one per EGroundState.
/// </summary>
public class TexturePack : MonoBehaviour
{
	public Texture[] Textures = new Texture[5];

	public Texture GetTexture(EGroundState _eState)
	{
		return Textures[(int)_eState];
	}
}
