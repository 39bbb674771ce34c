/*
 * Builds each player's starting army from the commander chosen for that seat, then places the
 * units on random free tiles in that player's part of the grid. Init(GridMap) must run first to
 * store the map and create the empty lists, and the four-commander Init sets the choices that
 * SpawnEntities reads. SpawnEntities builds the armies seat by seat. Each unit factory draws a
 * position, which is checked against the map and against every unit already built, then tints the
 * unit and files it in its owner's list. Only after all armies exist are the lists handed to the
 * map, chosen by game mode and player count, and the single shared instance holds the lists and
 * map between these calls.
 */
using System;
using System.Collections.Generic;
using SFML.System;
using SFML.Graphics;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.GeneralSystems;

namespace MMP1_Projekt.Game
{
    /// <summary>
    /// default class for everything army and commander related
    /// includes assemblying of armys depending on the chosen commander
    /// generating soldiers with random positions in the players area of the map
    /// </summary>
    class ArmyManager
    {
        /// <summary>
        /// Backing field for the shared instance; it stays null until Instance is first read.
        /// </summary>
        private static ArmyManager instance;

        #region Single Player

        //Normal Lists that store spawned baseEntities
        internal List<BaseEntity> playerList;

        #endregion

        #region Multiplayer

        /// <summary>
        /// One list per seat, filled by AddEntityToList during SpawnEntities; seats outside the
        /// match keep empty lists, so IsTakenByArmy finds nothing in them.
        /// </summary>
        internal List<BaseEntity> player1List;
        internal List<BaseEntity> player2List;
        internal List<BaseEntity> player3List;
        internal List<BaseEntity> player4List;

        /// <summary>
        /// Each commander maps to a fixed set of five units in AssambleArmyMultiplayer.
        /// </summary>
        public enum Commander { Cody, Zack, Sarah, Lilly, Evolution };
        /// <summary>
        /// Read by SpawnEntities and set through the four-commander Init overload; if that overload
        /// is never called, each field keeps the enum default, Cody.
        /// </summary>
        public Commander commanderPlayer1;
        public Commander commanderPlayer2;
        public Commander commanderPlayer3;
        public Commander commanderPlayer4;

        #endregion

        /// <summary>
        /// Grid passed to Init, used both to test candidate tiles during placement and as the
        /// target of Spawn.
        /// </summary>
        private GridMap map;

        //Singleton instance
        public static ArmyManager Instance
        {
            // Creates the manager on first read, so every caller works on the same lists and map.
            get
            {
                if (instance == null)
                {
                    instance = new ArmyManager();
                }
                return instance;
            }
        }

        //Method for initialising the lists and the map
        public void Init(GridMap map)
        {
            // Must run before SpawnEntities, because the placement checks read this map and the
            // lists below; calling it again replaces every list with an empty one, dropping units
            // built earlier from the manager.
            this.map = map;
            playerList = new List<BaseEntity>();
            player1List = new List<BaseEntity>();
            player2List = new List<BaseEntity>();
            player3List = new List<BaseEntity>();
            player4List = new List<BaseEntity>();
        }

        /// <summary>
        /// Only stores the choices; nothing is built until SpawnEntities runs.
        /// </summary>
        public void Init(Commander c1, Commander c2, Commander c3, Commander c4)
        {
            commanderPlayer1 = c1;
            commanderPlayer2 = c2;
            commanderPlayer3 = c3;
            commanderPlayer4 = c4;
        }

        #region Spawning

