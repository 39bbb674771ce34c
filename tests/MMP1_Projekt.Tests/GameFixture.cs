using System;
using System.IO;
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

        /// <summary>Back to the title menu on Start Multiplayer, with the default settings.</summary>
        internal void ToTitleMenu()
        {
            Settings.DefaultSetting();
            StartMenu.Instance.menuInUse = StartMenu.MenuType.TitelMenu;
            StartMenu.Instance.selectedItem = StartMenu.MenuItem.Start_Multiplayer;
            Frame();
        }
    }
}
