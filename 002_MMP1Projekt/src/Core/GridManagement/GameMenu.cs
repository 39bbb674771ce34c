/*
 * Holds the in-game unit menu's state in one shared instance: which menu is open (battle actions,
 * stat evolution, or one of two yes/no confirmations) and which entry is highlighted. MoveUp and
 * MoveDown step the highlight through the open menu and pass over entries the selected unit can no
 * longer use. SetFocus colours the labels to match, and Draw positions the labels and queues them
 * on a draw layer. SelectItem runs the highlighted entry. That mostly means writing flags, a path
 * list and a reach distance into the static Cursor state and handing input back to the grid, or
 * switching to the evolution menu, raising a stat or ending the turn. Battle and evolution
 * navigation and the battle menu's Draw read Cursor.selectedEntity without a null check, so a unit
 * has to be selected while those menus are in use.
 */
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using System;
using System.Collections;

namespace MMP1_Projekt.Core.GridManagement
{
    /// <summary>
    /// Keeps one Text object per label for its whole life, except pickUpText and evolveText, which
    /// Draw replaces with new objects while the battle menu is shown.
    /// </summary>
    class GameMenu
    {
        /// <summary>
        /// One enum serves every menu. Move, Attack, Defend, PickUp and Evolve belong to the battle
        /// menu, Health through Defense to the evolution menu, and Yes and No to both
        /// confirmations. The navigation switches do nothing for an item outside the open menu, so
        /// selectedItem has to be set to one of the open menu's items whenever menuInUse changes.
        /// </summary>
        public enum MenuItem { Move, Attack, Defend, PickUp, Yes, No, Evolve, Health, Damage, Movement, Range, Defense }
        /// <summary>
        /// Only BattleMenu and EvolutionMenu depend on the selected unit. Both confirmation menus
        /// offer Yes and No and differ only in their header label and in what Selected_Yes does.
        /// </summary>
        public enum MenuType { BattleMenu, EvolutionMenu, ConfirmationStartMenu, ConfirmationTurnEnd }
        /// <summary>
        /// selectedItem starts as Move and menuInUse as BattleMenu, the first values of their
        /// enums, until other code assigns them.
        /// </summary>
        public MenuItem selectedItem;
        public MenuType menuInUse;