        /// <summary>
        /// method for spawning entities depending on the game mode this should be called AFTER the gridmap object is fully generated
        /// </summary>
        public void SpawnEntities()
        {
            // Armies are built only for the seats in the match, as seats outside it have no area
            // to place them in. The switch below decides which lists are added to the map. Each
            // unit picks its tile while it is created, so the map must be fully generated before
            // this point.
            AssambleArmyMultiplayer(commanderPlayer1, BaseEntity.Owner.Player1);
            AssambleArmyMultiplayer(commanderPlayer2, BaseEntity.Owner.Player2);
            // Seat 3 gets an army for both three and four players, seat 4 only for four.
            if (Settings.pCount >= Settings.PlayerCount.Three)
            {
                AssambleArmyMultiplayer(commanderPlayer3, BaseEntity.Owner.Player3);
            }
            if (Settings.pCount == Settings.PlayerCount.Four)
            {
                AssambleArmyMultiplayer(commanderPlayer4, BaseEntity.Owner.Player4);
            }

            // Building above does not depend on game mode; this switch alone decides which lists
            // reach the map.
            switch(Settings.gState)
            {
                // Campaign adds only playerList, so the seat lists built above stay off the map in
                // this mode.
                case Settings.Gamestate.Campaign:
                    Spawn(map, playerList);
                    break;

                case Settings.Gamestate.Local_Multiplayer:
                    // Each count adds exactly the seats whose armies were built above; for
                    // example, Three adds lists 1 to 3 while list 4 stays empty.
                    switch (Settings.pCount)
                    {
                        case Settings.PlayerCount.Two:
                            Spawn(map, player1List);
                            Spawn(map,player2List);
                            break;
                        case Settings.PlayerCount.Three:
                            Spawn(map, player1List);
                            Spawn(map, player2List);
                            Spawn(map, player3List);
                            break;
                        case Settings.PlayerCount.Four:
                            Spawn(map, player1List);
                            Spawn(map, player2List);
                            Spawn(map, player3List);
                            Spawn(map, player4List);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        //Adds the objects into the gridmap for depromised spawning
        private void Spawn(GridMap map, List<BaseEntity> toSpawn)
        {
            // Adds units in list order; an empty list adds nothing.
            foreach (BaseEntity ent in toSpawn)
            {
                map.AddEntity(ent);
            }
        }

        #region Multiplayer

        /// <summary>
        /// determines the commander type for that player then calls the method for assembling the objects
        /// </summary>
        /// <param name="com"></param>
        /// <param name="owner"></param>
        public void AssambleArmyMultiplayer(Commander com, BaseEntity.Owner owner)
        {
            // Every commander yields five units and differs only in which factories run, while a
            // value not listed builds none. Each factory places its unit before the next one is
            // created, so later units avoid tiles held by earlier ones.
            switch (com)
            {
                case Commander.Cody:
                    CreateKnightMultiplayer(owner);
                    CreateKnightMultiplayer(owner);
                    CreateSwordmanMultiplayer(owner);
                    CreateSwordmanMultiplayer(owner);
                    CreateBowmanMultiplayer(owner);
                    break;
                case Commander.Zack:
                    CreateAxemanMultiplayer(owner);
                    CreateAxemanMultiplayer(owner);
                    CreateGuardMultiplayer(owner);
                    CreateSwordmanMultiplayer(owner);
                    CreateMageMultiplayer(owner);
                    break;
                case Commander.Sarah:
                    CreateSpeermanMultiplayer(owner);
                    CreateSpeermanMultiplayer(owner);
                    CreateGuardMultiplayer(owner);
                    CreateGuardMultiplayer(owner);
                    CreateMageMultiplayer(owner);
                    break;
                case Commander.Lilly:
                    CreateKnightMultiplayer(owner);
                    CreateKnightMultiplayer(owner);
                    CreateKnightMultiplayer(owner);
                    CreateBowmanMultiplayer(owner);
                    CreateBowmanMultiplayer(owner);
                    break;
                case Commander.Evolution:
                    CreateEvolutionEntity(owner);
                    CreateEvolutionEntity(owner);
                    CreateEvolutionEntity(owner);
                    CreateEvolutionEntity(owner);
                    CreateEvolutionEntity(owner);
                    break;

                default:
                    break;
            }
        }

        public void CreateKnightMultiplayer(BaseEntity.Owner owner)
        {
            // The position is drawn before the unit exists, and the unit joins its list only
            // afterwards, so the draw sees only units built earlier. The other factories follow
            // the same pattern with their own numbers, texture and name.
            BaseEntity toAdd = new BaseEntity(owner, 15,3,3,1, TextureKey.SoldierSwordShield, GetRandomPositionMultiplayer(owner), "Knight");
            AddEntityToList(owner, toAdd);
        }
        public void CreateSwordmanMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 10, 4, 4, 1, TextureKey.SoldierSword, GetRandomPositionMultiplayer(owner), "Swordsman");
            AddEntityToList(owner, toAdd);
        }
        public void CreateAxemanMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 8, 5, 3, 1, TextureKey.SoldierAxe, GetRandomPositionMultiplayer(owner), "AxeFighter");
            AddEntityToList(owner, toAdd);
        }
        public void CreateBowmanMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 5, 3, 5, 3, TextureKey.SoldierBow, GetRandomPositionMultiplayer(owner), "Bowman");
            AddEntityToList(owner, toAdd);
        }
        public void CreateSpeermanMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 8, 4, 5, 2, TextureKey.SoldierSpeer, GetRandomPositionMultiplayer(owner), "SpeerFighter");
            AddEntityToList(owner, toAdd);
        }
        public void CreateMageMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 5, 5, 2, 5, TextureKey.SoldierMagic, GetRandomPositionMultiplayer(owner), "Mage");
            AddEntityToList(owner, toAdd);
        }
        public void CreateGuardMultiplayer(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 12, 3, 5, 1, TextureKey.SoldierGeneric, GetRandomPositionMultiplayer(owner), "Guard");
            AddEntityToList(owner, toAdd);
        }
        public void CreateEvolutionEntity(BaseEntity.Owner owner)
        {
            BaseEntity toAdd = new BaseEntity(owner, 5, 2, 2, 1, TextureKey.SoldierGeneric, GetRandomPositionMultiplayer(owner), "Evolution");
            AddEntityToList(owner, toAdd);
        }

        //Adds the spawned entity to its corresponding list
        public void AddEntityToList(BaseEntity.Owner owner, BaseEntity toAdd)
        {
            // Tints the sprite with the seat's color from Settings, then files the unit in that
            // seat's list, which later decides whether Spawn adds it to the map.
            switch (owner)
            {
                case BaseEntity.Owner.Player1:
                    toAdd.sprite.Color = Settings.player1Color;
                    player1List.Add(toAdd);
                    break;
                case BaseEntity.Owner.Player2:
                    toAdd.sprite.Color = Settings.player2Color;
                    player2List.Add(toAdd);
                    break;
                case BaseEntity.Owner.Player3:
                    toAdd.sprite.Color = Settings.player3Color;
                    player3List.Add(toAdd);
                    break;
                case BaseEntity.Owner.Player4:
                    toAdd.sprite.Color = Settings.player4Color;
                    player4List.Add(toAdd);
                    break;
                // Any other owner is neither tinted nor stored, so the new unit never reaches a
                // list or the map.
                default:
                    break;
            }
        }

        //Gets a random position in the players area of the map to place the spawned entities
        private Vector2f GetRandomPositionMultiplayer(BaseEntity.Owner owner)
        {
            int minCol = 0;
            int maxCol = 0;
            int minRow = 0;
            int maxRow = 0;
            Random rng = new Random();

            //Get correct position depending on total player count and determined player
            switch(Settings.pCount)
            {
                case Settings.PlayerCount.Two:
                    switch (owner)
                    {
                        case BaseEntity.Owner.Player1:
                            // With worldMaxRow 10, Player1 draws rows 0 to 4 and Player2 rows 5 to
                            // 9, because Next excludes its upper bound; both use the full column
                            // range.
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn; minRow = 0; maxRow = WorldPosition.worldMaxRow / 2;
                            break;
                        case BaseEntity.Owner.Player2:
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn; minRow = WorldPosition.worldMaxRow / 2; maxRow = WorldPosition.worldMaxRow;
                            break;
                        // An owner or count not listed leaves all bounds at 0, and Next(0, 0)
                        // returns 0, so only the tile at column 0, row 0 is ever tried.
                        default:
                            break;
                    }
                    break;
                case Settings.PlayerCount.Three:
                    switch (owner)
                    {
                        case BaseEntity.Owner.Player1:
                            // Integer division splits the rows into thirds. With worldMaxRow 10,
                            // 10 / 3 is 3, so Player1 gets rows 0 to 2, Player2 rows 3 to 5 and
                            // Player3 rows 6 to 9, with the last band taking the remainder.
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn; minRow = 0; maxRow = WorldPosition.worldMaxRow / 3;
                            break;
                        case BaseEntity.Owner.Player2:
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn; minRow = WorldPosition.worldMaxRow / 3; maxRow = (WorldPosition.worldMaxRow / 3) * 2;
                            break;
                        case BaseEntity.Owner.Player3:
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn; minRow = (WorldPosition.worldMaxRow / 3) * 2; maxRow = WorldPosition.worldMaxRow;
                            break;
                        default:
                            break;
                    }
                    break;
                case Settings.PlayerCount.Four:
                    switch (owner)
                    {
                        case BaseEntity.Owner.Player1:
                            // Four players split the grid into quadrants: Players 1 and 2 share
                            // the lower columns and Players 3 and 4 the upper ones, while Players
                            // 1 and 3 take the lower rows.
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn / 2; minRow = 0; maxRow = WorldPosition.worldMaxRow / 2;
                            break;
                        case BaseEntity.Owner.Player2:
                            minCol = 0; maxCol = WorldPosition.worldMaxColumn / 2; minRow = WorldPosition.worldMaxRow / 2; maxRow = WorldPosition.worldMaxRow;
                            break;
                        case BaseEntity.Owner.Player3:
                            minCol = WorldPosition.worldMaxColumn / 2 ; maxCol = WorldPosition.worldMaxColumn; minRow = 0; maxRow = WorldPosition.worldMaxRow / 2;
                            break;
                        case BaseEntity.Owner.Player4:
                            minCol = WorldPosition.worldMaxColumn /2; maxCol = WorldPosition.worldMaxColumn; minRow = WorldPosition.worldMaxRow/2; maxRow = WorldPosition.worldMaxRow;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            //Generate values for Position vector
            int column = rng.Next(minCol, maxCol);
            // Column and row are drawn independently, so any tile in the rectangle can come up,
            // including one already rejected.
            int row = rng.Next(minRow, maxRow);

            //Check if spot is unoccupied and walkable, if not start generating new values and checking again
            while (map.GetEntity(WorldPosition.worldPos[column, row]) != null || (map.GetTile(WorldPosition.worldPos[column, row])).isWalkable == false
                || IsTakenByArmy(WorldPosition.worldPos[column, row]))
            {
                // Redraws until the tile holds no entity on the map, is walkable and is not
                // claimed by a unit still waiting in the lists; the number of attempts has no
                // limit.
                column = rng.Next(minCol, maxCol);
                row = rng.Next(minRow, maxRow);
            }
            // Returns the world position stored for the chosen tile, not its column and row.
            return WorldPosition.worldPos[column, row];
        }

        /// <summary>
        /// The armies reach the map only after all of them are built, so a spot is also taken when
        /// a unit built before holds it.
        /// </summary>
        private bool IsTakenByArmy(Vector2f pos)
        {
            // Scans all four seat lists, including those for seats outside the match, which are
            // empty.
            foreach (List<BaseEntity> list in new List<BaseEntity>[] { player1List, player2List, player3List, player4List })
            {
                foreach (BaseEntity ent in list)
                {
                    // A tile counts as taken only when the stored position equals the candidate
                    // vector exactly.
                    if (ent.gridPosition == pos)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #endregion
    }
}
