/*
 * Builds a grid once, at construction, where each cell sums the damage of player entities that can
 * move to or attack it. For each player entity it calls Selected_Moving, reads the movable and
 * attackable tile lists as world positions, converts them to cells, and then calls Deselect. The
 * lists are read only between those two calls.
 */
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;

namespace MMP1_Projekt.Core.AI
{
    class ThreatMap
    {
        private DataMap<ThreatMapObject> map;
        private GridMap gMap;

        private RenderWindow window;

        public ThreatMap(RenderWindow window, GridMap m, int width, int height, int tileSize)
        {
            map = new DataMap<ThreatMapObject>(width, height, tileSize, (DataMap<ThreatMapObject> d, int x, int y) => new ThreatMapObject(d, x, y));
            gMap = m;
            this.window = window;
            CalculateThreat();
        }

        private void CalculateThreat()
        {
            foreach (BaseEntity entity in gMap.GetPlayerEntityList())
            {
                entity.showMoving = false;
                entity.Selected_Moving();

                foreach (SFML.System.Vector2f item in entity.movableTileList)
                {
                    // Converted indices go into the grid unchecked and must lie within it.
                    int x = Core.GridManagement.WorldPosition.CalculateXCoordinates(item);
                    int y = Core.GridManagement.WorldPosition.CalculateYCoordinates(item);

                    // Damage is cast to int before adding, dropping any fraction. A tile in both
                    // lists gets it twice, and tiles shared by several entities add up: dmg 12 in
                    // both lists gives 24.
                    map.grid[x, y].AddValue((int)entity.dmg);
                }
                foreach (SFML.System.Vector2f item in entity.attackableTileList)
                {
                    int x = Core.GridManagement.WorldPosition.CalculateXCoordinates(item);
                    int y = Core.GridManagement.WorldPosition.CalculateYCoordinates(item);

                    map.grid[x, y].AddValue((int)entity.dmg);
                }
                entity.Deselect();
            }
        }

        public class ThreatMapObject
        {
            private DataMap<ThreatMapObject> grid;
            private int x, y;
            private int value;

            public ThreatMapObject(DataMap<ThreatMapObject> grid, int x, int y)
            {
                this.grid = grid;
                this.x = x;
                this.y = y;
            }

            public void AddValue(int addValue)
            {
                // Values are not capped, and each call raises the change event.
                value += addValue;
                grid.TriggerGridObjectChanged(x, y);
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
