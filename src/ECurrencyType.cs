public enum ECurrencyType
{
    /// <summary>
    /// None is 0, and Fish through Event follow as 1 to 7.
    /// </summary>
    None,
    Fish,
    Pearl,
    Swap,
    Rod,
    Nets,
    Cash,
    Event,
}
