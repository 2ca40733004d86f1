public enum EBtnState
{
    /// <summary>
    /// Three button states in lowercase, valued 0 to 2.
    /// </summary>
    enabled,
    disabled,
    activated,
}
