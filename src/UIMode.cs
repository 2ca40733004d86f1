/// <summary>
/// Three UI modes; Default is 0, so a newly created value is Default.
/// </summary>
public enum UIMode
{
    Default,
    ZoomIn,
    Adopt,
}
