/*
 * Decides a local multiplayer match by the last-one-standing rule. When exactly one of the four
 * seats still has units on the map, it switches the game state to Local_Multiplayer_Victory,
 * records that seat in winnerIs, preselects Exit in the start menu and turns grid input off.
 * SetMap must be called before CheckIfWon, since the check reads the map's per-seat unit lists.
 */
using System.Collections.Generic;
using MMP1_Projekt.Core.AI;
using MMP1_Projekt.Core.GridManagement;

namespace MMP1_Projekt.Game
{
    class WinConditions
    {
        private static WinConditions instance;
        public static WinConditions Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WinConditions();
                }
                return instance;
            }
        }

        private GridMap map;
        public void SetMap(GridMap map)
        {
            this.map = map;
        }

        /// <summary>
        /// Private and never changed here, so CheckIfWon always runs the last-one-standing check.
        /// </summary>
        private bool lastOneStanding = true;
        /// <summary>
        /// Seat number 1 to 4 of the winner. While no seat has won, it keeps its previous value, 0
        /// at first.
        /// </summary>
        public int winnerIs;

        public void CheckIfWon()
        {
            if (lastOneStanding)
            {
                LastOneStanding();
            }
        }

        public void LastOneStanding()
        {
            List<BaseEntity> playerEntities1 = map.GetPlayerEntityList_Local_Multiplayer(1);
            List<BaseEntity> playerEntities2 = map.GetPlayerEntityList_Local_Multiplayer(2);
            List<BaseEntity> playerEntities3 = map.GetPlayerEntityList_Local_Multiplayer(3);
            List<BaseEntity> playerEntities4 = map.GetPlayerEntityList_Local_Multiplayer(4);

            // Example: counts 2, 0, 0, 0 make seat 1 the winner. Counts 1, 1, 0, 0 or all zero
            // match no branch and leave the state unchanged, so a board with no units left
            // declares no winner.
            if (playerEntities1.Count >= 1 && playerEntities2.Count == 0 && playerEntities3.Count == 0 && playerEntities4.Count == 0)
            {
                Settings.gState = Settings.Gamestate.Local_Multiplayer_Victory;
                winnerIs = 1;
                StartMenu.Instance.selectedItem = StartMenu.MenuItem.Exit;
                Cursor.gridActive = false;
            }
            else if (playerEntities2.Count >= 1 && playerEntities1.Count == 0 && playerEntities3.Count == 0 && playerEntities4.Count == 0)
            {
                Settings.gState = Settings.Gamestate.Local_Multiplayer_Victory;
                winnerIs = 2;
                StartMenu.Instance.selectedItem = StartMenu.MenuItem.Exit;
                Cursor.gridActive = false;
            }
            else if (playerEntities3.Count >= 1 && playerEntities2.Count == 0 && playerEntities1.Count == 0 && playerEntities4.Count == 0)
            {
                Settings.gState = Settings.Gamestate.Local_Multiplayer_Victory;
                winnerIs = 3;
                StartMenu.Instance.selectedItem = StartMenu.MenuItem.Exit;
                Cursor.gridActive = false;
            }
            else if (playerEntities4.Count >= 1 && playerEntities2.Count == 0 && playerEntities3.Count == 0 && playerEntities1.Count == 0)
            {
                Settings.gState = Settings.Gamestate.Local_Multiplayer_Victory;
                winnerIs = 4;
                StartMenu.Instance.selectedItem = StartMenu.MenuItem.Exit;
                Cursor.gridActive = false;
            }
        }
    }
}
