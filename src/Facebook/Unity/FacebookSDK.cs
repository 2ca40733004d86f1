/*
 * Declares an init callback, a callback that is told whether Unity is shown, and an internal
 * platform enum where Unknown is 0.
 */
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }
}
