/// <summary>
/// Book slots shared by every island; the order matches PopUpBook.Init_Tower's Buildings[i].
/// </summary>
public enum EBuildingZone
{
    EllieHouse,
    LucyHouse,
    FoodMarket,
    LuxuryHouse,
    Hat,
    Restaurant,
    Tree,
    Length,
}
