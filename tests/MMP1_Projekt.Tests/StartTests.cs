/*
 * Checks the title menu and input handling in two ways. The first test starts the built game as
 * its own process and feeds it gamepad lines through a temporary file named in GAMEPAD_EVENTS,
 * with the chat bot pointed at localhost port 1. The other tests drive the in-process game held by
 * GameFixture through ToTitleMenu, Down, Up, Press, Pad and Frame. Together they cover the menu's
 * wrap-around order, opening and leaving Controls and Credits, and how long button edges last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>The start, the title menu, Controls, Credits and Exit.</summary>
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture fixture;

        public StartTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ProgramOpensOnTheTitleMenuAndExitEndsIt()
        {
            // This is an empty temp file that the game reads pad lines from. Each line names a
            // joystick, an action and its argument, as in "0 move PovY 100".
            string pad = Path.GetTempFileName();
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "MMP1_Projekt.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardError = true,
            };
            start.Environment["GAMEPAD_EVENTS"] = pad;
            start.Environment["TWITCH_IRC_HOST"] = "localhost";
            start.Environment["TWITCH_IRC_PORT"] = "1";
            using Process game = Process.Start(start);

            // The game gets three seconds to start. If it has already ended, its standard error
            // becomes the failure message.
            Thread.Sleep(3000);
            Assert.False(game.HasExited, game.HasExited ? game.StandardError.ReadToEnd() : "");
            // One D-pad step sets PovY to 100 and back to 0, then button 0 is pressed and
            // released, with 300 ms between lines. The test expects this to choose Exit and end
            // the program with exit code 0 within 20 seconds.
            foreach (string line in new[] { "0 move PovY 100", "0 move PovY 0", "0 press 0", "0 release 0" })
            {
                File.AppendAllText(pad, line + "\n");
                Thread.Sleep(300);
            }

            Assert.True(game.WaitForExit(20000), "the game did not end after Exit");
            Assert.Equal(0, game.ExitCode);
        }

        [Fact]
        public void TitleMenuRingSkipsStartGame()
        {
            fixture.ToTitleMenu();
            Assert.Equal(Settings.Gamestate.Startmenu, Settings.gState);

            // Four Downs from the first item visit Controls, Credits and Exit and come back to
            // Start_Multiplayer, so the Start Game item is never selected; Up walks the same ring
            // backwards.
            StartMenu.MenuItem[] ring = { StartMenu.MenuItem.Controls, StartMenu.MenuItem.Credits, StartMenu.MenuItem.Exit, StartMenu.MenuItem.Start_Multiplayer };
            foreach (StartMenu.MenuItem expected in ring)
            {
                fixture.Down();
                Assert.Equal(expected, StartMenu.Instance.selectedItem);
            }
            fixture.Up();
            Assert.Equal(StartMenu.MenuItem.Exit, StartMenu.Instance.selectedItem);
            fixture.Up();
            Assert.Equal(StartMenu.MenuItem.Credits, StartMenu.Instance.selectedItem);
        }

        [Theory]
        [InlineData(1, Settings.Gamestate.Controls, StartMenu.MenuItem.Controls)]
        [InlineData(2, Settings.Gamestate.Credits, StartMenu.MenuItem.Credits)]
        internal void ScreenOpensAndReturnsToItsItem(int downs, Settings.Gamestate screen, StartMenu.MenuItem item)
        {
            fixture.ToTitleMenu();
            for (int i = 0; i < downs; i++)
            {
                fixture.Down();
            }

            // Press opens the screen of the selected item, and a Down there must not leave it. A
            // second Press returns to the title menu with the same item still selected.
            fixture.Press(0, 0);
            Assert.Equal(screen, Settings.gState);
            fixture.Down();
            Assert.Equal(screen, Settings.gState);

            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Startmenu, Settings.gState);
            Assert.Equal(item, StartMenu.Instance.selectedItem);
        }

        [Fact]
        public void InputEdgesLastOneFrameAndHeldButtonsStay()
        {
            fixture.ToTitleMenu();
            // After Pad, GetButtonDown is already false while GetButtonPressed stays true, so the
            // down edge lasts only the frame in which the press arrived.
            fixture.Pad("0 press 3");
            Assert.False(InputManager.Instance.GetButtonDown(3));
            Assert.True(InputManager.Instance.GetButtonPressed(3));
            fixture.Pad("0 release 3");
            Assert.False(InputManager.Instance.GetButtonPressed(3));
            // Button 42 is never pressed, so it never reads as down.
            Assert.False(InputManager.Instance.GetButtonDown(42));

            // Player 1's D-pad left and right are held and released like a button.
            fixture.Pad("0 move PovX 100");
            Assert.True(InputManager.Instance.GetButtonPressed(Settings.MovementRight_Controller));
            // The release is written straight to the file and dispatched without a Frame, so the
            // up edge can still be read before Frame ends that step.
            File.AppendAllText(fixture.PadFile, "0 move PovX 0\n");
            fixture.Game.Window.DispatchEvents();
            Assert.True(InputManager.Instance.GetButtonUp(Settings.MovementRight_Controller));
            Assert.False(InputManager.Instance.GetButtonPressed(Settings.MovementRight_Controller));
            fixture.Frame();
        }
    }
}
