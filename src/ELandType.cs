public enum ELandType
{
    /// <summary>
    /// None is -1, so Sand starts at 0 and Snack ends at 6, seven lands in all.
    /// </summary>
    None = -1,
    Sand,
    Whale,
    Pirate,
    BeigeRock,
    Ice,
    Space,
    Snack,
}
