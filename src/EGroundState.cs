public enum EGroundState
{
    /// <summary>
    /// Five ground states valued 0 to 4, with Port and Altar ahead of Empty, Purchasable and
    /// Bought.
    /// </summary>
    Port,
    Altar,
    Empty,
    Purchasable,
    Bought,
}
