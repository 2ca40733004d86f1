/*
 * Declares a result callback delegate whose argument must implement IResult, plus the
 * ShareDialogMode and OGActionType enums.
 */
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED,
    }

    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}
