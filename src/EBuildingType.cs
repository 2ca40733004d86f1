/// <summary>
/// None is 0, followed by seven entries for each land in ELandType order, so the block for land
/// value L starts at 1 + 7 × L; for example, Ice is 4, which gives 29, Ice_House.
/// </summary>
public enum EBuildingType
{
    None,
    /// <summary>
    /// Sand has no Hat entry, and its Restaurant comes fourth instead of sixth.
    /// </summary>
    Sand_House,
    Sand_FlowerShop,
    Sand_FoodMarket,
    Sand_Restaurant,
    Sand_RibbonShop,
    Sand_Totem,
    Sand_Tree,

    Whale_House,
    Whale_Bookstore,
    Whale_Cafe,
    Whale_Deco,
    Whale_Hat,
    Whale_Restaurant,
    Whale_Tree,

    Pirate_House,
    Pirate_Machan,
    Pirate_Shelter,
    Pirate_TreasureHouse,
    Pirate_Hat,
    Pirate_Restaurant,
    Pirate_WaterTank,
    
    BeigeRock_House,
    BeigeRock_Colosseum,
    BeigeRock_Statue,
    BeigeRock_Temple,
    BeigeRock_Hat,
    BeigeRock_Restaurant,
    BeigeRock_Fountain,

    Ice_House,
    Ice_Cafe,
    Ice_Snowman,
    Ice_HotSpring,
    Ice_Hat,
    Ice_Restaurant,
    Ice_Wool,

    Space_House,
    Space_Antenna,
    Space_Garden,
    Space_Solar,
    Space_Hat,
    Space_Restaurant,
    Space_SpaceShip,

    /// <summary>
    /// Snack puts Hat and Restaurant right after House, so a building's offset within a block does
    /// not mean the same role across lands.
    /// </summary>
    Snack_House,
    Snack_Hat,
    Snack_Restaurant,
    Snack_Cake,
    Snack_Candy,
    Snack_Cocktail,
    Snack_Fountain,
}
