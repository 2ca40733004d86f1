public enum EPopUp
{
    /// <summary>
    /// Twenty popup kinds valued 0 to 19 in declaration order, from Box to BookReward.
    /// </summary>
    Box,
    GameClear,
    PortReward,
    CatAdopt,
    CurrencyBox,
    ConstructBuilding,
    Map,
    SkillShop,
    Shop,
    ScreenShotMain,
    ScreenShotZoom,
    Bottle,
    PurchaseComplete,
    NewIsland,
    QuickBuild,
    Option,
    DailyReward,
    Tutorial,
    Book,
    BookReward,
}
