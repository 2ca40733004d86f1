public enum EMenuState
{
    /// <summary>
    /// Four menu phases in order: Openning 0, Open 1, Closing 2, Close 3.
    /// </summary>
    Openning,
    Open,
    Closing,
    Close,
}
