/*
 * Holds three small enums for tween playback: the play direction, whether to disable after
 * playing, and what to do with a disabled target before playing.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Uses the same signed -1, 0, 1 scheme as Direction, so the negative member pairs with
        /// Reverse and the positive one with Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }
}
