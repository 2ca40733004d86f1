/*
 * Every method body is empty, so each status bar call returns without effect.
 */
using UnityEngine;

public static class StatusBarManager
{
    public static void Show(bool isShow)
    {
    }

    public static void BarStyle(int style)
    {
    }

    public static void BarAnim(int anim)
    {
    }
}   
