/// <summary>
/// None comes last at 3, so the three skills take 0 to 2.
/// </summary>
public enum Skill
{
    FishSwap,
    FishingRod,
    FishingNets,
    None
}
