/*
 * Slides a wave between y -1350 and 0 to cover or uncover a map change, and IsChange tells whether
 * the wave is up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIChangeMap : MonoBehaviour
{
    [SerializeField]
    private TweenPosition       WaveTween;
    private bool                m_bChange;

    public bool IsChange
    {
        get { return m_bChange;}
    }

    public void SetFinishCallBack( EventDelegate.Callback _event )
    {
        // Passing true registers the callback as one shot, so it fires on the next finish only.
        WaveTween.AddOnFinished(_event, true);
    }

    public IEnumerator WaveUp()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.mapchange);
        m_bChange       = true;
        WaveTween.ResetToBeginning();
        WaveTween.from.y = -1350.0f;
        WaveTween.to.y = 0.0f;
        WaveTween.PlayForward();
        // Yields one frame after starting the tween, not until the tween finishes; WaveDown does
        // the same.
        yield return null;
    }
    public IEnumerator WaveDown()
    {
        m_bChange      = false;
        WaveTween.ResetToBeginning();
        WaveTween.from.y = 0.0f;
        WaveTween.to.y = -1350.0f;
        WaveTween.PlayForward();
        yield return null;
    }

}
