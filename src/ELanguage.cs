public enum ELanguage
{
    /// <summary>
    /// None is 0, so a default value means no language; Korean through Portuguese are 1 to 7.
    /// </summary>
    None,
    Korean,
    Japanese,
    English,
    SimplifiedChinese,
    TraditionalChinese,
    Spanish,
    Portuguese,
}
