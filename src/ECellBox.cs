public enum ECellBox
{
    /// <summary>
    /// Two grid sizes: Cell4x4 is 0 and Cell5x5 is 1.
    /// </summary>
    Cell4x4,
    Cell5x5,
}
