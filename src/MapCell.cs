/*
 * A map entry for one island type; clicking it raises OnEventRequestMove with that type when
 * subscribed.
 */
using UnityEngine;
using System;

public class MapCell : MonoBehaviour
{
	public ELandType Type;
	public UILabel Name;
	public UITexture Img;
	public UITexture Fish;
	public UILabel Size;
	public UILabel Goal;

	public Action<ELandType> OnEventRequestMove;

	public void OnClick_Move()
	{
		if(null != OnEventRequestMove)
		{
			OnEventRequestMove(Type);
		}
	}
}
