public enum Sound_BGM
{
    basic,
}

/// <summary>
/// Numbered sounds are contiguous: meow1 to meow3 are 7 to 9, bubble1 to bubble4 are 10 to 13, and
/// wave1 to wave5 are 14 to 18.
/// </summary>
public enum Sound_Fx
{
    camera,
    button,
    popup,
    destroybuilding,
    meow,
    construction,
    mapchange,
    meow1,
    meow2,
    meow3,
    bubble1,
    bubble2,
    bubble3,
    bubble4,
    wave1,
    wave2,
    wave3, 
    wave4,
    wave5,
    tui,
    result,
    wow,
    wow1,
    buildcomplete,
    duck,
    tada,
    boat
}
