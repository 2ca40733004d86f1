public enum ETopBtn
{
    /// <summary>
    /// Each member is a distinct single bit from 1 (camera) to 256 (moregames), so buttons can be
    /// OR-ed into one mask.
    /// </summary>
    camera  = 0x00000001,
    shop    = 0x00000002,
    map     = 0x00000004,
    adopt   = 0x00000008,
    build   = 0x00000010,
    option  = 0x00000020,
    zoom    = 0x00000040,
    book    = 0x00000080,
    moregames = 0x00000100,
}
