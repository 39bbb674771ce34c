/*
 * Stores one object per cell of a width-by-height grid, built at construction by a caller-supplied
 * factory, and maps world positions to cell indices by a fixed cell size. SetGridObject and
 * TriggerGridObjectChanged raise OnGridValueChanged with the cell's coordinates.
 */
using SFML.System;
using System;

namespace MMP1_Projekt.Core.AI
{
    class DataMap<TGridObject>
    {
        public TGridObject[,] grid;
        public int gridWidth;
        public int gridHeight;
        public int cellSize;

        public event EventHandler<OnGridValueChangedEventsArgs> OnGridValueChanged;
        public class OnGridValueChangedEventsArgs : EventArgs
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// The factory runs once per cell, x outer and y inner, and receives this map with its
        /// fields already set.
        /// </summary>
        public DataMap(int width, int height, int size, Func<DataMap<TGridObject>, int, int, TGridObject> createGridObject)
        {
            grid = new TGridObject[width, height];
            gridWidth = width;
            gridHeight = height;
            cellSize = size;

            for (int x = 0; x < gridWidth; x++)
            {
                for (int y = 0; y < gridHeight; y++)
                {
                    grid[x, y] = createGridObject(this, x, y);
                }
            }
        }

        /// <summary>
        /// Each coordinate is cast to int, dropping its fraction toward zero, and then divided,
        /// with no bounds check: cellSize 32 maps (70.5, 33) to (2, 1).
        /// </summary>
        public void GetXY(Vector2f worldPosition, out int xPos, out int yPos)
        {
            xPos = (int)worldPosition.X / cellSize;
            yPos = (int)worldPosition.Y / cellSize;
        }

        /// <summary>
        /// Out-of-range writes are dropped and raise no event.
        /// </summary>
        public void SetGridObject(int xPos, int yPos, TGridObject value)
        {
            if (xPos >= 0 && yPos >= 0 && xPos < gridWidth && yPos < gridHeight)
            {
                grid[xPos, yPos] = value;
                if (OnGridValueChanged != null) OnGridValueChanged(this, new OnGridValueChangedEventsArgs { x = xPos, y = yPos });
            }
        }

        public void TriggerGridObjectChanged(int x, int y)
        {
            if (OnGridValueChanged != null) OnGridValueChanged(this, new OnGridValueChangedEventsArgs { x = x, y = y });
        }

        /// <summary>
        /// Out-of-range reads return default, which is null for reference types.
        /// </summary>
        public TGridObject GetGridObject(int xPos, int yPos)
        {
            if (xPos >= 0 && yPos >= 0 && xPos < gridWidth && yPos < gridHeight)
            {
                return grid[xPos, yPos];
            }
            else return default(TGridObject);
        }
    }
}
