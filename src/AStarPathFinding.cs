/*
 * Finds a route between two grid cells with A*. Each step sorts the open list by F, closes the
 * lowest node and creates its eight neighbours from a node pool. Each neighbour is dropped, added
 * to the open list, or used to give an existing open node a cheaper parent. IsWalkable and
 * IsInsideLimits are virtual so a subclass can supply its own map; the base reads a built-in 5x5
 * matrix centred on the origin and treats every cell as inside the limits. On reaching the target,
 * success is set and the parent chain becomes listWayHome, ordered from the first step to the
 * target. Every FindPath first returns the previous search's nodes to the pool.
 */
using System;
using System.Collections.Generic;

public class AStarPathFinding
{
    public bool success;
    public int vPosXFrom, vPosYFrom, vPosXTarget, vPosYTarget;


    PoolableObject<Node> poolableNodes = new PoolableObject<Node>(100);

    public List<Node> listOpen = new List<Node>();
    public List<Node> listClosed = new List<Node>();

    /// <summary>
    /// 1 marks a walkable cell and 0 a blocked one; rows are indexed by Y and columns by X.
    /// </summary>
    private int[,] matrix = new int[,]
      {
            { 1, 1, 1, 1, 1},
            { 1, 1, 0, 1, 1},
            { 1, 1, 0, 1, 1},
            { 1, 1, 0, 1, 1},
            { 1, 1, 1, 1, 1},

      };
    public List<Waypoint> listWayHome = new List<Waypoint>();

    private List<Node> listOfNodesToRecycle = new List<Node>();

    public AStarPathFinding()
    {
    }


    private Node GetNodeInst()
    {
        return poolableNodes.GetInst();
    }

    public virtual bool IsWalkable(int vPosX, int vPosY)
    {
        bool result = false;



        // Y is flipped and both coordinates are shifted by 2 to centre the grid on the origin: (0,
        // 1) reads matrix[1, 2], which is 0 and blocked. Cells outside the matrix throw, the
        // exception is caught, and they count as not walkable.
        vPosY *= -1;

        vPosX += 2;
        vPosY += 2;

        try
        {
            result = matrix[vPosY, vPosX] == 1;
        }
        catch
        {
        }

        return result;
    }

    public virtual bool IsInsideLimits(int vPosX, int vPosY)
    {

        return true;
    }

    /// <summary>
    /// Dimension 0 is the row count that IsWalkable indexes with Y. The built-in matrix is square,
    /// so both bounds are 5 / 2 = 2, matching the offset.
    /// </summary>
    int GetMatrixLengthX()
    {
        return matrix.GetLength(0);
    }

    int GetMatrixLengthY()
    {
        return matrix.GetLength(1);
    }

    public int GetMatrixBoundX()
    {
        return GetMatrixLengthX() / 2;
    }
    public int GetMatrixBoundY()
    {

        return GetMatrixLengthY() / 2;
    }



    void RecycleAllNodes()
    {
        listOfNodesToRecycle.Clear();
        for (var i = listClosed.Count - 1; i >= 0; i--)
        {
            listClosed[i].parent = null;
            listClosed[i].G = 0;
            listClosed[i].H = 0;
            poolableNodes.Recycle(listClosed[i]);
            listClosed.RemoveAt(i);
        }


        for (var i = listOpen.Count - 1; i >= 0; i--)
        {
            listOpen[i].parent = null;
            listOpen[i].G = 0;
            listOpen[i].H = 0;
            poolableNodes.Recycle(listOpen[i]);
            listOpen.RemoveAt(i);
        }

    }

