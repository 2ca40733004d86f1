/*
 * Moves the object's TweenPosition back and forth along x forever: the first leg runs X[0] to
 * X[1], and its finish starts a second leg from X[2] to X[0], whose finish restarts the first.
 */
using UnityEngine;

public class IntroFishTween : MonoBehaviour
{
    private TweenPosition tweenPos;

    public float VforSec;
    public int[] X;

    private void Start()
    {
        tweenPos = gameObject.GetComponent<TweenPosition>();
        StartFirstTween();
    }

    public void StartFirstTween()
    {
        tweenPos.ResetToBeginning();
        tweenPos.from.x = X[0];
        tweenPos.to.x = X[1];

        // Duration is distance over speed with the sign dropped, e.g. X[0]=-100, X[1]=500,
        // VforSec=200 gives 3 seconds.
        float duration = (X[1] - X[0]) / VforSec;

        tweenPos.duration = (duration < 0) ? -duration : duration;
        tweenPos.AddOnFinished(OnFinishFirst, true);
        tweenPos.PlayForward();
    }

    public void StartSecondTween()
    {
        tweenPos.ResetToBeginning();
        tweenPos.from.x = X[2];
        tweenPos.to.x = X[0];

        float duration = (X[0] - X[2]) / VforSec;

        tweenPos.duration = (duration < 0) ? -duration : duration;
        tweenPos.AddOnFinished(OnFinishSecond, true);
        tweenPos.PlayForward();
    }

    public void OnFinishFirst()
    {
        StartSecondTween();
    }

    public void OnFinishSecond()
    {
        StartFirstTween();
    }
}
