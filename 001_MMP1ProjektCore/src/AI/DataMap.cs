/*
 * Stores objects in a generic 2D grid of cells and notifies listeners when a cell is written.
 * GetXY turns a world position into cell indices using cellSize. SetGridObject writes only to
 * in-range cells and then raises OnGridValueChanged through TriggerGridObjectChanged.
 * GetGridObject returns the type's default value for coordinates outside the grid.
 */
using System;
using MMP1_Projekt.Core.GeneralSystems;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class DataMap<TGridObject>
    {
        public TGridObject[,] grid;

        public int gridWidth;
        public int gridHeight;
        public int cellSize;

        public class OnGridValueChangedEventsArgs : EventArgs
        {
            public int x;
            public int y;
        }
        public event EventHandler<OnGridValueChangedEventsArgs> OnGridValueChanged;

        public void GetXY(Vector2f worldPosition, out int xPos, out int yPos)
        {
            // Casting truncates toward zero, so with cellSize 16 a world X of 40 gives cell 2, and
            // an X of -5 also gives 0.
            xPos = (int)(worldPosition.X / cellSize);
            yPos = (int)(worldPosition.Y / cellSize);
        }
        public void SetGridObject(int xPos, int yPos, TGridObject value)
        {
            // Out-of-range writes are dropped silently and raise no event.
            if (xPos >= 0 && xPos < gridWidth && yPos >= 0 && yPos < gridHeight)
            {
                grid[xPos, yPos] = value;
                TriggerGridObjectChanged(xPos, yPos);
            }
        }
        public void TriggerGridObjectChanged(int x, int y)
        {
            if (OnGridValueChanged != null)
                OnGridValueChanged(this, new OnGridValueChangedEventsArgs { x = x, y = y });
        }
        public TGridObject GetGridObject(int xPos, int yPos)
        {
            if (xPos >= 0 && xPos < gridWidth && yPos >= 0 && yPos < gridHeight)
            {
                return grid[xPos, yPos];
            }
            else
            {
                TGridObject value = default(TGridObject);
                return value;
            }
        }
    }
}
