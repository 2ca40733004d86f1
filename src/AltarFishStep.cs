/// <summary>
/// Six ordered steps, Step_1 through Step_6, with default values 0 through 5.
/// </summary>
public enum AltarFishStep
{
    Step_1,
    Step_2,
    Step_3,
    Step_4,
    Step_5,
    Step_6,
}
