using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.GridManagement
{
    /// <summary>
    /// A grid cell. gCost, hCost, fCost and cameFromTile are scratch state for path searches, and
    /// ResetTileCost clears them before each search.
    /// </summary>
    class BaseTile
    {
        //Texture
        public TextureKey texture;
        public Sprite sprite;

        //<summary>
        //Movecost per tile
        //</summary>
        public int walkCost = 1;

        //<summary>
        //if false unit cant go there in any direction
        //</summary>
        public bool isWalkable;

        //<summary>
        //For mapbuilder and sfml renderer
        //Contains the X and Y position of the tile on the drawn map
        //</summary>
        public Vector2f gridPosition;

        public string description;

        //<summary>
        //Distance from start Tile
        //</summary>
        public int gCost;
        //<summary>
        //Distance from end Tile
        //</summary>
        public int hCost;
        //<summary>
        //gCost + hCost
        //</summary>
        public int fCost;

        // tile this one was reached from
        public BaseTile cameFromTile;

        //<summary>
        //Calculate Column/ XPosition
        //</summary>
        public int xPos
        {
            get
            {
                return WorldPosition.CalculateXCoordinates(gridPosition);
            }
        }

        //<summary>
        //Calculate Row/ YPosition
        //</summary>
        public int yPos
        {
            get
            {
                return WorldPosition.CalculateYCoordinates(gridPosition);
            }
        }

        //4Way movement
        public List<BaseTile> neighbourList_4Directions = new List<BaseTile>();
        //8Way movement
        public List<BaseTile> neighbourList_8Directions = new List<BaseTile>();

        public BaseTile(int cost, TextureKey tex, Vector2f pos, bool isWalkable = true, string desc = "Test Tile")
        {
            walkCost = cost;
            this.texture = tex;
            this.gridPosition = pos;
            this.isWalkable = isWalkable;
            this.description = desc;
            LoadContent();
        }

        /// <summary>
        /// This constructor leaves isWalkable false and the texture at its default key, so these
        /// tiles block movement unless a caller sets otherwise.
        /// </summary>
        public BaseTile(int cost, Vector2f pos, string desc = "TestTile")
        {
            walkCost = cost;
            description = desc;
            gridPosition = pos;
            LoadContent();
        }

        //<summary>
        //Puts the texture on the grid cell
        //</summary>
        public virtual void LoadContent()
        {
            sprite = new Sprite(AssetManager.Instance.textureDict[texture]);
            sprite.Position = gridPosition;
        }


        //<summary>
        //Adds gCost and hCost up to fCost
        //</summary>
        public void CalculateFCost()
        {
            fCost = gCost + hCost;
        }

        //<summary>
        //Calculate which neighbour tiles are next to it when 4 or 8 way movement is selected
        //</summary>
        public void CreatNeighbourList(GridMap map)
        {
            // Neighbours are only added inside bounds, and worldMaxColumn and worldMaxRow are
            // inclusive. This must run after every tile has been added, or GetTile returns null
            // entries.
            if (xPos - 1 >= 0)
            {
                //fourWayMovement
                neighbourList_4Directions.Add(map.GetTile(WorldPosition.worldPos[xPos - 1, yPos]));
                neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos - 1, yPos]));

                //eightWay
                if (yPos - 1 >= 0)
                    neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos - 1, yPos - 1]));

                if (yPos + 1 <= WorldPosition.worldMaxRow)
                    neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos - 1, yPos + 1]));
            }

            if (xPos + 1 <= WorldPosition.worldMaxColumn)
            {
                //fourWayMovement
                neighbourList_4Directions.Add(map.GetTile(WorldPosition.worldPos[xPos + 1, yPos]));
                neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos + 1, yPos]));

                //eightWay
                if (yPos - 1 >= 0)
                    neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos + 1, yPos - 1]));

                if (yPos + 1 <= WorldPosition.worldMaxRow)
                    neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos + 1, yPos + 1]));
            }

            if (yPos - 1 >= 0)
            {
                //fourWayMovement
                neighbourList_4Directions.Add(map.GetTile(WorldPosition.worldPos[xPos, yPos - 1]));
                neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos, yPos - 1]));
            }

            if (yPos + 1 <= WorldPosition.worldMaxRow)
            {
                //fourWayMovement
                neighbourList_4Directions.Add(map.GetTile(WorldPosition.worldPos[xPos, yPos + 1]));
                neighbourList_8Directions.Add(map.GetTile(WorldPosition.worldPos[xPos, yPos + 1]));
            }
        }

        //<summary>
        //return the specific neighbour tile
        //</summary>
        public List<BaseTile> GetNeighbourList()
        {
            // Any setting other than the two handled here falls back to four-way neighbours.
            switch (Settings.movementDir)
            {
                case Settings.MovementDirections.FourDirections:
                    return neighbourList_4Directions;
                case Settings.MovementDirections.EightDirections:
                    return neighbourList_8Directions;
            }
            return neighbourList_4Directions;
        }

    }
}
