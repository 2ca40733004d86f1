/// <summary>
/// None is 0 and F1 to F3 are 1 to 3; Top aliases F3, so both equal 3.
/// </summary>
public enum EBuildingFloor
{
    None,
    F1,
    F2,
    F3,

    Top = F3,
}
