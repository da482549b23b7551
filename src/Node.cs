/// <summary>
/// An A* search node: a parent link, a grid position, a path cost G and an estimate H, with F = G +
/// H ordering the open list.
/// </summary>
public class Node
{
    public Node parent;
    public int G;
    public int H;
    public int VPosX;
    public int VPosY;

    /// <summary>
    /// These static weights are shared by every node: straight steps cost 10 and diagonals 14 until
    /// changed, and resetNodeMoveWeights restores them.
    /// </summary>
    public static int diagonalWeight = 14;
    public static int linearWeight = 10;

    public static void resetNodeMoveWeights()
    {
        diagonalWeight = 14;
        linearWeight = 10;
    }


    public Node()
    {
    }


    public int F
    {
        get { return G + H; }
    }

    /// <summary>
    /// G is computed by walking the whole parent chain: one diagonal step then one straight step
    /// gives 14 + 10 = 24.
    /// </summary>
    public void RecalculateGBasedOnParent()
    {
        Node current = this;
        int pathCost = 0;
        while (current.parent != null)
        {
            int vPosXDif = System.Math.Abs(current.VPosX - current.parent.VPosX);
            int vPosYDif = System.Math.Abs(current.VPosY - current.parent.VPosY);
            if (vPosXDif > 0 && vPosYDif > 0)//if it changed its position on X and on Y
            {
                pathCost += diagonalWeight;
            }
            else if (vPosXDif > 0 || vPosYDif > 0)//if it changed its position on X OR Y
            {
                pathCost += linearWeight;
            }

            current = current.parent;
        }
        this.G = pathCost;

    }
    public void RecalculateH(int finalPosX, int finalPosY)
    {
        // H is the unweighted Manhattan distance: a cell 3 and 4 away gives 7.
        this.H = System.Math.Abs(finalPosX - this.VPosX) + System.Math.Abs(finalPosY - this.VPosY);
    }

}
