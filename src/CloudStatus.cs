/// <summary>
/// Complete is 0, and the three error outcomes follow as 1 to 3.
/// </summary>
public enum CloudStatus
{
    Complete,
    ErrorID,
    Error,
    ErrorNoData,
}
