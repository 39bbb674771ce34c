/*
 * Runs an A* search over GridMap tiles between two grid coordinates and returns the tiles to step
 * through, end included and start excluded, or null when no route exists. SetGridMap must be
 * called before FindPath. The working costs and back-links are stored on the tiles themselves and
 * reset at the start of each search, so only one search should run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MMP1_Projekt.Core.GridManagement
{
    /// <summary>
    /// Pathfinding assistant
    /// </summary>
    class Pathfinding
    {
        private const int MOVE_STRAIGHT_COST = 10;
        /// <summary>
        /// 14 approximates 10 × √2, so a diagonal step costs about as much as its true length
        /// relative to a straight one.
        /// </summary>
        private const int MOVE_DIAGONAL_COST = 14;

        private GridMap map;
        private List<BaseTile> openList;
        private List<BaseTile> closedList;

        private static Pathfinding instance;
        public static Pathfinding Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Pathfinding();
                }
                return instance;
            }
        }

        public void SetGridMap(GridMap map)
        {
            this.map = map;
        }

        /// <summary>
        /// Finds the shortest possible path between start and destination
        /// </summary>
        public List<BaseTile> FindPath(int startX, int startY, int endX, int endY, bool removeEntity = true)
        {
            // Grid indices are turned into world positions first, since GridMap looks tiles up by
            // world position.
            BaseTile startTile = map.GetTile(WorldPosition.worldPos[startX, startY]);
            BaseTile endTile = map.GetTile(WorldPosition.worldPos[endX, endY]);

            openList = new List<BaseTile> { startTile };
            closedList = new List<BaseTile>();

            // The reset must happen before any tile is scored; the tempGCost comparison below only
            // accepts a neighbour whose reset gCost is higher than the new path cost.
            map.ResetTileCost();
            startTile.gCost = 0;
            startTile.hCost = CalculateDistance(startTile, endTile);
            startTile.CalculateFCost();

            while (openList.Count > 0)
            {
                BaseTile currTile = GetLowestFCostTile(openList);
                if (currTile == endTile)
                {
                    return CalculatePath(endTile, startTile);
                }

                openList.Remove(currTile);
                closedList.Add(currTile);

                foreach (BaseTile neighbourTile in currTile.GetNeighbourList())
                {
                    if (closedList.Contains(neighbourTile))
                    {
                        continue;
                    }
                    else if (!neighbourTile.isWalkable)
                    {
                        // Blocked tiles go onto the closed list so later iterations skip them
                        // through the first check.
                        closedList.Add(neighbourTile);
                        continue;
                    }
                    else if (map.GetEntity(WorldPosition.worldPos[neighbourTile.xPos, neighbourTile.yPos]) != null && removeEntity != false)
                    {
                        closedList.Add(neighbourTile);
                        continue;
                    }

                    // Costs accumulate along the route: from a tile with gCost 20, a diagonal
                    // neighbour gets 34.
                    int tempGCost = currTile.gCost + CalculateDistance(currTile, neighbourTile);
                    if (tempGCost < neighbourTile.gCost)
                    {
                        neighbourTile.cameFromTile = currTile;
                        neighbourTile.gCost = tempGCost;
                        neighbourTile.hCost = CalculateDistance(neighbourTile, endTile);
                        neighbourTile.CalculateFCost();

                        if (!openList.Contains(neighbourTile))
                        {
                            openList.Add(neighbourTile);
                        }
                    }
                }
            }
            // out of tiles in open list but endTile has not been found
            return null;
        }

        /// <summary>
        /// Calculates distance between two targets.
        /// </summary>
        private int CalculateDistance(BaseTile a, BaseTile b)
        {
            // to calculate distance between target a and target b we have to calc each axis
            int xDistance = Math.Abs(a.xPos - b.xPos);
            int yDistance = Math.Abs(a.yPos - b.yPos);
            // The steps shared by both axes are taken diagonally and the rest straight; for dx =
            // 3, dy = 1 this is 14·1 + 10·2 = 34.
            int remaining = Math.Abs(xDistance - yDistance);
            return MOVE_DIAGONAL_COST * Math.Min(xDistance, yDistance) + MOVE_STRAIGHT_COST * remaining;
        }

        /// <summary>
        /// Gets the BaseTile with the lowest FCost from the List
        /// </summary>
        private BaseTile GetLowestFCostTile(List<BaseTile> baseTileList)
        {
            // Linear scan, safe because FindPath only calls it while the list is non-empty; on
            // equal fCost the earliest tile in the list wins.
            BaseTile lowestCost = baseTileList[0];
            for (int i = 1; i < baseTileList.Count; i++)
            {
                if (baseTileList[i].fCost < lowestCost.fCost)
                {
                    lowestCost = baseTileList[i];
                }
            }
            return lowestCost;
        }

        /// <summary>
        /// Calculates the path from end to start.
        /// </summary>
        private List<BaseTile> CalculatePath(BaseTile endTile, BaseTile startTile)
        {
            List<BaseTile> path = new List<BaseTile>();
            path.Add(endTile);
            BaseTile currTile = endTile;

            // Follows back-links from the end until a tile without one, collecting the route in
            // reverse.
            while (currTile.cameFromTile != null)
            {
                path.Add(currTile.cameFromTile);
                currTile = currTile.cameFromTile;
            }

            // Dropping the start means the caller gets only the tiles to move into; if start and
            // end are the same tile, the result is an empty list.
            path.Remove(startTile);
            path.Reverse();

            return path;
        }
    }
}
