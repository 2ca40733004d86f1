using UnityEngine;
using System;

public class LoopEffect_SpaceFish : LoopEffect 
{
    [SerializeField]
    private UISprite Img;

    public override void Restart()
    {
        ChangeRandomImg();
        base.Restart();
    }

    private void ChangeRandomImg()
    {
        if (null != Img)
        {
            // The integer overload excludes the upper bound, so only fish types 1 to 6 are picked;
            // this relies on those enum values.
            EFISH_TYPE fishType = (EFISH_TYPE)UnityEngine.Random.Range(1, 7);
            Img.spriteName = GameDefine.GetFishSpriteName(fishType);
        }
    }
}
