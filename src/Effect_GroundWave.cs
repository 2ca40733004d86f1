/*
 * Scatters and restarts a ground wave effect with random placement and timing each time Init runs,
 * which Start does once; every tween gets its own random duration so the pieces fall out of step.
 */
using UnityEngine;

public class Effect_GroundWave : MonoBehaviour
{
    [SerializeField]
    TweenAlpha[] Effect_TweenAlphas;

    [SerializeField]
    TweenPosition[] Effect_TweenPositions;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Integer Range excludes the upper bound, so this x is 15 to 44; from and to share it, so
        // x stays fixed while the tween plays.
        int pos = UnityEngine.Random.Range(15, 45);
        if (0 < Effect_TweenPositions.Length)
        {
            Effect_TweenPositions[0].from.x = pos;
            Effect_TweenPositions[0].to.x = pos;
        }

        pos = UnityEngine.Random.Range(70, 100);
        if (1 < Effect_TweenPositions.Length)
        {
            Effect_TweenPositions[1].from.x = pos;
            Effect_TweenPositions[1].to.x = pos;
        }

        Vector3 vPos = new Vector3(0f, 11f, 0f);
        // Only alpha tweens at indexes 2 to 4 are placed, at height 11 in x bands 5–39, 45–79 and
        // 85–99; the length checks skip missing entries.
        if (2 < Effect_TweenAlphas.Length)
        {
            vPos.x = UnityEngine.Random.Range(5, 40);
            Effect_TweenAlphas[2].transform.localPosition = vPos;
        }
        if (3 < Effect_TweenAlphas.Length)
        {
            vPos.x = UnityEngine.Random.Range(45, 80);
            Effect_TweenAlphas[3].transform.localPosition = vPos;
        }
        if (4 < Effect_TweenAlphas.Length)
        {
            vPos.x = UnityEngine.Random.Range(85, 100);
            Effect_TweenAlphas[4].transform.localPosition = vPos;
        }

        for (int i = 0; i < Effect_TweenAlphas.Length; ++i)
        {
            Effect_TweenAlphas[i].duration = UnityEngine.Random.Range(0.5f, 1.5f);
            Effect_TweenAlphas[i].ResetToBeginning();
            Effect_TweenAlphas[i].PlayForward();
        }

        for (int i = 0; i < Effect_TweenPositions.Length; ++i)
        {
            Effect_TweenPositions[i].duration = UnityEngine.Random.Range(0.5f, 1.5f);
            Effect_TweenPositions[i].ResetToBeginning();
            Effect_TweenPositions[i].PlayForward();
        }
    }
}
