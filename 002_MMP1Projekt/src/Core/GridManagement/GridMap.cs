/*
 * Owns the map's tiles and units and answers position and owner lookups for them. Units are kept
 * in a campaign list and a local multiplayer list; adding and removing go to whichever list
 * matches Settings.gState, while lookups by position search both lists. The first constructor sets
 * up world coordinates through WorldPosition and then builds every tile's neighbour list. The
 * second constructor takes prepared tile and unit lists and builds no neighbour lists.
 * ResetTileCost clears path data that BaseEntity's range searches read.
 */
using System.Collections;
using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.GridManagement
{
    class GridMap
    {
        /// <summary>
        /// Static, so each new GridMap replaces the one grid sprite shared by all maps.
        /// </summary>
        public static Sprite grid;
        //contains all tiles to draw the map
        internal ArrayList tileList = new ArrayList();
        //contains all entities like player and enemy positions
        private ArrayList entityList_Campaign = new ArrayList();
        /// <summary>
        /// Filled only while Settings.gState is Local_Multiplayer.
        /// </summary>
        private ArrayList entityList_Local_Multiplayer = new ArrayList();

        public GridMap(int colum = 17, int row = 13, int tileSize = 48)
        {
            // Neighbour lists are built only after this call, so they cover whatever tileList
            // holds once it returns.
            WorldPosition.LoadWorldCoordinates(this, colum, row, tileSize);

            //load new grid sprite
            grid = new Sprite(AssetManager.Instance.textureDict[TextureKey.WorldGrid]);
            // The grid image is shifted horizontally by WorldPosition.shiftX and stays at the top
            // edge.
            grid.Position = new Vector2f(WorldPosition.shiftX, 0);

            //create neighbour list for each tile
            foreach (BaseTile _tile in tileList)
            {
                _tile.CreatNeighbourList(this);
            }
        }

        public GridMap(ArrayList tiles, ArrayList entities, int colum = 17, int row = 13, int tileSize = 48)
        {
            tileList = tiles;
            // The given units always go into the campaign list, whatever the current game state.
            entityList_Campaign = entities;

            WorldPosition.LoadWorldCoordinates(this, colum, row, tileSize);

            //load new grid sprite
            grid = new Sprite(AssetManager.Instance.textureDict[TextureKey.WorldGrid]);
            grid.Position = new Vector2f(WorldPosition.shiftX, 0);
        }

        //<summary>
        //add tile to map
        //</summary>
        public void AddTile(BaseTile tile)
        {
            tileList.Add(tile);
        }

        //<summary>
        //remove tile from map
        //</summary>
        public void RemoveTile(BaseTile tile)
        {
            tileList.Remove(tile);
        }

        public void AddEntity(BaseEntity entity)
        {
            // In any game state other than Campaign or Local_Multiplayer, the unit is not stored.
            if (Settings.gState == Settings.Gamestate.Campaign)
            {
                entityList_Campaign.Add(entity);
            }
            else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
            {
                entityList_Local_Multiplayer.Add(entity);
            }          
        }

        public void RemoveEntity(BaseEntity entity)
        {
            if (Settings.gState == Settings.Gamestate.Campaign)
            {
                entityList_Campaign.Remove(entity);
            }
            else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
            {
                entityList_Local_Multiplayer.Remove(entity);
            }
        }

        /// <summary>
        /// Matches positions exactly, checking the campaign list and then the multiplayer list. If
        /// several units share a position, the last match wins; if none matches, the result is
        /// null.
        /// </summary>
        public BaseEntity GetEntity(Vector2f pos)
        {

            BaseEntity foundEntity = null;

            foreach (BaseEntity entity in entityList_Campaign)
            {
                if (entity.gridPosition == pos)
                    foundEntity = entity;
            }

            foreach (BaseEntity entity in entityList_Local_Multiplayer)
            {
                if (entity.gridPosition == pos)
                    foundEntity = entity;
            }

            return foundEntity;
        }
        /// <summary>
        /// Linear scan with exact Vector2f equality. If several tiles match, the last one wins; if
        /// none does, the result is null, which callers such as Selected_Moving do not check.
        /// </summary>
        public BaseTile GetTile(Vector2f pos)
        {
            BaseTile foundTile = null;

            //get specific tile by position x and y
            foreach (BaseTile tile in tileList)
            {
                if (tile.gridPosition == pos)
                    foundTile = tile;
            }

            return foundTile;
        }

        //<summary>
        //Get Player Units in a List
        //</summary>
        public List<BaseEntity> GetPlayerEntityList() {

            List<BaseEntity> entities = new List<BaseEntity>();

            foreach (BaseEntity entity in entityList_Campaign)
            {
                if (entity.isOwnedBy == BaseEntity.Owner.Player)
                {
                    entities.Add(entity);
                }
            }

            return entities;
        }

        //<summary>
        //Get Player Units in a List
        //</summary>
        public List<BaseEntity> GetPlayerEntityList_Local_Multiplayer(int pNumber)
        {
            // A player number outside 1 to 4 gives an empty list.
            List<BaseEntity> entities = new List<BaseEntity>();

            foreach (BaseEntity entity in entityList_Local_Multiplayer)
            {
                if (pNumber == 1)
                {
                    if (entity.isOwnedBy == BaseEntity.Owner.Player1)
                    {
                        entities.Add(entity);
                    }
                }
                else if (pNumber == 2)
                {
                    if (entity.isOwnedBy == BaseEntity.Owner.Player2)
                    {
                        entities.Add(entity);
                    }
                }
                else if (pNumber == 3)
                {
                    if (entity.isOwnedBy == BaseEntity.Owner.Player3)
                    {
                        entities.Add(entity);
                    }
                }
                else if (pNumber == 4)
                {
                    if (entity.isOwnedBy == BaseEntity.Owner.Player4)
                    {
                        entities.Add(entity);
                    }
                }
               
            }

            return entities;
        }

        /// <summary>
        /// Combines campaign units owned by Player with every unit on the multiplayer list,
        /// whatever its owner.
        /// </summary>
        public List<BaseEntity> GetAllPlayerEntities()
        {
            List<BaseEntity> entities = new List<BaseEntity>();

            foreach (BaseEntity entity in GetPlayerEntityList())
            {
                entities.Add(entity);
            }

            foreach (BaseEntity entity in entityList_Local_Multiplayer)
            {
                entities.Add(entity);
            }

            return entities;
        }

        //<summary>
        //Get Enemy Entities in List
        //</summary>
        public List<BaseEntity> GetEnemyEntityList()
        {
            List<BaseEntity> entities = new List<BaseEntity>();

            foreach (BaseEntity entity in entityList_Campaign)
            {
                if (entity.isOwnedBy == BaseEntity.Owner.Enemy)
                {
                    entities.Add(entity);
                }
            }

            return entities;
        }

        public List<BaseEntity> GetNeutralEntityList()
        {
            List<BaseEntity> neutralEntities = new List<BaseEntity>();

            foreach (BaseEntity entity in entityList_Campaign)
            {
                if (entity.isOwnedBy == BaseEntity.Owner.Neutral)
                {
                    neutralEntities.Add(entity);
                }
            }

            return neutralEntities;
        }

        //<summary>
        //reset all tiles
        //</summary>
        public void ResetTileCost()
        {
            // Sets each tile's gCost to int.MaxValue, recomputes fCost from it, and clears the
            // back link, so a new search starts without data from the last one.
            foreach (BaseTile baseTile in tileList)
            {
                baseTile.gCost = int.MaxValue;
                baseTile.CalculateFCost();
                baseTile.cameFromTile = null;
            }
        }

    }
}
