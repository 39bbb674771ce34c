/*
 * Walks the lobby with pad presses. Pad 0's button 0 on the title menu opens the join menu, and
 * each pad's button 0 there joins it as a seat. Each pad's left and right change that seat's
 * commander, while pad 0 moves down through the mode row to Start Game. The first test checks what
 * the match receives: commanders per seat, Zack's army, seat colours, row bands and distinct
 * tiles. The second shows that with one player the same two Downs end on Exit, and leaving clears
 * the seats.
 */
using System.Collections.Generic;
using System.Linq;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>The lobby, and the armies it hands to the match.</summary>
    [Collection("Game")]
    public class LobbyTests
    {
        private readonly GameFixture fixture;

        public LobbyTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PadsJoinPickCommandersAndStartAMatch()
        {
            fixture.ToTitleMenu();
            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Joinmenu, Settings.gState);
            fixture.Press(0, 0);
            fixture.Press(1, 0);
            fixture.Press(2, 0);
            // Pad 2 pressing twice still leaves three players, so a second press by a joined pad
            // adds no seat.
            fixture.Press(2, 0);
            Assert.Equal(Settings.PlayerCount.Three, Settings.pCount);

            fixture.Left(0);   // Cody -> Zack
            fixture.Right(1);  // Lilly -> Sarah
            fixture.Left(2);   // Sarah -> Lilly
            fixture.Down();    // Exit -> mode row
            fixture.Right();
            Assert.Equal(Settings.MultiplayerMode.Evolution, Settings.gMode);
            fixture.Left();
            Assert.Equal(Settings.MultiplayerMode.ArmyWar, Settings.gMode);
            fixture.Down();
            Assert.Equal(StartMenu.MenuItem.Start_Game, StartMenu.Instance.selectedItem);
            fixture.Press(0, 0);

            Assert.Equal(Settings.Gamestate.Local_Multiplayer, Settings.gState);
            Assert.Equal(new[] { ArmyManager.Commander.Zack, ArmyManager.Commander.Sarah, ArmyManager.Commander.Lilly },
                new[] { ArmyManager.Instance.commanderPlayer1, ArmyManager.Instance.commanderPlayer2, ArmyManager.Instance.commanderPlayer3 });

            // Zack's army is five units, and their textures come in this order.
            TextureKey[] zack = { TextureKey.SoldierAxe, TextureKey.SoldierAxe, TextureKey.SoldierGeneric, TextureKey.SoldierSword, TextureKey.SoldierMagic };
            Assert.Equal(zack, BaseGame.map.GetPlayerEntityList_Local_Multiplayer(1).Select(e => e.texture));
            // Seat 4 is empty since only three pads joined.
            Assert.Empty(BaseGame.map.GetPlayerEntityList_Local_Multiplayer(4));

            var colours = new[] { Settings.player1Color, Settings.player2Color, Settings.player3Color };
            List<BaseEntity> all = new List<BaseEntity>();
            for (int seat = 1; seat <= 3; seat++)
            {
                foreach (BaseEntity unit in BaseGame.map.GetPlayerEntityList_Local_Multiplayer(seat))
                {
                    Assert.Equal(colours[seat - 1], unit.sprite.Color);
                    // With three seats, each takes a band of four rows: 0-3, 4-7, 8-11.
                    Assert.InRange(unit.yPos, (seat - 1) * 4, seat * 4 - 1);
                    all.Add(unit);
                }
            }
            Assert.Equal(15, all.Count);
            // Fifteen distinct tiles for fifteen units means no two units share a tile across
            // seats.
            Assert.Equal(15, all.Select(e => e.gridPosition).Distinct().Count());
        }

        [Fact]
        public void OnePlayerCannotStartAndExitLeavesAnEmptyLobby()
        {
            fixture.ToTitleMenu();
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            Assert.Equal(Settings.PlayerCount.One, Settings.pCount);
            fixture.Down();
            fixture.Down();
            Assert.Equal(StartMenu.MenuItem.Exit, StartMenu.Instance.selectedItem);

            // Exit returns to the start menu on Start Multiplayer and clears the seats joined
            // before.
            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Startmenu, Settings.gState);
            Assert.Equal(StartMenu.MenuItem.Start_Multiplayer, StartMenu.Instance.selectedItem);
            Assert.Equal(Settings.PlayerCount.Zero, Settings.pCount);
        }
    }
}
