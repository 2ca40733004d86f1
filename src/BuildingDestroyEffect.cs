/*
 * Plays a timed building-demolition sequence on start: sound, hand swap, the destroy callback with
 * dust, a water effect, then create mode turned back on and self-destruction.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuildingDestroyEffect : MonoBehaviour
{
    [SerializeField]
    GameObject StartObj;

    [SerializeField]
    GameObject[] Hands;

    [SerializeField]
    GameObject Effect_Dust;

    [SerializeField]
    GameObject Effect_SecWater;

    public Action DestroyCallBack;

    // Use this for initialization
    void Start()
    {
        StartObj.SetActive(true);
        SoundManager.instance.PlayFx(Sound_Fx.destroybuilding);
        StartCoroutine(Event());
    }

    IEnumerator Event()
    {
        yield return new WaitForSeconds(1.5f);
        Hands[0].SetActive(false);
        Hands[1].SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // The optional callback runs two seconds in, just before the dust appears.
        if (DestroyCallBack != null)
            DestroyCallBack();

        Effect_Dust.SetActive(true);


        yield return new WaitForSeconds(2.5f);
        Hands[0].SetActive(true);
        Hands[1].SetActive(false);

        yield return new WaitForSeconds(0.5f);
        Effect_SecWater.SetActive(true);

        yield return new WaitForSeconds(2.5f);
        // Create mode returns 7.5 seconds after start (1.5 + 0.5 + 2.5 + 0.5 + 2.5), just before
        // the object removes itself.
        GameManager.instance.IslandMgr.CreateMode(true);
        OnEnd();
    }

    public void OnEnd()
    {
        Destroy(gameObject);
    }
}
