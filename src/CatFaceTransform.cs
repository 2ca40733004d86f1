/// <summary>
/// Four cat poses whose names match CatState entries, though values differ: Grooming here is 0 but
/// 2 in CatState.
/// </summary>
public enum CatFaceTransform
{
    Grooming,
    Play,
    Sit,
    Sleep,
}

public enum CatSprite
{
    Body,
    Line,
    Face,

    /// <summary>
    /// Pattern_Start equals Pattern1 at 3, and Pattern_End is 6, so a loop from Start up to but not
    /// including End visits three patterns.
    /// </summary>
    Pattern_Start,
    Pattern1 = Pattern_Start,
    Pattern2,
    Pattern3,
    Pattern_End,

    /// <summary>
    /// Accessory_Start reuses 6, so the accessory range 6 to 8 begins right where the pattern range
    /// ends.
    /// </summary>
    Accessory_Start = Pattern_End,
    Accessory1 = Accessory_Start,
    Accessory2,
    Accessory3,
    Accessory_End,
}

public enum CatState
{
    Walk,
    Back,
    Grooming,
    Play,
    Sit,
    Sleep,
    Adopting,
}
