/*
 * Runs the game's front-end screens as one shared object: the title menu, the multiplayer lobby
 * where players join and pick commanders or a mode, the controls and credits pages, and the
 * local-multiplayer victory screen. Each frame, Update reads one-shot presses through InputManager
 * and turns them into selection moves, activations or commander/mode cycling. Draw then picks a
 * screen from Settings.gState first and from menuInUse second. Screen state is split between this
 * object (menuInUse, selectedItem, the four commanders) and the static Settings fields (gState,
 * gMode, pCount, control), which other systems also read. Initialize must run before Update or
 * Draw, and SetBaseGame before any game is started from the menu.
 */
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.Loop;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Game
{
    /// <summary>
    /// Menu controller reached through the lazily created Instance property; all menu state lives
    /// on that one object.
    /// </summary>
    class StartMenu
    {
        /// <summary>
        /// Backing field for the singleton, filled on the first read of Instance.
        /// </summary>
        private static StartMenu instance;
        /// <summary>
        /// Creates the menu on first access, which also runs the field initializers below, so the
        /// Arial font must already be in AssetManager.Instance.fontDict at that moment.
        /// </summary>
        public static StartMenu Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StartMenu();
                }
                return instance;
            }
        }

        /// <summary>
        /// Set by Initialize; Draw and Selected_Exit use its Window, so both fail until Initialize
        /// has run.
        /// </summary>
        GameLoop gameLoop;
        /// <summary>
        /// Receives InitializeCampaign or InitializeMultiplayer when a game starts; stays null
        /// until SetBaseGame is called.
        /// </summary>
        BaseGame baseGame;

        #region Texts

        /// <summary>
        /// Text objects built once and repositioned in Initialize and Draw; Draw moves some of them
        /// between screens, so their positions are shared state.
        /// </summary>
        Text titelText = new Text("Call of the Battlefield", 
            AssetManager.Instance.fontDict[FontKey.Arial], 84);
        Text joinText = new Text("Press A to Join", 
            AssetManager.Instance.fontDict[FontKey.Arial], 84);

        Text victoryText = new Text("Victory",
           AssetManager.Instance.fontDict[FontKey.Arial], 84);

        RectangleShape box = new RectangleShape(new Vector2f(192, 280));

        Text startText = new Text("Start Game", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text startMultiplayerText = new Text("Start Multiplayer", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text multiplayerModeText = new Text("Multiplayer Mode", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text controlsText = new Text("Controls", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text creditsText = new Text("Credits", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text exitText = new Text("Exit", 
            AssetManager.Instance.fontDict[FontKey.Arial], 64);
        Text returnText = new Text("Press A to return to the Title Menu",
            AssetManager.Instance.fontDict[FontKey.Arial], 32);

        #endregion

        /// <summary>
        /// Highlighted entry. It starts on Start_Multiplayer because that is the top entry drawn on
        /// the title menu.
        /// </summary>
        internal MenuItem selectedItem = MenuItem.Start_Multiplayer;

        /// <summary>
        /// Decides which item graph MoveUp and MoveDown follow. Idle blocks vertical movement while
        /// the controls or credits page is shown.
        /// </summary>
        internal MenuType menuInUse = MenuType.TitelMenu;

        /// <summary>
        /// Commanders chosen in the lobby for players one to four. Selected_Start_Multiplayer seeds
        /// them, MoveLeft and MoveRight cycle them, and Selected_Start_Game passes them on to
        /// ArmyManager.
        /// </summary>
        ArmyManager.Commander player1Commander;
        ArmyManager.Commander player2Commander;
        ArmyManager.Commander player3Commander;
        ArmyManager.Commander player4Commander;

        #region ArmyManager.Commander Bools
        /// <summary>
        /// Horizontal presses are kept as fields rather than locals because MoveLeft and MoveRight
        /// need to know which of the four players pressed, while up, down and select are only read
        /// for player one.
        /// </summary>
        bool left;
        bool left2;
        bool left3;
        bool left4;
        bool right;
        bool right2;
        bool right3;
        bool right4;
        #endregion

        /// <summary>
        /// Idle means no entry is highlighted: SetFocus colours nothing red and SelectItem ignores
        /// it.
        /// </summary>
        internal enum MenuItem
        {
            Start_Game,
            Start_Multiplayer,
            MultiplayerMode,
            Controls,
            Credits,
            Exit,
            Idle,
        }

        /// <summary>
        /// Idle is used while the controls or credits page is open, so that Update skips up and
        /// down.
        /// </summary>
        public enum MenuType
        {
            TitelMenu,
            MultiplayerMenu,
            Idle
        }

        /// <summary>
        /// Stores the loop and lays out the static texts. The title, join and victory headings
        /// share (4,0) because they are never drawn on the same screen.
        /// </summary>
        public void Initialize(GameLoop loop)
        {
            gameLoop = loop;

            // Startmenu
            titelText.Position = new Vector2f(4, 0);
            // The rows below are 80 pixels apart, from 120 down to 440, matching the 64-point
            // entry text.
            joinText.Position = new Vector2f(4, 0);

            victoryText.Position = new Vector2f(4, 0);

            box.Position = new Vector2f(4, 100);

            startText.Position = new Vector2f(4, 120);
            startMultiplayerText.Position = new Vector2f(4, 200);
            controlsText.Position = new Vector2f(4, 280);
            creditsText.Position = new Vector2f(4, 360);
            exitText.Position = new Vector2f(4, 440);

            returnText.Position = new Vector2f(4, 440);

            // Hands the window to InputManager so it can read input; this must precede the first
            // Update.
            InputManager.Instance.Init(loop.Window);
        }
        /// <summary>
        /// Must be called before the player selects Start Game, otherwise Selected_Start_Game
        /// dereferences a null baseGame.
        /// </summary>
        public void SetBaseGame(BaseGame game)
        {
            baseGame = game;
        }

        /// <summary>
        /// Per-frame input step. It samples every action first, then advances InputManager, then
        /// applies vertical movement, selection and horizontal cycling in that order.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Move Up Bool
            bool up = InputHandling("up");

            // Move Down Bool
            bool down = InputHandling("down");

            // Move Left Bool
            left = InputHandling("left");
            left2 = InputHandling("left2");
            left3 = InputHandling("left3");
            left4 = InputHandling("left4");

            // Move Right Bool
            right = InputHandling("right");
            right2 = InputHandling("right2");
            right3 = InputHandling("right3");
            right4 = InputHandling("right4");

            // Select Bool
            bool select = InputHandling("select");

            // Every press has already been sampled for this frame before
            // InputManager.Instance.Update runs; keep the reads above this call.
            InputManager.Instance.Update();

            // Because && binds tighter than ||, this reads as (two to four players joined and in
            // the lobby) or on the title menu. For example, one player in the lobby cannot move up
            // or down, and the Idle menu type never moves.
            if ((Settings.pCount == Settings.PlayerCount.Two 
                || Settings.pCount == Settings.PlayerCount.Three 
                || Settings.pCount == Settings.PlayerCount.Four) && menuInUse == MenuType.MultiplayerMenu
                || menuInUse == MenuType.TitelMenu)
            {
                if (up) MoveUp();
                if (down) MoveDown();
            }

            // Select is applied before left/right, so if one frame both opens the lobby and
            // presses left, the cycling acts on the freshly reset commanders.
            if (select) SelectItem();

            // Any player's press triggers the method once; MoveLeft then checks each flag
            // separately, so several players can cycle in the same frame.
            if (left || left2 || left3 || left4) MoveLeft();
            if (right || right2 || right3 || right4) MoveRight();
        }

        /// <summary>
        /// Maps an action name to a single press for the current control scheme. An unknown name,
        /// or a Settings.control value other than Keyboard or Controller, yields false.
        /// </summary>
        bool InputHandling(string toHandle)
        {
            bool input = false;

            // The names must match exactly what Update passes; a typo silently returns false
            // instead of failing.
            switch (toHandle)
            {
                case "up":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            input = InputManager.Instance.GetKeyDown(Settings.MovementUp_Keyboard);
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDown(Settings.MovementUp_Controller);
                            break;
                    }
                    break;

                case "down":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            input = InputManager.Instance.GetKeyDown(Settings.MovementDown_Keyboard);
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDown(Settings.MovementDown_Controller);
                            break;
                    }
                    break;
                case "left":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            input = InputManager.Instance.GetKeyDown(Settings.MovementLeft_Keyboard);
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDown(Settings.MovementLeft_Controller);
                            break;
                    }
                    break;
                // Players two to four exist only on controllers: with the keyboard scheme these
                // cases leave input false, so only player one can cycle a commander.
                case "left2":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer2(Settings.MovementLeft_Controller);
                            break;
                    }

                    break;
                case "left3":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer3(Settings.MovementLeft_Controller);
                            break;
                    }
                    break;
                case "left4":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer4(Settings.MovementLeft_Controller);
                            break;
                    }
                    break;

                case "right":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            input = InputManager.Instance.GetKeyDown(Settings.MovementRight_Keyboard);
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDown(Settings.MovementRight_Controller);
                            break;
                    }
                    break;
                case "right2":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer2(Settings.MovementRight_Controller);
                            break;
                    }
                    break;
                case "right3":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer3(Settings.MovementRight_Controller);
                            break;
                    }
                    break;
                case "right4":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDownPlayer4(Settings.MovementRight_Controller);
                            break;
                    }
                    break;

                case "select":
                    switch (Settings.control)
                    {
                        case Settings.Controls.Keyboard:
                            input = InputManager.Instance.GetKeyDown(Settings.Select_Keyboard);
                            break;
                        case Settings.Controls.Controller:
                            input = InputManager.Instance.GetButtonDown(Settings.Select_Controller);
                            break;
                    }
                    break;
            }
            // Defaults to false, so every path that sets nothing reports no press.
            return input;
        }

        /// <summary>
        /// Moves the highlight one row up on the current menu, wrapping from the top row to the
        /// bottom one.
        /// </summary>
        void MoveUp()
        {
            switch (menuInUse)
            {
                // Title rows from top to bottom are Start_Multiplayer, Controls, Credits and Exit.
                // Up from Start_Multiplayer wraps to Exit, and Start_Game is also sent to Exit.
                case MenuType.TitelMenu:
                    {
                        switch (selectedItem)
                        {
                            case MenuItem.Start_Game:
                                selectedItem = MenuItem.Exit;
                                break;
                            case MenuItem.Start_Multiplayer:
                                selectedItem = MenuItem.Exit;
                                break;
                            case MenuItem.Controls:
                                selectedItem = MenuItem.Start_Multiplayer;
                                break;
                            case MenuItem.Credits:
                                selectedItem = MenuItem.Controls;
                                break;
                            case MenuItem.Exit:
                                selectedItem = MenuItem.Credits;
                                break;
                        }
                    }
                    break;
                // Lobby rows from top to bottom are Exit (y 120), MultiplayerMode (200) and
                // Start_Game (280). Title-only items are left unchanged here.
                case MenuType.MultiplayerMenu:
                    {
                        switch (selectedItem)
                        {
                            // Coming from Idle, with no row highlighted after entering the lobby,
                            // the first up press lands on the bottom row.
                            case MenuItem.Idle:
                                if (Settings.pCount == Settings.PlayerCount.Two 
                                    || Settings.pCount == Settings.PlayerCount.Three 
                                    || Settings.pCount == Settings.PlayerCount.Four)
                                {
                                    selectedItem = MenuItem.Start_Game;
                                }
                                else
                                {
                                    selectedItem = MenuItem.MultiplayerMode;
                                }
                                break; // finished
                            // Up from the top row wraps to the bottom: Start_Game when two or more
                            // players have joined, otherwise MultiplayerMode.
                            case MenuItem.Exit:
                                if (Settings.pCount == Settings.PlayerCount.Two 
                                    || Settings.pCount == Settings.PlayerCount.Three 
                                    || Settings.pCount == Settings.PlayerCount.Four)
                                {
                                    selectedItem = MenuItem.Start_Game;
                                }
                                else
                                {
                                    selectedItem = MenuItem.MultiplayerMode;
                                }
                                break; // finished
                            case MenuItem.MultiplayerMode:
                                selectedItem = MenuItem.Exit;
                                break; // finished
                            case MenuItem.Start_Game:
                                selectedItem = MenuItem.MultiplayerMode;
                                break; // finished
                            case MenuItem.Start_Multiplayer:
                                break;
                            case MenuItem.Controls:
                                break;
                            case MenuItem.Credits:
                                break;
                        }
                    }
                    break;
            }           
        }
        /// <summary>
        /// Mirror of MoveUp: moves one row down and wraps from the bottom row to the top.
        /// </summary>
        void MoveDown()
        {
            switch (menuInUse)
            {
                // Down cycles Start_Multiplayer → Controls → Credits → Exit → Start_Multiplayer;
                // Start_Game also falls into that loop at Start_Multiplayer.
                case MenuType.TitelMenu:
                    {
                        switch (this.selectedItem)
                        {
                            case MenuItem.Start_Game:
                                selectedItem = MenuItem.Start_Multiplayer;
                                break;
                            case MenuItem.Start_Multiplayer:
                                selectedItem = MenuItem.Controls;
                                break;
                            case MenuItem.Controls:
                                selectedItem = MenuItem.Credits;
                                break;
                            case MenuItem.Credits:
                                selectedItem = MenuItem.Exit;
                                break;
                            // Wraps to the top title row rather than Start_Game, which the title
                            // screen does not draw.
                            case MenuItem.Exit:
                                selectedItem = MenuItem.Start_Multiplayer;
                                break;
                        }
                    }
                    break;
                // In the lobby, down from Idle lands on the top row, Exit.
                case MenuType.MultiplayerMenu:
                    {
                        switch (selectedItem)
                        {
                            case MenuItem.Idle:
                                selectedItem = MenuItem.Exit;
                                break; // finished
                            case MenuItem.Exit:
                                selectedItem = MenuItem.MultiplayerMode;
                                break; // finished
                            case MenuItem.MultiplayerMode:
                                // Start_Game is only reachable with two to four players; otherwise
                                // down wraps straight to Exit.
                                if (Settings.pCount == Settings.PlayerCount.Two 
                                    || Settings.pCount == Settings.PlayerCount.Three 
                                    || Settings.pCount == Settings.PlayerCount.Four)
                                {
                                    selectedItem = MenuItem.Start_Game;
                                }
                                else
                                {
                                    selectedItem = MenuItem.Exit;
                                }
                                break; // finished
                            case MenuItem.Start_Game:
                                selectedItem = MenuItem.Exit;
                                break; // finished
                            case MenuItem.Start_Multiplayer:
                                break;
                            case MenuItem.Controls:
                                break;
                            case MenuItem.Credits:
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Cycles commanders backwards (Cody → Zack → Sarah → Lilly → Cody) for each player whose
        /// left flag is set. Any other commander value, such as Evolution, is left as it is.
        /// </summary>
        void MoveLeft()
        {
            if (left) // left
            {
                // Player one's left doubles as the mode toggle when the MultiplayerMode row is
                // highlighted, so player one's commander cannot change while that row is selected.
                if (selectedItem != MenuItem.MultiplayerMode)
                {
                    switch (player1Commander)
                    {
                        case ArmyManager.Commander.Cody:
                            player1Commander = ArmyManager.Commander.Zack;
                            break;
                        case ArmyManager.Commander.Lilly:
                            player1Commander = ArmyManager.Commander.Cody;
                            break;
                        case ArmyManager.Commander.Sarah:
                            player1Commander = ArmyManager.Commander.Lilly;
                            break;
                        case ArmyManager.Commander.Zack:
                            player1Commander = ArmyManager.Commander.Sarah;
                            break;
                    }
                }
                else
                {
                    // Toggles between ArmyWar and Evolution only; any other mode, for example
                    // FreeForAll, stays unchanged.
                    switch (Settings.gMode)
                    {
                        case Settings.MultiplayerMode.ArmyWar:
                            Settings.gMode = Settings.MultiplayerMode.Evolution;
                            break;
                        case Settings.MultiplayerMode.Evolution:
                            Settings.gMode = Settings.MultiplayerMode.ArmyWar;
                            break;
                    }
                }
            }

            // Players two to four always cycle their commander, whatever row is highlighted.
            if (left2) // left
            {
                switch (player2Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player2Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player2Commander = ArmyManager.Commander.Cody;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player2Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Zack:
                        player2Commander = ArmyManager.Commander.Sarah;
                        break;
                }
            }

            if (left3) // left
            {
                switch (player3Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player3Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player3Commander = ArmyManager.Commander.Cody;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player3Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Zack:
                        player3Commander = ArmyManager.Commander.Sarah;
                        break;
                }
            }

            if (left4) // left
            {
                switch (player4Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player4Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player4Commander = ArmyManager.Commander.Cody;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player4Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Zack:
                        player4Commander = ArmyManager.Commander.Sarah;
                        break;
                }
            }
        }
        /// <summary>
        /// Forward cycle Cody → Lilly → Sarah → Zack → Cody, the exact reverse of MoveLeft; the two
        /// must stay inverse so that left then right returns the same commander.
        /// </summary>
        void MoveRight()
        {
            if (right) // right
            {
                if (selectedItem != MenuItem.MultiplayerMode)
                {
                    switch (player1Commander)
                    {
                        case ArmyManager.Commander.Cody:
                            player1Commander = ArmyManager.Commander.Lilly;
                            break;
                        case ArmyManager.Commander.Lilly:
                            player1Commander = ArmyManager.Commander.Sarah;
                            break;
                        case ArmyManager.Commander.Sarah:
                            player1Commander = ArmyManager.Commander.Zack;
                            break;
                        case ArmyManager.Commander.Zack:
                            player1Commander = ArmyManager.Commander.Cody;
                            break;
                    }
                }
                else
                {
                    // With only two modes in the toggle, right has the same effect as left.
                    switch (Settings.gMode)
                    {
                        case Settings.MultiplayerMode.ArmyWar:
                            Settings.gMode = Settings.MultiplayerMode.Evolution;
                            break;
                        case Settings.MultiplayerMode.Evolution:
                            Settings.gMode = Settings.MultiplayerMode.ArmyWar;
                            break;
                    }
                }
            }

            if (right2) // right
            {
                switch (player2Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player2Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player2Commander = ArmyManager.Commander.Sarah;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player2Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Zack:
                        player2Commander = ArmyManager.Commander.Cody;
                        break;
                }
            }

            if (right3) // right
            {
                switch (player3Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player3Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player3Commander = ArmyManager.Commander.Sarah;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player3Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Zack:
                        player3Commander = ArmyManager.Commander.Cody;
                        break;
                }
            }

            if (right4) // right
            {
                switch (player4Commander)
                {
                    case ArmyManager.Commander.Cody:
                        player4Commander = ArmyManager.Commander.Lilly;
                        break;
                    case ArmyManager.Commander.Lilly:
                        player4Commander = ArmyManager.Commander.Sarah;
                        break;
                    case ArmyManager.Commander.Sarah:
                        player4Commander = ArmyManager.Commander.Zack;
                        break;
                    case ArmyManager.Commander.Zack:
                        player4Commander = ArmyManager.Commander.Cody;
                        break;
                }
            }
        }
        /// <summary>
        /// Paints every entry white, then the selected one red. Idle leaves all entries white. It
        /// must run after any entry Text is replaced, since a new Text does not carry the old
        /// colour.
        /// </summary>
        void SetFocus()
        {
            // unmark every text
            startText.FillColor = Color.White;
            startMultiplayerText.FillColor = Color.White;
            multiplayerModeText.FillColor = Color.White;
            controlsText.FillColor = Color.White;
            creditsText.FillColor = Color.White;
            exitText.FillColor = Color.White;

            // mark the active text
            switch (selectedItem)
            {
                case MenuItem.Start_Game:
                    startText.FillColor = Color.Red;
                    break;
                case MenuItem.Start_Multiplayer:
                    startMultiplayerText.FillColor = Color.Red;
                    break;
                case MenuItem.MultiplayerMode:
                    multiplayerModeText.FillColor = Color.Red;
                    break;
                case MenuItem.Controls:
                    controlsText.FillColor = Color.Red;
                    break;
                case MenuItem.Credits:
                    creditsText.FillColor = Color.Red;
                    break;
                case MenuItem.Exit:
                    exitText.FillColor = Color.Red;
                    break;
            }
        }
        /// <summary>
        /// Dispatches the highlighted entry. MultiplayerMode and Idle have no action, so pressing
        /// select on them does nothing.
        /// </summary>
        void SelectItem()
        {
            switch (selectedItem)
            {
                case MenuItem.Start_Game:
                    Selected_Start_Game();
                    break;
                case MenuItem.Start_Multiplayer:
                    Selected_Start_Multiplayer();
                    break;
                case MenuItem.Controls:
                    Selected_Controls();
                    break;
                case MenuItem.Credits:
                    Selected_Credits();
                    break;
                case MenuItem.Exit:
                    Selected_Exit();
                    break;
            }
        }

        /// <summary>
        /// The same entry starts the campaign from the title menu or a local match from the lobby.
        /// With menuInUse Idle it does nothing.
        /// </summary>
        void Selected_Start_Game()
        {
            if (menuInUse == MenuType.TitelMenu)
            {
                // Start Campaign
                Settings.gState = Settings.Gamestate.Campaign;

                baseGame.InitializeCampaign();
            }
            else if (menuInUse == MenuType.MultiplayerMenu)
            {
                Settings.gState = Settings.Gamestate.Local_Multiplayer;
                // In Evolution, all four slots are overwritten with the Evolution commander before
                // ArmyManager.Init, so lobby picks are ignored. EvolutionPointManager is
                // initialised before the armies are built.
                if (Settings.gMode == Settings.MultiplayerMode.Evolution)
                {
                    player1Commander = ArmyManager.Commander.Evolution;
                    player2Commander = ArmyManager.Commander.Evolution;
                    player3Commander = ArmyManager.Commander.Evolution;
                    player4Commander = ArmyManager.Commander.Evolution;
                    EvolutionPointManager.Instance.Init();
                }

                // All four commanders are passed even when fewer players joined.
                ArmyManager.Instance.Init(player1Commander, player2Commander, player3Commander, player4Commander);
                baseGame.InitializeMultiplayer();
            }
        }
        /// <summary>
        /// Enters the lobby. Setting gState to Joinmenu also keeps Selected_Exit from closing the
        /// window when Exit is chosen there.
        /// </summary>
        void Selected_Start_Multiplayer()
        {
            menuInUse = MenuType.MultiplayerMenu;
            Settings.gState = Settings.Gamestate.Joinmenu;
            // Clears the joystick assignments so players join afresh for this lobby.
            InputManager.Instance.ResetJoystickID();

            // texts
            selectedItem = MenuItem.Idle;

            // commanders
            player1Commander = ArmyManager.Commander.Cody;
            // Gives each slot a distinct default commander. Left and right cycle from these
            // values.
            player2Commander = ArmyManager.Commander.Lilly;
            player3Commander = ArmyManager.Commander.Sarah;
            player4Commander = ArmyManager.Commander.Zack;
        }
        /// <summary>
        /// Opens the controls page. With menuInUse Idle, Update ignores up/down, and with
        /// selectedItem Exit, the next select goes to Selected_Exit and returns to the title.
        /// </summary>
        void Selected_Controls()
        {
            // Settings
            Settings.gState = Settings.Gamestate.Controls;

            // Exit is the only item whose action leads back; any other item here would either
            // start something or do nothing.
            selectedItem = MenuItem.Exit;
            menuInUse = MenuType.Idle;
        }
        /// <summary>
        /// Same pattern as Selected_Controls, for the credits page.
        /// </summary>
        void Selected_Credits()
        {
            // Settings
            Settings.gState = Settings.Gamestate.Credits;

            selectedItem = MenuItem.Exit;
            menuInUse = MenuType.Idle;
        }
        /// <summary>
        /// Handles Exit and the return action on every screen. The branches are tested in order,
        /// and the first match wins.
        /// </summary>
        void Selected_Exit()
        {
            // On the title menu gState is Startmenu, so Exit closes the window. The other screens
            // all set a different gState first, which is why they reach the later branches.
            if (Settings.gState == Settings.Gamestate.Startmenu)
            {
                // Exit the Game
                gameLoop.Window.Close();
            }
            else if (menuInUse == MenuType.MultiplayerMenu)
            {
                // Leaving the lobby also resets joystick 1 in addition to the join IDs, then
                // highlights Start_Multiplayer so the cursor lands on the entry that opened the
                // lobby.
                Settings.gState = Settings.Gamestate.Startmenu;
                InputManager.Instance.ResetJoystickID();
                InputManager.Instance.ResetJoystick1();
                menuInUse = MenuType.TitelMenu;
                selectedItem = MenuItem.Start_Multiplayer;
            }
            else if (Settings.gState == Settings.Gamestate.Local_Multiplayer_Victory)
            {
                // menuInUse is left as it was, so after a victory the view returns to whichever
                // menu type was last active.
                Settings.gState = Settings.Gamestate.Startmenu;
                selectedItem = MenuItem.Start_Game;
            }
            else if (Settings.gState == Settings.Gamestate.Credits)
            {
                // Returns to the title with Credits highlighted, the entry that opened this page.
                Settings.gState = Settings.Gamestate.Startmenu;
                selectedItem = MenuItem.Credits;
                menuInUse = MenuType.TitelMenu;
            }
            else if (Settings.gState == Settings.Gamestate.Controls)
            {
                Settings.gState = Settings.Gamestate.Startmenu;
                selectedItem = MenuItem.Controls;
                menuInUse = MenuType.TitelMenu;
            }
        }

        /// <summary>
        /// Redraws the whole current screen each frame; the victory, credits and controls pages
        /// take priority over menuInUse.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            // Clears to black first, since every branch only draws on top.
            gameLoop.Window.Clear(Color.Black);

            // Victory screen. Its text is built from WinConditions.Instance.winnerIs, so that
            // value must be set before gState switches here.
            if (Settings.gState == Settings.Gamestate.Local_Multiplayer_Victory)
            {

                SetFocus();
                // Rebuilt every frame, so a change of winner shows up immediately.
                Text playerText = new Text("Player " + WinConditions.Instance.winnerIs.ToString() + " won the Match",
                    AssetManager.Instance.fontDict[FontKey.Arial], 64);
                playerText.Position = new Vector2f(4, 280);

                gameLoop.Window.Draw(victoryText);
                gameLoop.Window.Draw(playerText);
                gameLoop.Window.Draw(returnText);
                
            }
            else if (Settings.gState == Settings.Gamestate.Credits)
            {
                // The credits lines are built fresh each frame with 60-pixel spacing from y 140 to
                // 320.
                Text creditText = new Text("Credits",
                    AssetManager.Instance.fontDict[FontKey.Arial], 64);
                Text credited = new Text("This Project was created by Jordan Example",
                    AssetManager.Instance.fontDict[FontKey.Arial], 30);
                Text credited2 = new Text("This Project as MMP1",
                    AssetManager.Instance.fontDict[FontKey.Arial], 30);
                Text credited3 = new Text("Example University",
                    AssetManager.Instance.fontDict[FontKey.Arial], 30);
                Text credited4 = new Text("B-MultiMediaTechnology Summer Semester 2022",
                    AssetManager.Instance.fontDict[FontKey.Arial], 30);

                creditText.Position = new Vector2f(4, 8);
                credited.Position = new Vector2f(4, 140);
                credited2.Position = new Vector2f(4, 200);
                credited3.Position = new Vector2f(4, 260);
                credited4.Position = new Vector2f(4, 320);

                gameLoop.Window.Draw(creditText);
                gameLoop.Window.Draw(credited);
                gameLoop.Window.Draw(credited2);
                gameLoop.Window.Draw(credited3);
                gameLoop.Window.Draw(credited4);
                gameLoop.Window.Draw(returnText);
               
            }
            else if (Settings.gState == Settings.Gamestate.Controls)
            {
                // Controls page: a title plus a controller diagram taken from the ControlsXBox
                // texture.
                Text controlText = new Text("Controls",
                   AssetManager.Instance.fontDict[FontKey.Arial], 64);
                controlText.Position = new Vector2f(4, 0);

                Sprite controls = new Sprite(AssetManager.Instance.textureDict[TextureKey.ControlsXBox]);
                // Scales the texture's default (1,1) size down to 37.5 percent in both axes.
                controls.Scale *= 0.375f;
                controls.Position = new Vector2f(40, 40);

                // returnText is a shared field, so this 480 position remains after leaving the
                // page, and the credits and victory screens keep drawing it at 480 until
                // Initialize runs again.
                returnText.Position = new Vector2f(4, 480);

                gameLoop.Window.Draw(controlText);
                gameLoop.Window.Draw(controls);
                gameLoop.Window.Draw(returnText);
            }
            else
            {
                // Plain menus, chosen by menuInUse; Idle draws nothing beyond the cleared
                // background.
                switch (menuInUse)
                {
                    case MenuType.TitelMenu:
                        SetFocus();

                        // Restores the title positions, because the lobby moves exitText to 120
                        // and startText to 280 on these same objects.
                        exitText.Position = new Vector2f(4, 440);
                        startText.Position = new Vector2f(4, 120);

                        gameLoop.Window.Draw(titelText);

                        gameLoop.Window.Draw(startMultiplayerText);
                        gameLoop.Window.Draw(controlsText);
                        gameLoop.Window.Draw(creditsText);
                        gameLoop.Window.Draw(exitText);
                        break;
                    case MenuType.MultiplayerMenu:
                        // Replaces multiplayerModeText with a label for the current mode before
                        // SetFocus, so the new object receives the highlight colour.
                        GetMultiplayerModeText();
                        SetFocus();

                        Text currentlyJoinedText = new Text("Currently Joined", 
                            AssetManager.Instance.fontDict[FontKey.Arial], 64);
                        // Starts as an empty Text, so a PlayerCount value not listed below draws
                        // nothing visible.
                        Text playerCountText = new Text();

                        #region Player Texts
                        Text portText1 = new Text("Player 1", 
                            AssetManager.Instance.fontDict[FontKey.Arial], 40);
                        Text portText2 = new Text("Player 2", 
                            AssetManager.Instance.fontDict[FontKey.Arial], 40);
                        Text portText3 = new Text("Player 3", 
                            AssetManager.Instance.fontDict[FontKey.Arial], 40);
                        Text portText4 = new Text("Player 4", 
                            AssetManager.Instance.fontDict[FontKey.Arial], 40);

                        Text player1Text = new Text(GetCommanderString(player1Commander), 
                            AssetManager.Instance.fontDict[FontKey.Arial], 30);
                        Text player2Text = new Text(GetCommanderString(player2Commander), 
                            AssetManager.Instance.fontDict[FontKey.Arial], 30);
                        Text player3Text = new Text(GetCommanderString(player3Commander), 
                            AssetManager.Instance.fontDict[FontKey.Arial], 30);
                        Text player4Text = new Text(GetCommanderString(player4Commander),
                            AssetManager.Instance.fontDict[FontKey.Arial], 30);

                        portText1.Position = new Vector2f(500, 280);
                        player1Text.Position = new Vector2f(500, 320);
                        portText2.Position = new Vector2f(500, 380);
                        player2Text.Position = new Vector2f(500, 420);
                        portText3.Position = new Vector2f(500, 460);
                        player3Text.Position = new Vector2f(500, 500);
                        portText4.Position = new Vector2f(500, 540);
                        player4Text.Position = new Vector2f(500, 580);
                        #endregion

                        // Shows the join count, and in ArmyWar the slot label and commander for
                        // each joined player. Commander names are hidden in Evolution, where
                        // Selected_Start_Game overrides them.
                        switch (Settings.pCount)
                        {
                            case Settings.PlayerCount.Zero:
                                playerCountText = new Text("0 Player",
                                    AssetManager.Instance.fontDict[FontKey.Arial], 48);
                                break;
                            case Settings.PlayerCount.One:
                                playerCountText = new Text("1 Player",
                                    AssetManager.Instance.fontDict[FontKey.Arial], 48);
                                // A lone player is pinned to Exit every frame: with up/down
                                // blocked for one player, select can only leave the lobby.
                                selectedItem = MenuItem.Exit;
                                if (Settings.gMode == Settings.MultiplayerMode.ArmyWar)
                                {
                                    gameLoop.Window.Draw(portText1);
                                    gameLoop.Window.Draw(player1Text);
                                }
                                break;
                            case Settings.PlayerCount.Two:
                                playerCountText = new Text("2 Players", 
                                    AssetManager.Instance.fontDict[FontKey.Arial], 48);
                                if (Settings.gMode == Settings.MultiplayerMode.ArmyWar)
                                {
                                    gameLoop.Window.Draw(portText1);
                                    gameLoop.Window.Draw(player1Text);
                                    gameLoop.Window.Draw(portText2);
                                    gameLoop.Window.Draw(player2Text);
                                }
                                break;
                            case Settings.PlayerCount.Three:
                                playerCountText = new Text("3 Players", 
                                    AssetManager.Instance.fontDict[FontKey.Arial], 48);
                                if (Settings.gMode == Settings.MultiplayerMode.ArmyWar)
                                {
                                    gameLoop.Window.Draw(portText1);
                                    gameLoop.Window.Draw(player1Text);
                                    gameLoop.Window.Draw(portText2);
                                    gameLoop.Window.Draw(player2Text);
                                    gameLoop.Window.Draw(portText3);
                                    gameLoop.Window.Draw(player3Text);
                                }
                                break;
                            case Settings.PlayerCount.Four:
                                playerCountText = new Text("4 Players", 
                                    AssetManager.Instance.fontDict[FontKey.Arial], 48);
                                if (Settings.gMode == Settings.MultiplayerMode.ArmyWar)
                                {
                                    gameLoop.Window.Draw(portText1);
                                    gameLoop.Window.Draw(player1Text);
                                    gameLoop.Window.Draw(portText2);
                                    gameLoop.Window.Draw(player2Text);
                                    gameLoop.Window.Draw(portText3);
                                    gameLoop.Window.Draw(player3Text);
                                    gameLoop.Window.Draw(portText4);
                                    gameLoop.Window.Draw(player4Text);
                                }
                                break;
                        }

                        // Right-hand column at x 500: heading at 120, count at 200, and player
                        // slots from 280 in 100-pixel pairs (label, then name 40 pixels lower).
                        playerCountText.Position = new Vector2f(500, 200);
                        currentlyJoinedText.Position = new Vector2f(500, 120);

                        // Lobby layout in the left column, top to bottom: Exit, mode label, Start.
                        // This order matches the MoveUp and MoveDown graph for MultiplayerMenu.
                        exitText.Position = new Vector2f(4, 120);
                        multiplayerModeText.Position = new Vector2f(4, 200);
                        startText.Position = new Vector2f(4, 280);
                        


                        // joinText sits at (4,0) where the title text sits on the title menu.
                        gameLoop.Window.Draw(joinText);

                        gameLoop.Window.Draw(exitText);
                        gameLoop.Window.Draw(multiplayerModeText);
                        gameLoop.Window.Draw(startText);

                        gameLoop.Window.Draw(currentlyJoinedText);
                        gameLoop.Window.Draw(playerCountText);
                        break;
                }
            }
        }

        /// <summary>
        /// Swaps in a new Text for the current mode; for any mode not listed, the previous Text
        /// stays in place.
        /// </summary>
        void GetMultiplayerModeText()
        {
            switch (Settings.gMode)
            {
                case Settings.MultiplayerMode.ArmyWar:
                    multiplayerModeText = new Text("Army War",
                        AssetManager.Instance.fontDict[FontKey.Arial], 64);
                    break;
                case Settings.MultiplayerMode.Evolution:
                    multiplayerModeText = new Text("Evolution",
                        AssetManager.Instance.fontDict[FontKey.Arial], 64);
                    break;
                // FreeForAll has a label here even though the left/right toggle only switches
                // between ArmyWar and Evolution.
                case Settings.MultiplayerMode.FreeForAll:
                    multiplayerModeText = new Text("Free For All",
                        AssetManager.Instance.fontDict[FontKey.Arial], 64);
                    break;
            }
        }

        /// <summary>
        /// Display name for a commander slot; used only for the ArmyWar lobby labels.
        /// </summary>
        string GetCommanderString(ArmyManager.Commander com)
        {
            switch (com)
            {
                case ArmyManager.Commander.Cody:
                        return "Commander Cody";
                case ArmyManager.Commander.Lilly:
                        return "Commander Lilly";
                case ArmyManager.Commander.Sarah:
                        return "Commander Sarah";
                case ArmyManager.Commander.Zack:
                        return "Commander Zack";
            }
            // Reached for any commander without a name case, such as Evolution.
            return "default";
        }
    }
}
