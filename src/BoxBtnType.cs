/// <summary>
/// Two button layouts: One is 0 and Two is 1.
/// </summary>
public enum BoxBtnType
{
    One,
    Two,
}