    public void FindPath(int vPosXFrom, int vPosYFrom, int vPosXTarget, int vPosYTarget)
    {
        this.vPosXFrom = vPosXFrom;
        this.vPosYFrom = vPosYFrom;
        this.vPosXTarget = vPosXTarget;
        this.vPosYTarget = vPosYTarget;

        // A blocked target can still be reached through the isVecTarget exception below; this flag
        // then drops blocked cells, the target included, from the waypoints.
        bool addWayPointOnlyIfVectorIsWalkable = !IsWalkable(vPosXTarget, vPosYTarget);


        listWayHome.Clear();


        success = false;

        RecycleAllNodes();

        Node startNode = GetNodeInst();
        startNode.VPosX = vPosXFrom;
        startNode.VPosY = vPosYFrom;


        listOpen.Add(startNode);

        while (true)
        {

            if (listOpen.Count == 0) break;

            // List.Sort is not stable, so nodes with equal F come out in no fixed order.
            listOpen.Sort(
                (node1, node2) => node1.F.CompareTo(node2.F)
            );




            Node current = listOpen[0];
            listOpen.Remove(current);
            listClosed.Add(current);

            // Indices count down from the target back toward the start, so the ascending sort puts
            // the first step first: three steps get 99998, 99999 and 100000. The start node has no
            // parent and is never added.
            int valWayHomeIndex = 100000;

            if (current.VPosX == vPosXTarget && current.VPosY == vPosYTarget)
            {
                success = true;

                for (; current.parent != null; current = current.parent)
                {

                    Waypoint coordToGoBack = new Waypoint(valWayHomeIndex--, current.VPosX, current.VPosY);
                    if (addWayPointOnlyIfVectorIsWalkable && !IsWalkable(current.VPosX, current.VPosY)) continue;
                    listWayHome.Add(coordToGoBack);
                    
                }
                listWayHome.Sort(
                    (x, y) => x.index.CompareTo(y.index)
                );
                break;
            }



            for (var xt = -1; xt <= 1; xt++)
            {
                for (var yt = -1; yt <= 1; yt++)
                {
                    if (xt == 0 && yt == 0) continue;


                    int vPosTempX = current.VPosX + xt;
                    int vPosTempY = current.VPosY + yt;
                    bool isVecTarget = vPosTempX == vPosXTarget && vPosTempY == vPosYTarget;// aka target
                    bool isVecInsideMapLimit = IsInsideLimits(vPosTempX, vPosTempY);


                    Node neighbour = GetNodeInst();
                    neighbour.VPosX = vPosTempX;
                    neighbour.VPosY = vPosTempY;
                    neighbour.parent = current;
                    neighbour.RecalculateGBasedOnParent();
                    neighbour.RecalculateH(vPosXTarget, vPosYTarget);

                    // && binds before ||. A neighbour is dropped when it is blocked or outside the
                    // limits and is not the target, or when its cell is already closed.
                    if ((!IsWalkable(vPosTempX, vPosTempY) || !isVecInsideMapLimit) && !isVecTarget || (GetQtyClosedAtVPos(vPosTempX, vPosTempY) > 0))
                    {
                        poolableNodes.Recycle(neighbour);
                    }
                    else if (GetQtyOpenAtVPos(vPosTempX, vPosTempY) == 0)//node does not exist inside open	
                    {
                        listOpen.Add(neighbour);
                    }
                    else
                    {

                        //node EXISTS inside of OPEN
                        Node p = GetFirstOpenNodeAtVPos(vPosTempX, vPosTempY);
                        // A cheaper route through current reparents the existing open node, and
                        // its G is recomputed by walking the new parent chain.
                        if (neighbour.G < p.G)
                        {
                            p.parent = current;
                            p.RecalculateGBasedOnParent();
                            p.RecalculateH(vPosXTarget, vPosYTarget);
                        }
                        poolableNodes.Recycle(neighbour);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each lookup scans the whole list, so every neighbour check costs time linear in the list's
    /// size.
    /// </summary>
    int GetQtyClosedAtVPos(int vPosX, int vPosY)
    {
        int result = 0;
        for (int i = listClosed.Count - 1; i >= 0; i--)
        {
            var p = listClosed[i];
            if (p.VPosX == vPosX && p.VPosY == vPosY) result++;
        }
        return result;
    }

    int GetQtyOpenAtVPos(int vPosX, int vPosY)
    {
        int result = 0;
        for (int i = listOpen.Count - 1; i >= 0; i--)
        {
            var p = listOpen[i];
            if (p.VPosX == vPosX && p.VPosY == vPosY) result++;
        }

        return result;
    }

    Node GetFirstOpenNodeAtVPos(int vPosX, int vPosY)
    {
        for (int i = listOpen.Count - 1; i >= 0; i--)
        {
            var p = listOpen[i];
            if (p.VPosX == vPosX && p.VPosY == vPosY) return p;
        }
        return null;
    }

    Node GetFirstClosedNodeAtVPos(int vPosX, int vPosY)
    {
        for (int i = listClosed.Count - 1; i >= 0; i--)
        {
            var p = listClosed[i];
            if (p.VPosX == vPosX && p.VPosY == vPosY) return p;
        }
        return null;
    }
}
