/*
 * Adapts AStarPathFinding to any grid by handing its walkability and bounds checks to two
 * delegates supplied at construction.
 */
using UnityEngine;

public class PathFinding : AStarPathFinding
{
    DelIsWalkable isWalkableMethod;
    DelIsInsideLimits delIsInsideLimits;

    public delegate bool DelIsWalkable(int vPosX, int vPosY);
    public delegate bool DelIsInsideLimits(int vPosX, int vPosY);

    /// <summary>
    /// Both delegates are invoked directly on every check, so neither may be null.
    /// </summary>
    public PathFinding(DelIsWalkable delIsWalkable, DelIsInsideLimits delIsInsideLimits)
    {
        this.isWalkableMethod = delIsWalkable;
        this.delIsInsideLimits = delIsInsideLimits;
    }

    public override bool IsWalkable(int vPosX, int vPosY)
    {
        return isWalkableMethod(vPosX, vPosY);
    }

    public override bool IsInsideLimits(int vPosX, int vPosY)
    {
        return delIsInsideLimits(vPosX, vPosY);
    }

}
