/*
 * Keeps a grid of heat values, raises the values of given tiles and renders them as text labels in
 * the window. HeatUp rebuilds the label list from the values at that moment, and DrawDebug draws
 * that list and presents the frame. Labels therefore show the values from the last HeatUp call,
 * not any later change to a cell.
 */
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.Util;
using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;

namespace MMP1_Projekt.Core.AI
{
    class HeatMap
    {
        private DataMap<HeatMapObject> map;
        private RenderWindow window;
        private List<Text> textList;

        public HeatMap(RenderWindow window, int width, int height, int tileSize)
        {
            map = new DataMap<HeatMapObject>(width, height, tileSize, (DataMap<HeatMapObject> d, int x, int y) => new HeatMapObject(d, x, y));
            this.window = window;
        }

        public void DrawDebug()
        {
            if (textList != null)
            {
                foreach (Text text in textList)
                {
                    window.Draw(text);
                }
            }
            // Display is still called when no labels exist yet, before the first HeatUp.
            window.Display();
        }

        private void DrawRectangle(Vector2f position, int width, int height, Color color)
        {
            RectangleShape shape = new RectangleShape(new Vector2f(width, height));
            shape.Position = position;
            shape.FillColor = color;

            window.Draw(shape);
        }

        /// <summary>
        /// Each call adds 5 to every listed tile's cell and replaces all labels. Tile coordinates
        /// index the grid directly, so they must lie within it. A tile listed twice is heated
        /// twice.
        /// </summary>
        public void HeatUp(List<BaseTile> list)
        {
            textList = new List<Text>();
            foreach (BaseTile tile in list)
            {
                map.grid[tile.xPos, tile.yPos].AddValue(5);
            }
            foreach (Vector2f pos in WorldPosition.worldPos)
            {
                // Each label sits at the world position it was converted from and shows that
                // cell's current value.
                int x = WorldPosition.CalculateXCoordinates(pos);
                int y = WorldPosition.CalculateYCoordinates(pos);

                Text text = new Text($"{map.grid[x, y].ToString()}", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                text.FillColor = Color.Blue;
                text.Position = pos;

                textList.Add(text);
            }
        }

        public class HeatMapObject
        {

            private const int MIN = 0;
            private const int MAX = 100;

            private DataMap<HeatMapObject> grid;
            private int x, y;

            private int value;

            public HeatMapObject(DataMap<HeatMapObject> grid, int x, int y)
            {
                this.grid = grid;
                this.x = x;
                this.y = y;
            }

            public void AddValue(int addValue)
            {
                value += addValue;
                // The sum passes through Utils.Clamp with MIN and MAX before the change event is
                // raised.
                value = Utils.Clamp(value, MIN, MAX);
                grid.TriggerGridObjectChanged(x, y);
            }

            public float GetValueNormalized()
            {
                // A value of 35 gives 0.35.
                return (float)value / MAX;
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
