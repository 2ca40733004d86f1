/*
 * Shows a yes/no dialog whose texts and result handler are set by Init. Start registers the dialog
 * with the popup manager. Each button plays the button sound, passes true for yes or false for no
 * to the handler if one was given, and then unregisters and destroys the popup.
 */
using System;
using UnityEngine;

public class PopUpBox : PopUp
{
	[SerializeField]	private UILabel	Title;
	[SerializeField]	private UILabel	Contents;
	[SerializeField]	private UILabel	Yes;
	[SerializeField]	private UILabel	No;

	[SerializeField]	private GameObject	Btn_No;
	[SerializeField]	private GameObject	Btn_Yes;

	/// <summary>
	/// When this is null, the buttons only close the popup.
	/// </summary>
	Action<bool> OnEventButtonCallback = null;
	
	void Start () 
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.popup);
		MonoSingleton<UIManager>.instance.PopUpMgr.AddPopUp(this);
	}

	public void Init(string _strTitle, string _strContents, string _strYes, string _strNo, Action<bool> _callback, BoxBtnType _type = BoxBtnType.Two )
	{
		Title.text = _strTitle;
		Contents.text = _strContents;
		Yes.text = _strYes;
		No.text = _strNo;

		OnEventButtonCallback = _callback;

		// The one-button layout hides No and moves Yes to the center of its parent.
		if( BoxBtnType.One == _type )
		{
			Btn_No.SetActive(false);
			Btn_Yes.transform.localPosition = Vector3.zero;
		}
	}

	public void OnClick_Yes()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button);
		// The handler runs before End, while the popup is still registered.
		if( null != OnEventButtonCallback )
			OnEventButtonCallback(true);
		End();
	}

	public void OnClick_No()
	{
		MonoSingleton<SoundManager>.instance.PlayFx( Sound_Fx.button);

		if( null != OnEventButtonCallback )
			OnEventButtonCallback( false );

		End ();
	}

	private void End()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.RemovePopUp(this);
		Destroy(gameObject);
	}
}
