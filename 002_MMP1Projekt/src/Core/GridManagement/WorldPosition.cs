using SFML.System;
using SFML.Window;
using SFML.Graphics;
using MMP1_Projekt.Core.GeneralSystems;

namespace MMP1_Projekt.Core.GridManagement
{
    class WorldPosition
    {
        /// <summary>
        /// Left screen margin in pixels. The grid starts here, and CalculateXCoordinates subtracts
        /// the same value again.
        /// </summary>
        public static int shiftX = 96;

        public static Vector2f[,] worldPos;

        public static GridMap map;

        public static int worldMaxColumn;
        public static int worldMaxRow;

        public static int tileSize;

        //this loads initial world coordinates and sets up a default tile for each of them
        public static void LoadWorldCoordinates(GridMap m, int column, int row, int size)
        {
            map = m;
            worldPos = new Vector2f[column, row];

            worldMaxColumn = column - 1;
            worldMaxRow = row - 1;
            tileSize = size;

            for (int i = 0; i <= worldMaxColumn; i++)
            {
                for(int j = 0; j <= worldMaxRow; j++)
                {
                    //creating world position based on the tile size defintion
                    worldPos[i,j] = new Vector2f(i*tileSize + shiftX, j * tileSize);

                    map.AddTile(new BaseTile(1, TextureKey.Grass, worldPos[i, j], true, "Test Tile"));
                }
            }

        }

        //this is called by each component which basically wants to translate its input position into world coordinates
        //this level of detail is just granular enough
        public static int CalculateXCoordinates(Vector2f input)
        {
            // C# integer division truncates toward zero, so X from 96 to 142 with tileSize 32
            // lands in column 1 (142 - 96 = 46, 46 / 32 = 1). X values up to tileSize - 1 pixels
            // left of the margin also give column 0.
            int worldPosX = ((int)input.X - shiftX) / tileSize;

            // Positions left of the margin are clamped to column 0. Results past worldMaxColumn
            // are not clamped.
            if (worldPosX < 0)
                worldPosX = 0;

            return worldPosX;
        }

        //this is called by each component which basically wants to translate its input position into world coordinates
        //this level of detail is just granular enough
        public static int CalculateYCoordinates(Vector2f input)
        {
            int worldPosY = ((int)input.Y) / tileSize;

            if (worldPosY < 0)
                worldPosY = 0;

            return worldPosY;
        }
    }
}
