using System;
using UnityEngine;

/// <summary>
/// Yes/no box that also shows a price: the currency icon and the amount.
/// </summary>
public class PopUpCurrencyBox : PopUpBox
{
	[SerializeField]	private UISprite	CurrencyImg;
	[SerializeField]	private UILabel		CurrencyVal;

	public void Init(string _strTitle, string _strContents, string _strYes, string _strNo, ECurrencyType _type, int _price, Action<bool> _callback)
	{
		base.Init(_strTitle, _strContents, _strYes, _strNo, _callback, BoxBtnType.Two);

		CurrencyImg.spriteName = GameDefine.GetCurrencyImgName(_type);
		CurrencyImg.MakePixelPerfect();
		CurrencyVal.text = string.Format("{0:n0}", _price);
	}
}
