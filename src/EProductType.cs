public enum EProductType : int
{
    /// <summary>
    /// Explicitly backed by int and valued 0 to 18 in order; ToString yields these lowercase names
    /// exactly.
    /// </summary>
    one_fishswap_skill,
    one_fishingrod_skill,
    one_fishingnets_skill,
    pearltofish,
    specialskillbox,
    pearlbox_1,
    pearlbox_2,
    pearlbox_3,
    pearlbox_4,
    pearlbox_5,
    rollingmouse,
    facebook,
    adoptnormalcat,
    adoptspecialcat,
    adoptrefresh,
    buildrandom,
    buildchoice,
    buildground,
    no_adsbox,
}
