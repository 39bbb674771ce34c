using System;
using System.IO;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using Xunit;

namespace MMP1_Projekt.Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// One real BaseGame for the whole run (its singletons allow one window), fed through the
    /// gamepad stand-in file and stepped frame by frame the way GameLoop.Run steps it.
    /// </summary>
    public class GameFixture
    {
        public readonly string PadFile = Path.GetTempFileName();
        internal readonly BaseGame Game;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("GAMEPAD_EVENTS", PadFile);
            Game = new BaseGame();
            Game.Initialize();
        }

        public void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Game.Window.DispatchEvents();
                Game.Update(Game.GameTime);
                Game.Window.Clear(Game.WindowClearColor);
                Game.Draw(Game.GameTime);
                Game.Window.Display();
            }
        }

        /// <summary>Appends one stand-in line and runs the frame that reads it.</summary>
        public void Pad(string line)
        {
            File.AppendAllText(PadFile, line + "\n");
            Frame();
        }

        public void Press(int pad, uint button)
        {
            Pad($"{pad} press {button}");
            Pad($"{pad} release {button}");
        }

        public void Up(int pad = 0) => Dpad(pad, "PovY", 100);
        public void Down(int pad = 0) => Dpad(pad, "PovY", -100);
        public void Left(int pad = 0) => Dpad(pad, "PovX", -100);
        public void Right(int pad = 0) => Dpad(pad, "PovX", 100);

        private void Dpad(int pad, string axis, int position)
        {
            Pad($"{pad} move {axis} {position}");
            Pad($"{pad} move {axis} 0");
        }

        /// <summary>
        /// From the title menu through the lobby into a match: pads 0 to players - 1 join, pad 0
        /// walks to Start Game (switching the mode on the way) and starts it.
        /// </summary>
        internal void StartMatch(int players, bool evolution = false)
        {
            ToTitleMenu();
            Press(0, 0);
            for (int pad = 0; pad < players; pad++)
            {
                Press(pad, 0);
            }
            Down();
            if (evolution)
            {
                Right();
            }
            Down();
            Press(0, 0);
        }

        /// <summary>Walks the cursor to a tile with the given pad's D-pad.</summary>
        internal void CursorTo(int pad, int column, int row)
        {
            while (Cursor.columnPos < column) Right(pad);
            while (Cursor.columnPos > column) Left(pad);
            while (Cursor.rowPos < row) Down(pad);
            while (Cursor.rowPos > row) Up(pad);
        }

        /// <summary>Puts a unit on a tile, the way a move does.</summary>
        internal static void Place(BaseEntity entity, int column, int row)
        {
            entity.gridPosition = WorldPosition.worldPos[column, row];
            entity.UpdatePosition();
        }

        /// <summary>Lines a seat's units up along one row from column 0, out of the way.</summary>
        internal static void LineUp(int seat, int row)
        {
            int column = 0;
            foreach (BaseEntity entity in BaseGame.map.GetPlayerEntityList_Local_Multiplayer(seat))
            {
                Place(entity, column++, row);
            }
        }

        /// <summary>Back to the title menu on Start Multiplayer, with the default settings.</summary>
        internal void ToTitleMenu()
        {
            Settings.DefaultSetting();
            Core.GeneralSystems.InputManager.Instance.ResetJoystick1();
            StartMenu.Instance.menuInUse = StartMenu.MenuType.TitelMenu;
            StartMenu.Instance.selectedItem = StartMenu.MenuItem.Start_Multiplayer;
            Frame();
        }
    }
}
