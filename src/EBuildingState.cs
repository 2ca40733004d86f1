/// <summary>
/// Four building states in order, Empty 0 through Stay 3.
/// </summary>
public enum EBuildingState
{
    Empty,
    Construct,
    EndOfBuild,
    Stay,
}