        /// <summary>
        /// Every label is built during field initialisation from the Arial entry of AssetManager's
        /// font dictionary at size 16, so that font has to be in the dictionary before Instance is
        /// first read.
        /// </summary>
        public Text confirmEndTurnText = new Text("End Turn?", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        /// <summary>
        /// The two confirmation headers are never highlighted. SetFocus paints them red on every
        /// call.
        /// </summary>
        public Text confirmReturnToStartText = new Text("Start Menu?", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text moveText = new Text("Move", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text attackText = new Text("Attack", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text defendText = new Text("Defend", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        /// <summary>
        /// pickUpText starts as "Place", but GetPickUpText swaps in a new "Place" or "Pick Up"
        /// label each time the battle menu is drawn.
        /// </summary>
        public Text pickUpText = new Text("Place", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text yesText = new Text("Yes", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text noText = new Text("No", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        /// <summary>
        /// In local multiplayer evolution mode, Draw replaces this with a label that also shows the
        /// unit's evolution cost.
        /// </summary>
        public Text evolveText = new Text("Evolve", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text healthText = new Text("Health", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text damageText = new Text("Damage", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text movementText = new Text("Movement", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text rangeText = new Text("Range", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        public Text defenseText = new Text("Defense", AssetManager.Instance.fontDict[FontKey.Arial], 16);
        private static GameMenu instance;
        
        /// <summary>
        /// The instance is created on the first read and then shared, so the open menu and the
        /// highlight carry over between the times the menu is shown.
        /// </summary>
        public static GameMenu Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameMenu();
                }
                return instance;
            }
        }

        #region ITEM SELECTION

        /// <summary>
        /// Moves the highlight one entry up in the open menu, wrapping from the top to the bottom
        /// and passing over entries the selected unit can't use. When no other entry qualifies, the
        /// highlight stays where it is. The battle order from top to bottom is Move, Attack,
        /// Defend, Pick Up, then Evolve, which is on offer only in local multiplayer evolution mode
        /// while the unit's Evolve() returns true.
        /// </summary>
        public void MoveUp()
        {

            switch (menuInUse)
            {
                case MenuType.BattleMenu:

                    // Yes and No are not battle entries, so they leave the highlight alone here.
                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                        case MenuItem.No:
                            break;
                        case MenuItem.Move:
                            // Going up from the top entry wraps to Evolve when it is on offer,
                            // otherwise to Pick Up, which has no usability check in either
                            // direction.
                            if (Settings.gState == Settings.Gamestate.Local_Multiplayer 
                                && Settings.gMode == Settings.MultiplayerMode.Evolution
                                && Cursor.selectedEntity.Evolve())
                            {
                                selectedItem = MenuItem.Evolve;
                            }
                            else
                            {
                                selectedItem = MenuItem.PickUp;
                            }
                            break;
                        // A spent move takes Move out of the cycle, so the highlight wraps past it
                        // the way it wraps from Move.
                        case MenuItem.Attack:
                            if (Cursor.selectedEntity.usedUpMove)
                            {
                                // Example: with the move spent and Evolve on offer, Attack steps
                                // up to Evolve. Outside evolution mode it lands on Pick Up.
                                goto case MenuItem.Move;
                            }
                            else
                            {
                                selectedItem = MenuItem.Move;
                            }
                            break;
                        case MenuItem.Defend:
                            // Defend steps to Attack without reading usedUpAttack.
                            selectedItem = MenuItem.Attack;
                            break;
                        case MenuItem.PickUp:
                            // A spent attack also rules out Defend, so Pick Up jumps over both to
                            // Move. If the move is spent as well, the highlight stays on Pick Up
                            // even when Evolve is on offer.
                            if (Cursor.selectedEntity.usedUpAttack)
                            {
                                if(!Cursor.selectedEntity.usedUpMove)
                                {
                                    selectedItem = MenuItem.Move;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Defend;
                            }
                            break;
                        case MenuItem.Evolve:
                            selectedItem = MenuItem.PickUp;
                            break;
                        default:
                            break;
                    }

                    break;
                // From top to bottom the stats are Health, Damage, Movement, Range, Defense. Each
                // case tries the entries above in turn, wrapping from Health to Defense, and takes
                // the first whose stat is not fully evolved. fullyEvolvedMRange guards Movement
                // and fullyEvolvedARange guards Range. If all four other stats are fully evolved,
                // the highlight stays put.
                case MenuType.EvolutionMenu:
                    switch (selectedItem)
                    {
                        
                        // Example: with Defense and Range fully evolved and Movement not, Health
                        // goes up to Movement.
                        case MenuItem.Health:
                            if (Cursor.selectedEntity.fullyEvolvedDefense)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedARange)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedMRange)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedDmg)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Damage;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Movement;
                                    }
                                }
                                else
                                {
                                    selectedItem = MenuItem.Range;
                                }

                            }
                            else
                            {
                                selectedItem = MenuItem.Defense;
                            }
                            break;
                        // From Damage the upward wrap tries Health, then Defense, Range and
                        // Movement.
                        case MenuItem.Damage:
                            if (Cursor.selectedEntity.fullyEvolvedHealth)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedDefense)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedARange)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedMRange)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Movement;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Range;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Defense;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Health;
                            }
                            break;
                        case MenuItem.Movement:
                            if (Cursor.selectedEntity.fullyEvolvedDmg)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedHealth)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedDefense)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedARange)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Range;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Defense;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Health;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Damage;
                            }
                            break;
                        case MenuItem.Range:
                            if (Cursor.selectedEntity.fullyEvolvedMRange)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedDmg)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedHealth)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedDefense)
                                        {
                                            
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Defense;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Health;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Damage;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Movement;
                            }
                            break;
                        // From Defense the order tried is Range, Movement, Damage, then Health.
                        case MenuItem.Defense:
                            if (Cursor.selectedEntity.fullyEvolvedARange)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedMRange)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedDmg)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedHealth)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Health;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Damage;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Movement;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Range;
                            }
                            break;
                    }
                    break;
                // Each confirmation menu has only two entries, so up and down both flip between
                // Yes and No. Any other item is left unchanged.
                case MenuType.ConfirmationStartMenu:
                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                            selectedItem = MenuItem.No;
                            break;
                        case MenuItem.No:
                            selectedItem = MenuItem.Yes;
                            break;
                    }
                    break;
                case MenuType.ConfirmationTurnEnd:
                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                            selectedItem = MenuItem.No;
                            break;
                        case MenuItem.No:
                            selectedItem = MenuItem.Yes;
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirror of MoveUp. It steps the highlight one entry down in the open menu, wrapping from
        /// the bottom back to the top and passing over unusable entries, and leaves it in place
        /// when no other entry qualifies.
        /// </summary>
        public void MoveDown()
        {
            switch (menuInUse)
            {
                case MenuType.BattleMenu:

                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                        case MenuItem.No:
                            break;
                        case MenuItem.Move:
                            // A spent attack also disables Defend (SetFocus paints both red), so
                            // Move skips both and lands on Pick Up.
                            if (Cursor.selectedEntity.usedUpAttack)
                            {
                                selectedItem = MenuItem.PickUp;
                            }
                            else
                            {
                                selectedItem = MenuItem.Attack;
                            }
                            break;
                        case MenuItem.Attack:
                            selectedItem = MenuItem.Defend;
                            break;
                        case MenuItem.Defend:
                            selectedItem = MenuItem.PickUp;
                            break;
                        case MenuItem.PickUp:
                            // Below Pick Up comes Evolve when it is on offer. Otherwise the wrap
                            // goes to Move, or to Attack if the move is spent, and the highlight
                            // stays on Pick Up when both are spent.
                            if (Settings.gState == Settings.Gamestate.Local_Multiplayer
                                && Settings.gMode == Settings.MultiplayerMode.Evolution
                                && Cursor.selectedEntity.Evolve())
                            {
                                selectedItem = MenuItem.Evolve;
                            }
                            else
                            {
                                if (Cursor.selectedEntity.usedUpMove)
                                {
                                    if (!Cursor.selectedEntity.usedUpAttack)
                                    {
                                        selectedItem = MenuItem.Attack;
                                    }
                                }
                                else
                                {
                                    selectedItem = MenuItem.Move;
                                }
                            }

                            break;
                        // After Evolve the cycle starts again at the top, past a spent Move the way
                        // it goes down from Move.
                        case MenuItem.Evolve:
                            if (Cursor.selectedEntity.usedUpMove)
                            {
                                // Example: with the move spent and the attack not, Evolve goes
                                // down to Attack. With both spent it goes to Pick Up.
                                goto case MenuItem.Move;
                            }
                            selectedItem = MenuItem.Move;
                            break;
                        default:
                            break;
                    }

                    break;
                // Going down, the order is Health, Damage, Movement, Range, Defense, wrapping from
                // Defense to Health. Each case tries the entries below in turn and takes the first
                // stat that is not fully evolved, or keeps the highlight when none is left.
                case MenuType.EvolutionMenu:
                    switch (selectedItem)
                    {
                        
                        case MenuItem.Health:
                            // Example: with Damage fully evolved and Movement not, Health goes
                            // down to Movement.
                            if (Cursor.selectedEntity.fullyEvolvedDmg)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedMRange)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedARange)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedDefense)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Defense;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Range;
                                    }
                                }
                                else
                                {
                                    selectedItem = MenuItem.Movement;
                                }

                            }
                            else
                            {
                                selectedItem = MenuItem.Damage;
                            }
                            break;
                        case MenuItem.Damage:
                            if (Cursor.selectedEntity.fullyEvolvedMRange)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedARange)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedDefense)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedHealth)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Health;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Defense;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Range;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Movement;
                            }
                            break;
                        case MenuItem.Movement:
                            if (Cursor.selectedEntity.fullyEvolvedARange)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedDefense)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedHealth)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedDmg)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Damage;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Health;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Defense;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Range;
                            }
                            break;
                        case MenuItem.Range:
                            if (Cursor.selectedEntity.fullyEvolvedDefense)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedHealth)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedDmg)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedMRange)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Movement;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Damage;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Health;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Defense;
                            }
                            break;
                        case MenuItem.Defense:
                            // From Defense the downward wrap tries Health first, then Damage,
                            // Movement and Range.
                            if (Cursor.selectedEntity.fullyEvolvedHealth)
                            {
                                if (Cursor.selectedEntity.fullyEvolvedDmg)
                                {
                                    if (Cursor.selectedEntity.fullyEvolvedMRange)
                                    {
                                        if (Cursor.selectedEntity.fullyEvolvedARange)
                                        {
                                            //do nothing
                                        }
                                        else
                                        {
                                            selectedItem = MenuItem.Range;
                                        }
                                    }
                                    else
                                    {
                                        selectedItem = MenuItem.Movement;
                                    }

                                }
                                else
                                {
                                    selectedItem = MenuItem.Damage;
                                }
                            }
                            else
                            {
                                selectedItem = MenuItem.Health;
                            }
                            break;
                    }
                    break;
                // This is the same Yes/No flip as in MoveUp, so either direction toggles the
                // choice.
                case MenuType.ConfirmationStartMenu:
                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                            selectedItem = MenuItem.No;
                            break;
                        case MenuItem.No:
                            selectedItem = MenuItem.Yes;
                            break;
                    }
                    break;
                case MenuType.ConfirmationTurnEnd:
                    switch (selectedItem)
                    {
                        case MenuItem.Yes:
                            selectedItem = MenuItem.No;
                            break;
                        case MenuItem.No:
                            selectedItem = MenuItem.Yes;
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region COLLORING     
        /// <summary>
        /// Recomputes every label colour from scratch. All entries turn white, the two confirmation
        /// headers red, and the highlighted entry yellow, and then entries the selected unit can't
        /// use turn red. The red pass runs last, so a highlighted but spent entry shows red rather
        /// than yellow. The method only recolours, so it has to run after any label is rebuilt,
        /// because a new Text does not keep the old object's colour.
        /// </summary>
        private void SetFocus()
        {
            moveText.FillColor = Color.White;
            attackText.FillColor = Color.White;
            defendText.FillColor = Color.White;
            pickUpText.FillColor = Color.White;
            evolveText.FillColor = Color.White;
            healthText.FillColor = Color.White;
            damageText.FillColor = Color.White;
            movementText.FillColor = Color.White;
            rangeText.FillColor = Color.White;
            yesText.FillColor = Color.White;
            noText.FillColor = Color.White;
            defenseText.FillColor = Color.White;
            confirmEndTurnText.FillColor = Color.Red;
            confirmReturnToStartText.FillColor = Color.Red;
            switch (selectedItem)
            {
                case MenuItem.Move:
                    moveText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Attack:
                    attackText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Defend:
                    defendText.FillColor = Color.Yellow;
                    break;
                case MenuItem.PickUp:
                    pickUpText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Yes:
                    yesText.FillColor = Color.Yellow;
                    break;
                case MenuItem.No:
                    noText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Evolve:
                    evolveText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Health:
                    healthText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Damage:
                    damageText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Movement:
                    movementText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Range:
                    rangeText.FillColor = Color.Yellow;
                    break;
                case MenuItem.Defense:
                    defenseText.FillColor = Color.Yellow;
                    break;
                default:

                    break;

            }
            // Without a selected unit only the white, yellow and header colours apply, which keeps
            // the confirmation menus drawable with no unit.
            if (Cursor.selectedEntity != null)
            {
                if(Cursor.selectedEntity.usedUpMove)
                {
                    moveText.FillColor = Color.Red;
                }
                // Attack and Defend share one flag, so a spent attack greys out both.
                if (Cursor.selectedEntity.usedUpAttack)
                {
                    attackText.FillColor = Color.Red;
                    defendText.FillColor = Color.Red;
                }
                if (Cursor.selectedEntity.fullyEvolvedHealth)
                {
                    healthText.FillColor = Color.Red;
                }
                if (Cursor.selectedEntity.fullyEvolvedDmg)
                {
                    damageText.FillColor = Color.Red;
                }
                if (Cursor.selectedEntity.fullyEvolvedMRange)
                {
                    movementText.FillColor = Color.Red;
                }
                if (Cursor.selectedEntity.fullyEvolvedARange)
                {
                    rangeText.FillColor = Color.Red;
                }
                if (Cursor.selectedEntity.fullyEvolvedDefense)
                {
                    defenseText.FillColor = Color.Red;
                }
                // Evolve() is queried again on every colour pass. A false result paints the entry
                // red, and MoveUp and MoveDown also won't move onto Evolve then.
                if (!Cursor.selectedEntity.Evolve())
                {
                    evolveText.FillColor = Color.Red;
                }

            }



        }
        #endregion

        #region ITEM SELECTED METHODS

        /// <summary>
        /// Runs the action for the highlighted entry, chosen by the item alone and not by
        /// menuInUse; Yes and No then branch on menuInUse themselves. Spent or fully evolved state
        /// is not read here, only in navigation and colouring.
        /// </summary>
        public void SelectItem()
        {
            switch (selectedItem)
            {
                case MenuItem.Move:
                    Selected_Move();
                    break;
                case MenuItem.Attack:
                    Selected_Attack();
                    break;
                case MenuItem.Defend:
                    Selected_Defend();
                    break;
                case MenuItem.PickUp:
                    Selected_PickUp();
                    break;
                case MenuItem.Yes:
                    Selected_Yes();
                    break;
                case MenuItem.No:
                    Selected_No();
                    break;
                case MenuItem.Evolve:
                    Selected_Evolve();
                    break;
                case MenuItem.Health:
                    Selected_Evolve_Health();
                    break;
                case MenuItem.Damage:
                    Selected_Evolve_Damage();
                    break;
                case MenuItem.Movement:
                    Selected_Evolve_Movement();
                    break;
                case MenuItem.Range:
                    Selected_Evolve_Range();
                    break;
                case MenuItem.Defense:
                    Selected_Evolve_Defense();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches to the evolution list with Health highlighted and sets Cursor.evolveEntity.
        /// gMenu_open is not changed, so the next Draw lays out the evolution list. Health is
        /// highlighted even if it is already fully evolved, and the first MoveUp or MoveDown then
        /// steps to the nearest stat still open.
        /// </summary>
        private void Selected_Evolve()
        {
            Cursor.evolveEntity = true;
            menuInUse = MenuType.EvolutionMenu;
            selectedItem = MenuItem.Health;
        }

        /// <summary>
        /// Each evolution choice raises one stat on the selected unit, Health by 5 and Damage,
        /// Movement, Range and Defense by 1 each. It then goes back to the battle menu with Move
        /// highlighted.
        /// </summary>
        private void Selected_Evolve_Health()
        {
            Cursor.selectedEntity.RaiseHealth(5);
            menuInUse = MenuType.BattleMenu;
            selectedItem = MenuItem.Move;
        }
        private void Selected_Evolve_Damage()
        {
            Cursor.selectedEntity.RaiseDMG(1);
            menuInUse = MenuType.BattleMenu;
            selectedItem = MenuItem.Move;
        }

        private void Selected_Evolve_Movement()
        {
            Cursor.selectedEntity.RaiseMovementDistance(1);
            menuInUse = MenuType.BattleMenu;
            selectedItem = MenuItem.Move;
        }

        private void Selected_Evolve_Range()
        {
            Cursor.selectedEntity.RaiseAttackDistance(1);
            menuInUse = MenuType.BattleMenu;
            selectedItem = MenuItem.Move;
        }
        private void Selected_Evolve_Defense()
        {
            Cursor.selectedEntity.RaiseDefense(1);
            menuInUse = MenuType.BattleMenu;
            selectedItem = MenuItem.Move;
        }

        /// <summary>
        /// Hands input to the grid. The menu closes, a fresh path list and path cost drop any
        /// earlier path, and Cursor.distance is capped at the unit's move distance.
        /// </summary>
        private void Selected_Move()
        {
            Cursor.gridActive = true;
            Cursor.pathList = new ArrayList();
            Cursor.distanceCost = 0;
            Cursor.gMenu_open = false;
            Cursor.moveEntity = true;
            // Example: a unit with moveDistance 3 gets Cursor.distance 3. Pick Up uses 1 and
            // Attack uses the unit's attackDistance.
            Cursor.distance = Cursor.selectedEntity.moveDistance;
            Cursor.selectedEntity.Selected_Moving();
            Cursor.selectedEntity.showMoving = true;
           
        }

        /// <summary>
        /// Hands input to the grid in attack mode. A fresh path list is made, attackedEntity is
        /// cleared so a target chosen earlier is not reused, and Cursor.distance is set to the
        /// unit's attack reach.
        /// </summary>
        private void Selected_Attack()
        {
            Cursor.gridActive = true;
            Cursor.pathList = new ArrayList();
            Cursor.gMenu_open = false;
            Cursor.attackEntity = true;
            Cursor.attackedEntity = null;
            Cursor.distance = Cursor.selectedEntity.attackDistance;
            Cursor.selectedEntity.Selected_Attacking();

        }

        /// <summary>
        /// Defending needs no target, so no path or distance is set. Input goes back to the grid,
        /// the unit is told to defend, and the cursor texture returns to "normal".
        /// </summary>
        private void Selected_Defend()
        {
            Cursor.gridActive = true;
            Cursor.gMenu_open = false;
            
            Cursor.selectedEntity.Selected_Defend();
            Cursor.LoadTextureMultiplayer("normal");
        }

        /// <summary>
        /// Sets up the grid as Move does, but with Cursor.distance fixed at 1, so picking up or
        /// placing reaches only one step from the unit. GetPickUpText decides which of the two the
        /// label shows.
        /// </summary>
        private void Selected_PickUp()
        {
            Cursor.gridActive = true;
            Cursor.pathList = new ArrayList();
            Cursor.gMenu_open = false;
            Cursor.pickUpEntity = true;
            Cursor.distance = 1;
            Cursor.selectedEntity.Selected_Picking();

        }

        /// <summary>
        /// Closes the menu and drops any path before acting on whichever confirmation is open.
        /// </summary>
        private void Selected_Yes()
        {
            Cursor.pathList = new ArrayList();
            Cursor.gMenu_open = false;
            switch (menuInUse)
            {
                // Returns to the title menu with Start_Multiplayer highlighted and resets the
                // first joystick through InputManager.
                case MenuType.ConfirmationStartMenu:
                    Settings.gState = Settings.Gamestate.Startmenu;
                    StartMenu.Instance.menuInUse = StartMenu.MenuType.TitelMenu;
                    StartMenu.Instance.selectedItem = StartMenu.MenuItem.Start_Multiplayer;

                    InputManager.Instance.ResetJoystick1();
                    break;
                // The cursor texture and the selection are reset before TurnManager ends the turn,
                // so no unit is selected any more when EndTurn runs.
                case MenuType.ConfirmationTurnEnd:

                    
                    Cursor.LoadTextureMultiplayer("normal");
                    Cursor.selectedEntity = null;
                    TurnManager.Instance.EndTurn();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Declining either confirmation only closes the menu and gives input back to the grid.
        /// menuInUse and the highlight stay as they were.
        /// </summary>
        private void Selected_No()
        {
            switch (menuInUse)
            {
                case MenuType.ConfirmationStartMenu:
                    Cursor.gridActive = true;
                    Cursor.gMenu_open = false;
                    break;
                case MenuType.ConfirmationTurnEnd:
                    Cursor.gridActive = true;
                    Cursor.gMenu_open = false;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Positions the labels of the open menu and queues them on DrawManager's Layer_9. They sit
        /// in one column at x 4, starting at y 8 and moving down in 20-pixel steps, and Yes and No
        /// are indented to x 18 under their header.
        /// </summary>
        public virtual void Draw(Core.Loop.GameLoop gameLoop)
        {
            switch (menuInUse)
            {
                case MenuType.BattleMenu:
                    // This has to run before positioning and SetFocus, because it replaces
                    // pickUpText with a new object that has no position or highlight yet. It reads
                    // Cursor.selectedEntity, so the battle menu can only be drawn with a unit
                    // selected.
                    GetPickUpText();
                    // Rows are 20 pixels apart at 8, 28, 48 and 68, and Evolve goes at 88 when it
                    // is shown.
                    moveText.Position = new SFML.System.Vector2f(4, 8);
                    attackText.Position = new SFML.System.Vector2f(4, 28);
                    defendText.Position = new SFML.System.Vector2f(4, 48);
                    pickUpText.Position = new SFML.System.Vector2f(4, 68);

                    if (Settings.gState == Settings.Gamestate.Local_Multiplayer
                         && Settings.gMode == Settings.MultiplayerMode.Evolution)
                    {
                        // The label is rebuilt each frame so it shows the current evolution cost,
                        // for example "Evolve (3)" for a cost of 3. The new Text has no colour or
                        // position from the previous frame.
                        evolveText = new Text("Evolve (" + Cursor.selectedEntity.evolutionCost.ToString() + ")" , AssetManager.Instance.fontDict[FontKey.Arial], 16);
                        // This first SetFocus colours the fresh evolveText before it is queued.
                        // The later call runs in both cases.
                        SetFocus();
                        evolveText.Position = new SFML.System.Vector2f(4, 88);
                        // Queued like the other battle labels: this runs during Update, and the
                        // window is cleared before the frame is drawn.
                        DrawManager.Instance.AddToLayer(evolveText, DrawManager.DrawLayer.Layer_9);
                    }

                    SetFocus();

                    DrawManager.Instance.AddToLayer(moveText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(attackText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(defendText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(pickUpText, DrawManager.DrawLayer.Layer_9);

                    break;
                // SetFocus can run before positioning here because none of these labels is
                // rebuilt.
                case MenuType.EvolutionMenu:

                    SetFocus();

                    healthText.Position = new SFML.System.Vector2f(4, 8);
                    damageText.Position = new SFML.System.Vector2f(4, 28);
                    movementText.Position = new SFML.System.Vector2f(4, 48);
                    rangeText.Position = new SFML.System.Vector2f(4, 68);
                    defenseText.Position = new SFML.System.Vector2f(4, 88);

                    DrawManager.Instance.AddToLayer(healthText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(damageText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(movementText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(rangeText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(defenseText, DrawManager.DrawLayer.Layer_9);
                    break;
                // Header at the top with Yes and No indented beneath it. The same yesText and
                // noText objects serve both confirmation menus.
                case MenuType.ConfirmationStartMenu:
                    SetFocus();
                    confirmReturnToStartText.Position = new SFML.System.Vector2f(4, 8);
                    yesText.Position = new SFML.System.Vector2f(18, 28);
                    noText.Position = new SFML.System.Vector2f(18, 48);

                    DrawManager.Instance.AddToLayer(confirmReturnToStartText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(yesText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(noText, DrawManager.DrawLayer.Layer_9);
                    break;
                // Same layout as the start-menu confirmation, with the end-turn header instead.
                case MenuType.ConfirmationTurnEnd:
                    SetFocus();
                    confirmEndTurnText.Position = new SFML.System.Vector2f(4, 8);
                    yesText.Position = new SFML.System.Vector2f(18, 28);
                    noText.Position = new SFML.System.Vector2f(18, 48);

                    DrawManager.Instance.AddToLayer(confirmEndTurnText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(yesText, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(noText, DrawManager.DrawLayer.Layer_9);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each call builds a new Text and drops the previous one. The label reads "Place" while
        /// the selected unit's pickedUp is true and "Pick Up" otherwise.
        /// </summary>
        private void GetPickUpText()
        {
            if(Cursor.selectedEntity.pickedUp)
            {
                pickUpText = new Text("Place", AssetManager.Instance.fontDict[FontKey.Arial], 16);
            }
            else
            {
                pickUpText = new Text("Pick Up", AssetManager.Instance.fontDict[FontKey.Arial], 16);
            }
        }
    }
}
