/// <summary>
/// One route step: grid X and Y, plus an index that orders the steps.
/// </summary>
public struct Waypoint
{
    public int index, X, Y;
    public Waypoint(int index, int X, int Y)
    {
        this.index = index;
        this.X = X;
        this.Y = Y;
    }
}
