/*
 * Drives the grid cursor of the tactics game. Each frame, Update polls the bound input for the
 * current game mode. Then, depending on shared static flags, it moves the cursor over the grid,
 * steps through a game menu, or completes a move, attack, pick-up or put-down for the selected
 * entity. gridActive and gMenu_open decide whether arrows reach the grid or the menu. moveEntity,
 * attackEntity and pickUpEntity mark a targeting mode, in which steps are limited by path cost
 * from the tile saved at selection. PathFinding and CalculatePathCost both sum walk costs from the
 * pathfinding singleton, while UpdatePosition draws the cursor, path, menu and stats.
 * InitializeGrid has to run first, because it sets the game loop, the path list and the starting
 * tile.
 */
using System.Collections;
using System.Collections.Generic;
using MMP1_Projekt.Core.AI;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.Loop;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Game
{
    /// <summary>
    /// All state is static, so there is a single cursor for the whole game. In local multiplayer,
    /// the player returned by GetID for the current turn decides which units count as own.
    /// </summary>
    public static class Cursor
    {
        // Handycap
        public static GameLoop gameLoop;

        // Activations
        public static bool gridActive;

        // Functionalities
        internal static BaseEntity selectedEntity;
        /// <summary>
        /// Target chosen in attack mode. Unlike selectedEntity, it isn't cleared after the battle,
        /// so it keeps the last target until the next attack attempt overwrites it.
        /// </summary>
        internal static BaseEntity attackedEntity;
        /// <summary>
        /// Targeting modes for the selected unit. A select press checks move, then attack, then
        /// pick-up, so only the first set flag is handled. Select, deselect and the end-turn and
        /// start keys each clear them.
        /// </summary>
        internal static bool moveEntity;
        internal static bool attackEntity;
        internal static bool pickUpEntity;
        /// <summary>
        /// The deselect key is the only code here that reads this flag. It turns the flag off and
        /// puts the battle menu back on the Evolve item.
        /// </summary>
        internal static bool evolveEntity;


        // Path
        internal static ArrayList pathList;
        /// <summary>
        /// Upper bound on the summed walk cost of the path from the saved tile in any targeting
        /// mode. InitializeGrid sets it to 0, which allows a step only if that path costs nothing.
        /// </summary>
        internal static int distance;
        /// <summary>
        /// Tile the cursor stood on when the unit was selected. Every path starts here, and the
        /// cursor jumps back here on cancel or after an attack, pick-up or put-down.
        /// </summary>
        internal static int beforeSelectRowPos;
        internal static int beforeSelectColumnPos;
        
        // Positions
        internal static int rowPos;
        /// <summary>
        /// Cursor tile as indexes into WorldPosition.worldPos: left and right change the column, up
        /// and down change the row. Both are held between 0 and worldMaxColumn or worldMaxRow, with
        /// the maximum itself allowed.
        /// </summary>
        internal static int columnPos;

        // Game Menu
        internal static bool gMenu_open; 

        // Scaling
        internal static int distanceCost;

        // Multiplayer Positions
        internal static int rowPos_Player1;
        /// <summary>
        /// Per-player cursor tiles. The only writer here is InitializeGrid, which copies the
        /// starting tile into all four.
        /// </summary>
        internal static int columnPos_Player1;
        internal static int rowPos_Player2;
        internal static int columnPos_Player2;
        internal static int rowPos_Player3;
        internal static int columnPos_Player3;
        internal static int rowPos_Player4;
        internal static int columnPos_Player4;

        // Feedback text objects
        private static Text statsText;
        /// <summary>
        /// UpdateStats recreates these text objects on every call that has a unit to show, so they
        /// hold only the latest frame's values.
        /// </summary>
        private static Text healthInfo;
        private static Text damageInfo;
        private static Text rangeInfo;
        private static Text movementInfo;
        private static Text defenseInfo;


        /// <summary>
        /// The cursor sprite. UpdatePosition moves it onto the cursor tile, and its texture
        /// switches between the silver and gold cursor.
        /// </summary>
        internal static Sprite cursor = new Sprite();


        /// <summary>
        /// Sets the texture as given, without the silver or gold choice that LoadTextureMultiplayer
        /// makes.
        /// </summary>
        internal static void LoadTexture(Texture tex)
        {
            cursor.Texture = tex;
        }

        /// <summary>
        /// Chooses the cursor texture from a state string: "selected" gives gold, while "normal"
        /// and any other string give silver, since silver is the starting value. It is called in
        /// every game mode, not only in multiplayer.
        /// </summary>
        internal static void LoadTextureMultiplayer(string toHandle)
        {
            Texture tex = AssetManager.Instance.textureDict[TextureKey.CursorSilver];
            if (toHandle == "normal")
            {
                tex = AssetManager.Instance.textureDict[TextureKey.CursorSilver];
            }
            else if (toHandle == "selected")
            {
                tex = AssetManager.Instance.textureDict[TextureKey.CursorGold];
            }
            cursor.Texture = tex;
        }

        // Methods
        public static void Update()
        {
            // Each action is read once at the top, so every branch below sees the same input for
            // this frame. An unknown game state makes every read false.
            bool left = InputHandling("left");
            bool right = InputHandling("right");
            bool up = InputHandling("up");
            bool down = InputHandling("down");
            // move is true if any direction is pressed. Several pressed directions are each
            // applied below in the same frame.
            bool move = left || right || up || down;

            bool select = InputHandling("select");
            bool deselect = InputHandling("deselect");
            bool endturn = InputHandling("endturn");
            bool start = InputHandling("start");

            /////////// SELECT KEY
            if (select)
            {
                // With the grid active, select acts on the cursor tile according to the current
                // mode. With the grid off but a menu open, it confirms the highlighted menu item
                // instead.
                if (gridActive)
                {
                    /// SELECT ENTITY
                    if (moveEntity == false && attackEntity == false && pickUpEntity == false)
                    {
                        /// SELECT
                        selectedEntity = GetEntity(columnPos, rowPos);
                        // GetEntity compares against the previous selectedEntity, so the tile of
                        // the unit that is already selected reads as empty here. A unit the player
                        // doesn't own is still stored as selectedEntity, but no menu opens for it.
                        if (selectedEntity != null)
                        {
                            // Own units only. In the campaign that means owner Player; in local
                            // multiplayer it means membership in the list of the player whose turn
                            // GetID reports.
                            if ((selectedEntity.isOwnedBy == BaseEntity.Owner.Player && Settings.gState == Settings.Gamestate.Campaign) || 
                                (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(GetID()).Contains(selectedEntity) && Settings.gState == Settings.Gamestate.Local_Multiplayer))
                            {
                                LoadTextureMultiplayer("selected");
                                // The battle menu opens with the first action still available
                                // already highlighted: Move if the unit hasn't moved, else Attack
                                // if it hasn't attacked, else PickUp.
                                GameMenu.Instance.menuInUse = GameMenu.MenuType.BattleMenu;
                                /// SMALL SCALING
                                if (selectedEntity.usedUpMove)
                                {
                                    // For example, a unit that has moved but not attacked opens on
                                    // Attack, and one that has done both opens on PickUp.
                                    if (selectedEntity.usedUpAttack)
                                    {
                                        GameMenu.Instance.selectedItem = GameMenu.MenuItem.PickUp;
                                    }
                                    else
                                    {
                                        GameMenu.Instance.selectedItem = GameMenu.MenuItem.Attack;
                                    }
                                }
                                else
                                {
                                    GameMenu.Instance.selectedItem = GameMenu.MenuItem.Move;
                                }

                                gMenu_open = true;
                                // The cursor tile is saved as the path origin and return point.
                                // Turning the grid off sends the arrows to the menu until a mode
                                // or cancel turns it back on.
                                beforeSelectColumnPos = columnPos;
                                beforeSelectRowPos = rowPos;

                                attackEntity = false;
                                moveEntity = false;
                                pickUpEntity = false;
                                gridActive = false;
                            }
                        }



                        /// NOTHING
                        GetDescription();
                    }
                    /// MOVE ENTITY
                    else if (moveEntity == true)
                    {
                        // Move confirmation. While moving, the cursor only steps onto free tiles
                        // within range, so the tile it stands on now becomes the destination.
                        if (selectedEntity != null)
                        {
                            /// MOVE
                            moveEntity = false;

                            /// BASIC
                            selectedEntity.gridPosition = WorldPosition.worldPos[columnPos, rowPos];
                            // gridPosition has to be set before UpdatePosition so the sprite goes
                            // to the new tile. Moved takes distanceCost, which Selected_Move sets
                            // to 0 and each step's PathFinding call to the cost of the path here.
                            selectedEntity.UpdatePosition();
                            selectedEntity.Moved(distanceCost);
                            selectedEntity.Deselect();

                            /// SMALL SCALING
                            GameMenu.Instance.menuInUse = GameMenu.MenuType.BattleMenu;
                            // The menu reopens the same way as on a fresh select, so after the
                            // move the next unused action is highlighted.
                            if (selectedEntity.usedUpMove)
                            {
                                if (selectedEntity.usedUpAttack)
                                {
                                    GameMenu.Instance.selectedItem = GameMenu.MenuItem.PickUp;
                                }
                                else
                                {
                                    GameMenu.Instance.selectedItem = GameMenu.MenuItem.Attack;
                                }
                            }
                            else
                            {
                                GameMenu.Instance.selectedItem = GameMenu.MenuItem.Move;
                            }

                            gMenu_open = true;
                            // The destination replaces the saved tile. A later attack or pick-up
                            // range is then measured from where the unit now stands, and a cancel
                            // returns here.
                            beforeSelectColumnPos = columnPos;
                            beforeSelectRowPos = rowPos;
                            gridActive = false;
                        }
                    }
                    /// ATTACK ENTITY
                    else if (attackEntity == true)
                    {
                        attackedEntity = GetEntity(columnPos, rowPos);
                        // The target must be a unit other than the attacker that isn't own: in the
                        // campaign its owner is not Player, and in multiplayer it isn't in the
                        // current player's list. Select on any other tile does nothing and attack
                        // mode stays on.
                        if (attackedEntity != null && attackedEntity != selectedEntity && 
                            ((attackedEntity.isOwnedBy != BaseEntity.Owner.Player && Settings.gState == Settings.Gamestate.Campaign) || 
                            (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(GetID()).Contains(attackedEntity) == false && Settings.gState == Settings.Gamestate.Local_Multiplayer)))
                        {
                            attackEntity = false;

                            /// MULTIPLAYER
                            LoadTextureMultiplayer("normal");

                            /// BATTLE
                            CombatManager.Instance.Battle(selectedEntity, attackedEntity);
                            // Deselect and EntityAttacked run on the attacker only, after the
                            // battle has been resolved.
                            selectedEntity.Deselect();
                            selectedEntity.EntityAttacked();

                            /// SCALING
                            selectedEntity = null;
                            // The cursor returns to the attacker's tile with no selection. Unlike
                            // after a move, no menu is reopened here and the grid stays active.
                            columnPos = beforeSelectColumnPos;
                            rowPos = beforeSelectRowPos;
                        }
                    }
                    /// PICKUP ENTITY
                    else if (pickUpEntity == true)
                    {
                        // PutDown
                        if (selectedEntity.pickedUp == true)
                        {
                            // A carried unit can only be placed on a tile with no entity on it,
                            // the carrier's own tile included.
                            if (BaseGame.map.GetEntity(WorldPosition.worldPos[columnPos, rowPos]) == null)
                            {
                                // After the unit is placed, the selection is dropped and the
                                // cursor goes back to the carrier's saved tile. An occupied target
                                // tile skips all of this, and put-down mode stays on.
                                selectedEntity.PlaceEntity(BaseGame.map, columnPos, rowPos);
                                
                                /// MULTIPLAYER
                                LoadTextureMultiplayer("normal");
                                selectedEntity.Deselect();
                                selectedEntity = null;
                                pickUpEntity = false;

                                columnPos = beforeSelectColumnPos;
                                rowPos = beforeSelectRowPos;
                            }
                        }
                        // Pick up
                        else
                        {
                            // && binds tighter than ||, so each ownership test pairs with its own
                            // game mode. In the campaign the target may have any owner except
                            // Enemy; in multiplayer it must be in the current player's list. It
                            // must also not be carried already.
                            BaseEntity entity = GetEntity(columnPos, rowPos);
                            if (entity != null && entity != selectedEntity && entity.pickedUp == false &&
                                (entity.isOwnedBy != BaseEntity.Owner.Enemy && Settings.gState == Settings.Gamestate.Campaign || 
                                BaseGame.map.GetPlayerEntityList_Local_Multiplayer(GetID()).Contains(entity) && Settings.gState == Settings.Gamestate.Local_Multiplayer))
                            {
                                selectedEntity.PickUp(entity);

                                /// MULTIPLAYER
                                LoadTextureMultiplayer("normal");

                                selectedEntity.Deselect();
                                selectedEntity = null;
                                // The picked unit is taken off the map after PickUp, so its tile
                                // reads as empty for later steps and put-downs.
                                BaseGame.map.RemoveEntity(entity);
                                pickUpEntity = false;
                                columnPos = beforeSelectColumnPos;
                                rowPos = beforeSelectRowPos;
                            }
                        }
                    }
                }
                else if (gMenu_open == true)
                {
                    GameMenu.Instance.SelectItem();
                }
            }

            /////////// DESELECT KEY
            if (deselect)
            {
                // Deselect backs out one level. A targeting mode returns to the open menu with the
                // cursor on the saved tile, evolve returns to the battle menu on Evolve, and an
                // open menu closes back to the grid.
                if (moveEntity == true)
                {
                    moveEntity = false;
                    selectedEntity.Deselect();
                    columnPos = beforeSelectColumnPos;
                    rowPos = beforeSelectRowPos;
                    // The menu reopens with whatever menuInUse and selectedItem it had, since
                    // neither is changed in this branch.
                    gMenu_open = true;
                    gridActive = false;
                }
                else if (attackEntity == true)
                {
                    attackEntity = false;
                    selectedEntity.Deselect();
                    columnPos = beforeSelectColumnPos;
                    rowPos = beforeSelectRowPos;
                    gMenu_open = true;
                    gridActive = false;
                }
                else if (pickUpEntity == true)
                {
                    pickUpEntity = false;
                    selectedEntity.Deselect();
                    columnPos = beforeSelectColumnPos;
                    rowPos = beforeSelectRowPos;
                    gMenu_open = true;
                    gridActive = false;
                }
                else if (evolveEntity == true)
                {
                    // Only the menu contents change here: gridActive and gMenu_open keep their
                    // values.
                    evolveEntity = false;
                    GameMenu.Instance.menuInUse = GameMenu.MenuType.BattleMenu;
                    GameMenu.Instance.selectedItem = GameMenu.MenuItem.Evolve;
                }
                else if (gMenu_open == true)
                {
                    // Closing the menu drops the path sprites and the selection and puts the
                    // cursor back where the unit was picked. The silver texture signals that
                    // nothing is selected.
                    gridActive = true;
                    pathList = new ArrayList();
                    gMenu_open = false;
                    columnPos = beforeSelectColumnPos;
                    rowPos = beforeSelectRowPos;

                    /// MULTIPLAYER
                    LoadTextureMultiplayer("normal");

                    selectedEntity = null;
                }
            }

            // Both confirmation prompts end a targeting mode, so the prompt is drawn and the arrows
            // reach it.
            if ((endturn || start) && (moveEntity || attackEntity || pickUpEntity))
            {
                selectedEntity.Deselect();
                // All three flags are cleared, whichever mode was active.
                moveEntity = false;
                attackEntity = false;
                pickUpEntity = false;
            }

            /////////// END TURN KEY
            if (endturn)
            {
                // Both of these confirmation prompts take over from the grid. They default to item
                // No, so an accidental confirm does nothing.
                gridActive = false;

                /// MULTIPLAYER
                LoadTextureMultiplayer("normal");

                // Pressing end turn never confirms anything directly. It only opens the prompt
                // with No highlighted, and SelectItem acts on the choice later.
                GameMenu.Instance.menuInUse = GameMenu.MenuType.ConfirmationTurnEnd;
                GameMenu.Instance.selectedItem = GameMenu.MenuItem.No;
                gMenu_open = true;
            }

            if (start)
            {
                gridActive = false;

                /// MULTIPLAYER
                LoadTextureMultiplayer("normal");

                // When end turn and start arrive in the same frame, this block runs second, so the
                // start prompt replaces the turn-end prompt.
                GameMenu.Instance.menuInUse = GameMenu.MenuType.ConfirmationStartMenu;
                GameMenu.Instance.selectedItem = GameMenu.MenuItem.No;
                gMenu_open = true;
            }

            /////////// MOVEMENT KEYS
                //// Without selection
                if (move)
                {
                    // Arrows are routed by mode: free steps on the grid, menu navigation when the
                    // grid is off and a menu is open, or range-limited steps in a targeting mode.
                    // Left and right do nothing in the menu.
                    if (moveEntity == false && attackEntity == false && pickUpEntity == false)
                    {
                        //// Default
                        if (gridActive == true)
                        {

                            // Each bound check allows the maximum index itself. For example, with
                            // worldMaxColumn 9, right stops at column 9.
                            if (left && columnPos > 0)
                            {
                                columnPos--;
                            }
                            if (right && columnPos < WorldPosition.worldMaxColumn)
                            {
                                columnPos++;
                            }
                            if (up && rowPos > 0)
                            {
                                rowPos--;
                            }
                            if (down && rowPos < WorldPosition.worldMaxRow)
                            {
                                rowPos++;
                            }
                        }
                        //// Gamemenu
                        else if (gMenu_open == true)
                        {
                            // Up and down pressed together both run, so the menu selection moves
                            // up and then down again.
                            if (up)
                            {
                                GameMenu.Instance.MoveUp();
                            }
                            if (down)
                            {
                                GameMenu.Instance.MoveDown();
                            }
                        }

                    }
                    else if (moveEntity == true && attackEntity == false && pickUpEntity == false)
                    {
                        // A step is taken only onto a tile with no other unit on it (GetEntity
                        // ignores the moving unit itself) and only if the path cost from the saved
                        // tile stays within distance. For example, with distance 3 and walk costs
                        // 1, 1 and 2 summing to 4, the step is refused.
                        if (gridActive == true)
                        {
                            /// LEFT
                            if (left && columnPos > 0 && GetEntity(columnPos - 1, rowPos) == null &&
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos - 1, rowPos) <= distance)
                            {
                                columnPos--;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos);
                            }
                            /// RIGHT
                            if (right && columnPos < WorldPosition.worldMaxColumn && GetEntity(columnPos + 1, rowPos) == null &&
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos + 1, rowPos) <= distance)
                            {
                                // The directions are tested one after another from the updated
                                // position, so pressing two at once can take two steps in one
                                // frame. Each accepted step rebuilds the path so distanceCost
                                // matches the new tile.
                                columnPos++;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos);
                            }
                            /// UP
                            if (up && rowPos > 0 && GetEntity(columnPos, rowPos - 1) == null &&
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos - 1) <= distance)
                            {
                                rowPos--;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos);
                            }
                            /// DOWN
                            if (down && rowPos < WorldPosition.worldMaxRow && GetEntity(columnPos, rowPos + 1) == null &&
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos + 1) <= distance)
                            {
                                rowPos++;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos);
                            }


                            
                        }
                    }
                    else if (moveEntity == false && (attackEntity == true || pickUpEntity == true))
                    {
                        // No occupancy check is made here, so the cursor can stand on units to
                        // target them. Pathfinding runs with moving false, which also makes
                        // PathFinding skip the data map.
                        if (gridActive == true)
                        {
                            /// LEFT
                            if (left && columnPos > 0 && 
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos - 1, rowPos, false) <= distance)
                            {
                                columnPos--;
                                // pathList is rebuilt here as well, but UpdatePosition draws path
                                // sprites only in move mode, so the path stays hidden while
                                // attacking or picking up.
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, false);
                            }
                            /// RIGHT
                            if (right && columnPos < WorldPosition.worldMaxColumn && 
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos + 1, rowPos, false) <= distance)
                            {
                                columnPos++;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, false);
                            }
                            /// UP
                            if (up && rowPos > 0 && 
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos - 1, false) <= distance)
                            {
                                rowPos--;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, false);
                            }
                            /// DOWN
                            if (down && rowPos < WorldPosition.worldMaxRow && 
                                CalculatePathCost(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos + 1, false) <= distance)
                            {
                                rowPos++;
                                PathFinding(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, false);
                            }


                        }
                    }

            }

        }


        /// <summary>
        /// Maps an action name to this frame's input. In the campaign it reads the keyboard or
        /// controller binding chosen in Settings.control; in local multiplayer it always reads the
        /// controller binding. Unknown names and other game states give false.
        /// </summary>
        private static bool InputHandling(string toHandle)
        {
            bool input = false;
            switch (toHandle)
            {
                case "left":
                    if (Settings.gState == Settings.Gamestate.Campaign) 
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.MovementLeft_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.MovementLeft_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer) 
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.MovementLeft_Controller);
                    }
                    break;

                case "right":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.MovementRight_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.MovementRight_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.MovementRight_Controller);
                    }
                    break;

                case "up":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.MovementUp_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.MovementUp_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.MovementUp_Controller);
                    }
                    break;

                case "down":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.MovementDown_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.MovementDown_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.MovementDown_Controller);
                    }
                    break;

                case "select":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.Select_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.Select_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.Select_Controller);
                    }
                    break;

                case "deselect":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.Deselect_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.Deselect_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.Deselect_Controller);
                    }
                    break;

                case "endturn":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.EndTurn_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.EndTurn_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.EndTurn_Controller);
                    }
                    break;

                case "start":
                    if (Settings.gState == Settings.Gamestate.Campaign)
                    {
                        switch (Settings.control)
                        {
                            case Settings.Controls.Keyboard:
                                input = InputManager.Instance.GetKeyDown(Settings.Start_Keyboard);
                                break;
                            case Settings.Controls.Controller:
                                input = InputManager.Instance.GetButtonDown(Settings.Start_Controller);
                                break;
                        }
                    }
                    else if (Settings.gState == Settings.Gamestate.Local_Multiplayer)
                    {
                        input = InputManager.Instance.GetButtonDown(Settings.Start_Controller);
                    }
                    break;
            }

            return input;
        }



        /// <summary>
        /// Check if tile has entity
        /// </summary>
        /// <param name="xPos">Column position on the grid</param>
        /// <param name="yPos">Row position on the grit</param>
        /// <returns>Entity is present on the tile and not the tile itself when it's selected</returns>
        private static BaseEntity GetEntity(int xPos, int yPos)
        {
            // The selected unit is reported as absent. Because of this it never blocks its own
            // path, never counts as a target, and doesn't take priority in UpdateStats.
            BaseEntity entity = BaseGame.map.GetEntity(WorldPosition.worldPos[xPos, yPos]);
            if (entity != null && entity != selectedEntity)
            {
                return entity;
            }
            else
            { 
                return null;
            }
        }


        /// <summary>
        /// Show description on the tiles
        /// </summary>
        private static void GetDescription()
        {
            BaseTile tile = BaseGame.map.GetTile(WorldPosition.worldPos[columnPos, rowPos]);
            BaseEntity entity = GetEntity(columnPos, rowPos);
            
        }




        /// <summary>
        /// Update position of the cursor on the window if moved
        /// </summary>
        public static void UpdatePosition()
        {
            /// Cursor update
            cursor.Position = WorldPosition.worldPos[columnPos, rowPos];
            // Path sprites are queued only in move mode, and the menu only when no move is in
            // progress. The turn display and the stats are queued on every call. pathList has to
            // be non-null, which InitializeGrid ensures.
            if (moveEntity == true)
            {
                // The loop casts each element to Sprite, which holds because PathFinding only ever
                // adds sprites to pathList.
                foreach (Sprite path in pathList)
                {
                    DrawManager.Instance.AddToLayer(path, DrawManager.DrawLayer.Layer_0);
                }
            }
            /// Position adjustment of the game menu
            else if (gMenu_open == true)
            {
                // The menu is drawn through gameLoop, so InitializeGrid must already have stored
                // it.
                GameMenu.Instance.Draw(gameLoop);
            }
            /// Position adjustment of the turn manger sign on the corner
            TurnManager.Instance.UpdateDisplay(gameLoop);
            // The same gameLoop is passed on, although UpdateStats only uses the cursor and entity
            // state.
            UpdateStats(gameLoop);
        }


        /// <summary>
        /// Initialize the values for the grid
        /// </summary>
        internal static void InitializeGrid(GameLoop loop)
        {
            // Resets to free grid mode on tile 0,0 with no selection and an empty path.
            // UpdatePosition and the menu draw depend on gameLoop being stored here.
            gameLoop = loop;
            gridActive = true;
            moveEntity = false;
            attackEntity = false;
            pickUpEntity = false;
            selectedEntity = null;
            pathList = new ArrayList();
            distance = 0;
            gMenu_open = false;
            rowPos = 0;
            beforeSelectRowPos = 0;
            columnPos = 0;
            beforeSelectColumnPos = 0;

            /// MULTIPLAYER
            LoadTextureMultiplayer("normal");
            // Every player's cursor starts on the same 0,0 tile as the shared cursor.
            columnPos_Player1 = columnPos;
            columnPos_Player2 = columnPos;
            columnPos_Player3 = columnPos;
            columnPos_Player4 = columnPos;
            rowPos_Player1 = rowPos;
            rowPos_Player2 = rowPos;
            rowPos_Player3 = rowPos;
            rowPos_Player4 = rowPos;
        }



        /// <summary>
        /// The parameters share names with the static fields, so those fields are not changed here.
        /// Only distanceCost and pathList are written, and pathList is replaced with new sprites on
        /// every call.
        /// </summary>
        private static void PathFinding(int beforeSelectColumnPos, int beforeSelectRowPos, int columnPos, int rowPos, bool moving = true)
        {
            distanceCost = 0;

            List<BaseTile> pathTiles = Pathfinding.Instance.FindPath(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, moving);

            pathList = new ArrayList();
            /// Loop through the tiles of the calculated path
            foreach (BaseTile tile in pathTiles)
            {
                /// Create a sprite at the composition of the tiles of the path
                Sprite spritePath = new Sprite(AssetManager.Instance.textureDict[TextureKey.PathTile]);
                // Each path sprite copies its tile's screen position, so it sits exactly on that
                // tile.
                spritePath.Position = tile.sprite.Position;
                pathList.Add(spritePath);
                /// Assign a distance cost to the tiles of pathway
                distanceCost += tile.walkCost;
            }

            /// DataMAP
            if (Settings.gState == Settings.Gamestate.Campaign && moving)
            {
                /// Pass the calculated path to the data map
                DataMapManager.Instance.UpdateWithPathfinding(pathTiles);
            }


        }


        /// <summary>
        /// Does the same summation as PathFinding but without touching pathList, the static
        /// distanceCost or the data map. That lets it test a candidate tile before the cursor
        /// commits to it. For example, walk costs 1, 2 and 1 return 4.
        /// </summary>
        private static int CalculatePathCost(int beforeSelectColumnPos, int beforeSelectRowPos, int columnPos, int rowPos, bool moving = true)
        {
            List<BaseTile> pathTiles = Pathfinding.Instance.FindPath(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, moving);

            int distanceCost = 0;
            /// Loop through the tiles of the calculated path
            foreach (BaseTile tile in pathTiles)
            {
                /// Assign a distance cost to the tiles of pathway
                distanceCost += tile.walkCost;
            }
            return distanceCost;
        }

        // MULTIPLAYER METHODS
        private static int GetID()
        {
            // Turns the current turn into player number 1 to 4. Any other turn value falls back to
            // 1, so player 1's units then count as own.
            switch (TurnManager.Instance.currentTurn)
            {
                /// Player:
                case (TurnManager.Turn.Player1):
                    return 1;
                case (TurnManager.Turn.Player2):
                    return 2;
                case (TurnManager.Turn.Player3):
                    return 3;
                case (TurnManager.Turn.Player4):
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Shows the stats of the entity under the cursor, or else of the selected entity
        /// </summary>
        public static void UpdateStats(GameLoop gameLoop)
        {
            // The unit under the cursor is shown first, and the selected unit only when the tile
            // has no other unit. GetEntity is called twice with the same position and gives the
            // same result both times. With neither unit, nothing is queued.
            if (GetEntity(columnPos, rowPos) != null)
            {
                BaseEntity entity;
                entity = GetEntity(columnPos, rowPos);

                // The title sits at y 8 and each stat follows 20 pixels lower, all at x 916, on
                // layer 9 so they draw over lower layers.
                statsText = new Text("Entity Stats", AssetManager.Instance.fontDict[FontKey.Arial], 18);
                healthInfo = new Text("HP: " + entity.currentHealth.ToString() + " / " + entity.maxHealth.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                damageInfo = new Text("DMG: " + entity.dmg.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                rangeInfo = new Text("ARange: " + entity.attackDistance.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                movementInfo = new Text("MRange: " + entity.moveDistance.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                defenseInfo = new Text("Defense: " + entity.defense.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);

                statsText.Position = new Vector2f(916, 8);
                healthInfo.Position = new Vector2f(916, 28);
                damageInfo.Position = new Vector2f(916, 48);
                rangeInfo.Position = new Vector2f(916, 68);
                movementInfo.Position = new Vector2f(916, 88);
                defenseInfo.Position = new Vector2f(916, 108);


                DrawManager.Instance.AddToLayer(statsText, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(healthInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(damageInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(rangeInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(movementInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(defenseInfo, DrawManager.DrawLayer.Layer_9);
            }
            else if (selectedEntity != null)
            {
                // Same layout and layer as the first branch, but filled from the selected unit, so
                // its stats stay visible while the cursor is on an empty tile.
                BaseEntity entity;
                entity = selectedEntity;

                statsText = new Text("Entity Stats", AssetManager.Instance.fontDict[FontKey.Arial], 18);
                healthInfo = new Text("HP: " + entity.currentHealth.ToString() + " / " + entity.maxHealth.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                damageInfo = new Text("DMG: " + entity.dmg.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                rangeInfo = new Text("ARange: " + entity.attackDistance.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                movementInfo = new Text("MRange: " + entity.moveDistance.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
                defenseInfo = new Text("Defense: " + entity.defense.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);

                statsText.Position = new Vector2f(916, 8);
                healthInfo.Position = new Vector2f(916, 28);
                damageInfo.Position = new Vector2f(916, 48);
                rangeInfo.Position = new Vector2f(916, 68);
                movementInfo.Position = new Vector2f(916, 88);
                defenseInfo.Position = new Vector2f(916, 108);


                DrawManager.Instance.AddToLayer(statsText, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(healthInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(damageInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(rangeInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(movementInfo, DrawManager.DrawLayer.Layer_9);
                DrawManager.Instance.AddToLayer(defenseInfo, DrawManager.DrawLayer.Layer_9);
            }

        }
    }
}
