using System;
using UnityEngine;

public static class VectorHelper
{
    /// <summary>
    /// Degrees for a z rotation that turns the x axis toward to: east 0, north 90, west 180,
    /// south -90.
    /// </summary>
    public static float GetAngle(Vector2 from, Vector2 to)
    {
        return (float)(Math.Atan2(to.y - from.y, to.x - from.x) * 180.0 / Math.PI);
    }

    /// <summary>
    /// The nearest of the eight headings, each covering 45 degrees centred on its own angle; the
    /// same point gives None.
    /// </summary>
    public static CardinalDirections CalculateDirection(Vector2 from, Vector2 to)
    {
        if (from.x == to.x && from.y == to.y)
        {
            return CardinalDirections.None;
        }

        int sector = (int)Math.Floor((GetAngle(from, to) + 360f + 22.5f) / 45f) % 8;
        switch (sector)
        {
            case 0:
                return CardinalDirections.East;
            case 1:
                return CardinalDirections.NorthEast;
            case 2:
                return CardinalDirections.North;
            case 3:
                return CardinalDirections.NorthWest;
            case 4:
                return CardinalDirections.West;
            case 5:
                return CardinalDirections.SouthWest;
            case 6:
                return CardinalDirections.South;
            default:
                return CardinalDirections.SouthEast;
        }
    }
}
