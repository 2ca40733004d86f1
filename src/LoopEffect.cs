/*
 * Each enable places the object at a random local position and replays whichever of its four
 * optional tweens are assigned; subclasses override Restart to add steps first.
 */
using UnityEngine;

public class LoopEffect : MonoBehaviour 
{
    public int X;
    public int Y = 300;

    [SerializeField]
    private TweenPosition Tween_Pos;
    [SerializeField]
    private TweenScale Tween_Scale;
    [SerializeField]
    private TweenAlpha Tween_Alpha;
    [SerializeField]
    private TweenRotation Tween_Rotation;

    private void Awake()
    {
        // X left at 0 becomes the screen width scaled to a 1280-unit height, e.g. 1280/720*1280
        // truncates to 2275 on a 1280x720 screen.
        X = (X == 0) ? (int)(1280.0f / Screen.height * Screen.width) : X;
    }

    private void OnEnable()
    {
        Restart();
    }

    public virtual void Restart()
    {
        Reposition();
        TweenStart();
    }

    private void Reposition()
    {
        // These are int arguments, so the results are whole numbers and X and Y themselves are
        // never picked.
        float x = Random.Range(0, X);
        float y = Random.Range(0, Y);
        transform.localPosition = new Vector3(x, y, 0f);
    }

    private void TweenStart()
    {
        if (null != Tween_Pos)
        {
            Tween_Pos.ResetToBeginning();
            Tween_Pos.PlayForward();
        }
        if (null != Tween_Scale)
        {
            Tween_Scale.ResetToBeginning();
            Tween_Scale.PlayForward();
        }
        if (null != Tween_Alpha)
        {
            Tween_Alpha.ResetToBeginning();
            Tween_Alpha.PlayForward();
        }
        if (null != Tween_Rotation)
        {
            Tween_Rotation.ResetToBeginning();
            Tween_Rotation.PlayForward();
        }
    }
}
