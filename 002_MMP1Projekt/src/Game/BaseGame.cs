/*
 * Runs the game's frame loop on a window built from the default constants, and hands control to
 * StartMenu while neither a campaign nor a local match is active. Each mode initializer builds a
 * new GridMap and points the shared manager singletons at it, then places units: hard-coded ones
 * for the campaign, ArmyManager spawns for multiplayer. Update and Draw then route each frame to
 * either StartMenu or the game managers, depending on Settings.gState.
 */
using SFML;
using SFML.System;
using SFML.Window;
using SFML.Graphics;

using MMP1_Projekt.Core.Loop;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.AI;


namespace MMP1_Projekt.Game
{
    class BaseGame: GameLoop
    {
        public const uint DEFAULT_WINDOW_WIDTH = 1015;
        public const uint DEFAULT_WINDOW_HEIGHT = 624;
        public const string DEFAULT_WINDOW_TITEL = "Call of the Battlefield";
        public static Color DEFAULT_WINDOW_COLOR = Color.Black;
        /// <summary>
        /// Static and replaced by each initializer, so every manager holding the previous map must
        /// be pointed at the new one, as both initializers do.
        /// </summary>
        public static GridMap map; //Das Grid in dem Alles zum berechnen und zum rendern gespeichert ist.
        public BaseGame() : base(DEFAULT_WINDOW_WIDTH, DEFAULT_WINDOW_HEIGHT, DEFAULT_WINDOW_TITEL, DEFAULT_WINDOW_COLOR, false)
        {
           // Registers this instance with the StartMenu singleton when the game is constructed,
           // before any frame runs.
           StartMenu.Instance.SetBaseGame(this);
        }
        public override void LoadContent()
        {
            Settings.DefaultSetting();
            Settings.SettingUpAssetManager();
        }

        public void InitializeCampaign()
        {
           // The map must exist before the managers below receive it, or they would keep a
           // reference to the previous map or to null.
           map = new GridMap(
                17,
                13,
                48);

            Pathfinding.Instance.SetGridMap(map);
            TurnManager.Instance.Init(map);
            WinConditions.Instance.SetMap(map);
            DataMapManager.Instance.Init(Window, map);
            DrawManager.Instance.Init(this, map);

            // Places four fixed units: two owned by the player, one by the enemy and one neutral,
            // at positions taken from WorldPosition.worldPos.
            map.AddEntity(new BaseEntity(
            BaseEntity.Owner.Player,
            10f,
            5,
            10,
            1,
            TextureKey.BatBlue,
            WorldPosition.worldPos[0, 3], "3"));

           map.AddEntity(new BaseEntity(
           BaseEntity.Owner.Player,
           10f,
           5,
           2,
           1,
           TextureKey.BatBlue,
           WorldPosition.worldPos[8, 3], "3"));
            
            map.AddEntity(new BaseEntity(
            BaseEntity.Owner.Enemy,
            10f,
            5,
            5,
            1,
            TextureKey.BatRed,
            WorldPosition.worldPos[2, 4], "Test"));
            
            map.AddEntity(new BaseEntity(
            BaseEntity.Owner.Neutral,
            10f,
            5,
            5,
            1,
            TextureKey.BatViolet,
            WorldPosition.worldPos[3, 1], "Test"));

            // Called after the map and its entities are set up.
            Cursor.InitializeGrid(this);
        }

        public void InitializeMultiplayer()
        {
            map = new GridMap(
                 17,
                 13,
                 48);

            Pathfinding.Instance.SetGridMap(map);
            TurnManager.Instance.Init(map);
            WinConditions.Instance.SetMap(map);

            // Both modes initialise DrawManager; only the campaign also initialises
            // DataMapManager.
            DrawManager.Instance.Init(this, map);
            ArmyManager.Instance.Init(map);

            // ArmyManager receives the map first, so the spawned units go onto this new map.
            ArmyManager.Instance.SpawnEntities();

            Cursor.InitializeGrid(this);
        }

        public override void Update(GameTime gameTime)
        {
            // The menus and the victory screen are StartMenu's frames; the campaign and a match
            // are this class's.
            if (Settings.gState != Settings.Gamestate.Campaign && Settings.gState != Settings.Gamestate.Local_Multiplayer)
            {
                StartMenu.Instance.Update(gameTime);
                return;
            }

            // Cursor and input are read before the win check and the turn end, so both see this
            // frame's actions.
            Cursor.Update();
            Cursor.UpdatePosition();
            InputManager.Instance.Update();

            // Runs before AutomaticTurnEnd, so a win is detected before the turn can pass.
            WinConditions.Instance.CheckIfWon();
            TurnManager.Instance.AutomaticTurnEnd();

            if (Settings.gMode == Settings.MultiplayerMode.Evolution)
            {
                // Only the Evolution mode keeps a score.
                EvolutionPointManager.Instance.UpdateScore();
            }

            FeedbackManager.Instance.UpdateFeedback(this);
        }

        public override void Draw(GameTime gameTime)
        {
            // Uses the same guard as Update, so the screen that is drawn matches the one being
            // updated.
            if (Settings.gState != Settings.Gamestate.Campaign && Settings.gState != Settings.Gamestate.Local_Multiplayer)
            {
                StartMenu.Instance.Draw(gameTime);
                return;
            }

            DrawManager.Instance.Draw();
        }

        public override void Initialize()
        {
            StartMenu.Instance.Initialize(this);
        }

    }


}
