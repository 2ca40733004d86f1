/*
 * Start launches an endless loop that waits TimeManager.Wait5Min, then shows and replays the
 * bottle tween if an ad is prepared. Clicking the bottle hides it and opens the bottle popup.
 */
using UnityEngine;
using System.Collections;

public class BottleSystem : MonoBehaviour {

	[SerializeField] private TweenPosition	Bottle;	

	void Start () {
		StartCoroutine(BottleProcess());
	}
	
	IEnumerator BottleProcess()
	{
		while (true)
		{
			yield return MonoSingleton<TimeManager>.instance.Wait5Min;
			if (MonoSingleton<AdvertisementManager>.instance.IsPreparedAD())
			{
				Bottle.gameObject.SetActive(true);
				Bottle.ResetToBeginning();
				Bottle.PlayForward();
			}
		}
	}

	public void OnClick_Bottle()
	{
		Bottle.gameObject.SetActive(false);
		MonoSingleton<UIManager>.instance.PopUpMgr.CreateBottlePopUp();
	}
}
