/// <summary>
/// Packs a grid position into one number, used as a dictionary key wherever objects are looked up
/// by position.
/// </summary>
public static class VirtualPosFunctions
{
    /// <summary>
    /// Each coordinate takes 21 bits, so every position with coordinates from -1048576 to 1048575
    /// gets its own id; (1, 2, 3) packs to 1 * 2^42 + 2 * 2^21 + 3.
    /// </summary>
    public static long ConvertVirtualPosToUniqueID(long posX, long posY, long posZ)
    {
        return (posX * 2097152L + posY) * 2097152L + posZ;
    }
}
