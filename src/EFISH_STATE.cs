public enum EFISH_STATE
{
    /// <summary>
    /// Has only None (0), so every default value of this type is None.
    /// </summary>
    None,
}
