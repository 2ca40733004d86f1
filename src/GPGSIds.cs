/// <summary>
/// Holds one public string constant for each achievement and leaderboard. Fourteen fish each have
/// collector, angler and fishing_king achievements, six islands have a discovery achievement, and
/// eight entries are leaderboards, 56 constants in all, listed in no grouped order. Because these
/// are const, each string is copied into the calling code at compile time, so a changed value takes
/// effect only in assemblies that are recompiled.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// A fish's three tiers are often not adjacent: shell appears here, again as collector further
    /// down, and again as angler.
    /// </summary>
    public const string achievement_shell_fishing_king = "YOUR_ACHIEVEMENT_SHELL_FISHING_KING_ID";
    public const string achievement_anchovy_collector = "YOUR_ACHIEVEMENT_ANCHOVY_COLLECTOR_ID";
    /// <summary>
    /// Leaderboard constants end in _expert, except leaderboard_finger_wave, which names no fish.
    /// </summary>
    public const string leaderboard_saltwater_crocodile_expert = "YOUR_LEADERBOARD_SALTWATER_CROCODILE_EXPERT_ID";
    public const string achievement_butterfly_fish_collector = "YOUR_ACHIEVEMENT_BUTTERFLY_FISH_COLLECTOR_ID";
    public const string achievement_killer_whale_angler = "YOUR_ACHIEVEMENT_KILLER_WHALE_ANGLER_ID";
    public const string achievement_blue_tang_collector = "YOUR_ACHIEVEMENT_BLUE_TANG_COLLECTOR_ID";
    public const string achievement_shrimp_angler = "YOUR_ACHIEVEMENT_SHRIMP_ANGLER_ID";
    public const string achievement_hammerhead_fishing_king = "YOUR_ACHIEVEMENT_HAMMERHEAD_FISHING_KING_ID";
    public const string achievement_killer_whale_fishing_king = "YOUR_ACHIEVEMENT_KILLER_WHALE_FISHING_KING_ID";
    public const string leaderboard_great_king_turtle_expert = "YOUR_LEADERBOARD_GREAT_KING_TURTLE_EXPERT_ID";
    public const string leaderboard_whale_shark_expert = "YOUR_LEADERBOARD_WHALE_SHARK_EXPERT_ID";
    public const string achievement_stingray_collector = "YOUR_ACHIEVEMENT_STINGRAY_COLLECTOR_ID";
    public const string achievement_crab_angler = "YOUR_ACHIEVEMENT_CRAB_ANGLER_ID";
    public const string achievement_shell_collector = "YOUR_ACHIEVEMENT_SHELL_COLLECTOR_ID";
    /// <summary>
    /// Discovery achievements cover whale, pirate, beigerock, ice, space and sweet; none exists for
    /// sand.
    /// </summary>
    public const string achievement_whale_island_discovery = "YOUR_ACHIEVEMENT_WHALE_ISLAND_DISCOVERY_ID";
    public const string achievement_hammerhead_angler = "YOUR_ACHIEVEMENT_HAMMERHEAD_ANGLER_ID";
    public const string achievement_butterfly_fish_fishing_king = "YOUR_ACHIEVEMENT_BUTTERFLY_FISH_FISHING_KING_ID";
    public const string achievement_stingray_fishing_king = "YOUR_ACHIEVEMENT_STINGRAY_FISHING_KING_ID";
    public const string achievement_anchovy_angler = "YOUR_ACHIEVEMENT_ANCHOVY_ANGLER_ID";
    /// <summary>
    /// This is the only leaderboard whose name does not end in _expert.
    /// </summary>
    public const string leaderboard_finger_wave = "YOUR_LEADERBOARD_FINGER_WAVE_ID";
    public const string achievement_squid_collector = "YOUR_ACHIEVEMENT_SQUID_COLLECTOR_ID";
    public const string achievement_anchovy_fishing_king = "YOUR_ACHIEVEMENT_ANCHOVY_FISHING_KING_ID";
    public const string achievement_turtle_of_longevity_fishing_king = "YOUR_ACHIEVEMENT_TURTLE_OF_LONGEVITY_FISHING_KING_ID";
    public const string achievement_killer_whale_collector = "YOUR_ACHIEVEMENT_KILLER_WHALE_COLLECTOR_ID";
    public const string achievement_shrimp_collector = "YOUR_ACHIEVEMENT_SHRIMP_COLLECTOR_ID";
    public const string achievement_shell_angler = "YOUR_ACHIEVEMENT_SHELL_ANGLER_ID";
    public const string achievement_blue_tang_fishing_king = "YOUR_ACHIEVEMENT_BLUE_TANG_FISHING_KING_ID";
    public const string achievement_hammerhead_collector = "YOUR_ACHIEVEMENT_HAMMERHEAD_COLLECTOR_ID";
    public const string achievement_butterfly_fish_angler = "YOUR_ACHIEVEMENT_BUTTERFLY_FISH_ANGLER_ID";
    public const string achievement_crab_collector = "YOUR_ACHIEVEMENT_CRAB_COLLECTOR_ID";
    public const string achievement_blue_tang_angler = "YOUR_ACHIEVEMENT_BLUE_TANG_ANGLER_ID";
    public const string achievement_crab_fishing_king = "YOUR_ACHIEVEMENT_CRAB_FISHING_KING_ID";
    public const string achievement_squid_fishing_king = "YOUR_ACHIEVEMENT_SQUID_FISHING_KING_ID";
    public const string achievement_shrimp_fishing_king = "YOUR_ACHIEVEMENT_SHRIMP_FISHING_KING_ID";
    public const string achievement_turtle_of_longevity_angler = "YOUR_ACHIEVEMENT_TURTLE_OF_LONGEVITY_ANGLER_ID";
    public const string achievement_stingray_angler = "YOUR_ACHIEVEMENT_STINGRAY_ANGLER_ID";
    public const string achievement_squid_angler = "YOUR_ACHIEVEMENT_SQUID_ANGLER_ID";
    public const string achievement_turtle_of_longevity_collector = "YOUR_ACHIEVEMENT_TURTLE_OF_LONGEVITY_COLLECTOR_ID";
    public const string achievement_pirate_island_discovery = "YOUR_ACHIEVEMENT_PIRATE_ISLAND_DISCOVERY_ID";
    public const string achievement_beigerock_island_discovery = "YOUR_ACHIEVEMENT_BEIGEROCK_ISLAND_DISCOVERY_ID";
    public const string leaderboard_kraken_expert = "YOUR_LEADERBOARD_KRAKEN_EXPERT_ID";
    /// <summary>
    /// From here on, each group runs a discovery achievement, then a leaderboard, then one fish's
    /// three adjacent tiers: ice with nautilus, space with blowfish, sweet with seahorse.
    /// </summary>
    public const string achievement_ice_island_discovery = "YOUR_ACHIEVEMENT_ICE_ISLAND_DISCOVERY_ID";
    public const string leaderboard_deep_sea_fish_expert = "YOUR_LEADERBOARD_DEEP_SEA_FISH_EXPERT_ID";
    /// <summary>
    /// Inside these adjacent groups the tier order is always collector, angler, then fishing_king.
    /// </summary>
    public const string achievement_nautilus_collector = "YOUR_ACHIEVEMENT_NAUTILUS_COLLECTOR_ID";
    public const string achievement_nautilus_angler = "YOUR_ACHIEVEMENT_NAUTILUS_ANGLER_ID";
    public const string achievement_nautilus_fishing_king = "YOUR_ACHIEVEMENT_NAUTILUS_FISHING_KING_ID";
    public const string achievement_space_island_discovery = "YOUR_ACHIEVEMENT_SPACE_ISLAND_DISCOVERY_ID";
    public const string leaderboard_jellyfish_expert = "YOUR_LEADERBOARD_JELLYFISH_EXPERT_ID";
    public const string achievement_blowfish_collector = "YOUR_ACHIEVEMENT_BLOWFISH_COLLECTOR_ID";
    public const string achievement_blowfish_angler = "YOUR_ACHIEVEMENT_BLOWFISH_ANGLER_ID";
    public const string achievement_blowfish_fishing_king = "YOUR_ACHIEVEMENT_BLOWFISH_FISHING_KING_ID";
    public const string achievement_sweet_island_discovery = "YOUR_ACHIEVEMENT_SWEET_ISLAND_DISCOVERY_ID";
    public const string leaderboard_fishbread_expert = "YOUR_LEADERBOARD_FISHBREAD_EXPERT_ID";
    public const string achievement_seahorse_collector = "YOUR_ACHIEVEMENT_SEAHORSE_COLLECTOR_ID";
    public const string achievement_seahorse_angler = "YOUR_ACHIEVEMENT_SEAHORSE_ANGLER_ID";
    public const string achievement_seahorse_fishing_king = "YOUR_ACHIEVEMENT_SEAHORSE_FISHING_KING_ID";
}
