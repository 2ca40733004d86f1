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
            // The integer overload excludes the upper bound, so only fish types 1 to 6 are picked.
            EFISH_TYPE fishType = (EFISH_TYPE)UnityEngine.Random.Range((int)EFISH_TYPE.Type_1, (int)EFISH_TYPE.Type_7);
            Img.spriteName = GameDefine.GetFishSpriteName(fishType);
        }
    }
}
