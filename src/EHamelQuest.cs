/// <summary>
/// Names quest steps; it holds a single member, PrologueMain_8_Altar.
/// </summary>
public enum EHamelQuest
{
    PrologueMain_8_Altar,
}
