/*
 * Builds a grid of influence values once, at construction, from the grid map's entities. Each
 * enemy entity's cell gets +100 and each player entity's cell gets -100. A single in-place pass
 * then spreads those values to neighbouring cells. CalculateInfluence is private and runs only
 * from the constructor.
 */
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class InfluenceMap
    {
        private DataMap<InfluenceMapObject> map;
        private GridMap gMap;

        private RenderWindow window;

        public InfluenceMap(RenderWindow window, GridMap m, int width, int height, int tileSize)
        {
            map = new DataMap<InfluenceMapObject>(width, height, tileSize, (DataMap<InfluenceMapObject> d, int x, int y) => new InfluenceMapObject(d, x, y));
            gMap = m;
            this.window = window;

            CalculateInfluence();
        }

        private void CalculateInfluence()
        {
            SetPointsOfInterests();

            CalculateInfluenceValue();
        }
        private void ResetInfluenceMap()
        {
            foreach (var item in map.grid)
            {//reset
                item.Reset();
            }
        }
        private void SetPointsOfInterests()
        {
            // Values add up, so two enemies on one cell give 200, and an enemy and a player on one
            // cell give 0. Entity coordinates index the grid directly and must lie within it.
            foreach (BaseEntity entity in gMap.GetEnemyEntityList())
            {//friend
                map.grid[entity.xPos, entity.yPos].setPointOfInterest(100);
            }
            foreach (BaseEntity entity in gMap.GetPlayerEntityList())
            {//foe
                map.grid[entity.xPos, entity.yPos].setPointOfInterest(-100);
            }
        }
        private void CalculateInfluenceValue()
        {
            // Each non-source cell adds 0.9 times each in-bounds neighbour, so a cell beside one
            // enemy source gets 90. The 2D foreach visits x outer and y inner and updates cells in
            // place. A cell therefore reads neighbours with lower x, or the same x and lower y,
            // after their update, and reads the others before theirs. This carries influence
            // further toward higher coordinates.
            foreach (var item in map.grid)
            {
                if (!item.isPointOfInterest)
                {
                    if (item.x + 1 < map.gridWidth) item.AddValue(map.grid[item.x + 1, item.y].value, 0.9f);
                    if (item.x - 1 >= 0) item.AddValue(map.grid[item.x - 1, item.y].value, 0.9f);
                    if (item.y + 1 < map.gridHeight) item.AddValue(map.grid[item.x, item.y + 1].value, 0.9f);
                    if (item.y - 1 >= 0) item.AddValue(map.grid[item.x, item.y - 1].value, 0.9f);
                }
            }
        }

        public class InfluenceMapObject
        {
            private DataMap<InfluenceMapObject> grid;
            internal int x, y;
            internal int value;

            internal bool isPointOfInterest;

            public InfluenceMapObject(DataMap<InfluenceMapObject> grid, int x, int y)
            {
                this.grid = grid;
                this.x = x;
                this.y = y;
            }

            /// <summary>
            /// Adds rather than assigns, and the flag keeps the spreading pass from changing this
            /// cell.
            /// </summary>
            public void setPointOfInterest(int addValue)
            {
                value += addValue;
                grid.TriggerGridObjectChanged(x, y);
                isPointOfInterest = true;
            }
            /// <summary>
            /// The product is truncated toward zero, so -100 × 0.9 adds -90 and 5 × 0.9 adds 4.
            /// Unlike setPointOfInterest, this raises no change event.
            /// </summary>
            public void AddValue(float addValue, float bleur)
            {
                value += (int)(addValue * bleur);
            }
            public void Reset()
            {
                value = 0;
                isPointOfInterest = false;
            }
            public float GetValueNormalized()
            {
                return value;
            }
            public override string ToString()
            {
                return value.ToString();
            }
            public int GetValue()
            {
                return value;
            }
        }
    }
}
