/*
 * Plays two-seat Army War matches through the shared game. StartTwoSeats starts the match and
 * lines seat 1 up on row 0 and seat 2 on row 12. Each test then drives pad buttons and the D-pad,
 * reading Cursor's static state, GameMenu's selection and the units. Covered are moving and
 * attacking, cancelling, picking up and placing a unit, defending across turns, the end-turn and
 * start-menu prompts, which pad controls each turn, and the victory screen.
 */
using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>An Army War match played through the pads, and its end.</summary>
    [Collection("Game")]
    public class MatchTests
    {
        private readonly GameFixture fixture;

        public MatchTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static List<BaseEntity> Seat(int seat) => BaseGame.map.GetPlayerEntityList_Local_Multiplayer(seat);

        /// <summary>Two seats, seat 1 on row 0 and seat 2 on row 12.</summary>
        private void StartTwoSeats()
        {
            fixture.StartMatch(2);
            GameFixture.LineUp(1, 0);
            GameFixture.LineUp(2, 12);
            Assert.Equal(TurnManager.Turn.Player1, TurnManager.Instance.currentTurn);
        }

        [Fact]
        public void MoveThenAttackThroughTheBattleMenu()
        {
            StartTwoSeats();
            BaseEntity unit = Seat(1)[0];
            BaseEntity enemy = Seat(2)[0];
            enemy.dodgeChance = 0;
            // Two rows apart, the tile between the units can be reached while the enemy's own tile
            // cannot.
            GameFixture.Place(unit, 5, 4);
            GameFixture.Place(enemy, 5, 6);

            fixture.CursorTo(0, 5, 4);
            fixture.Press(0, 0);
            Assert.True(Cursor.gMenu_open);
            Assert.Equal(GameMenu.MenuItem.Move, GameMenu.Instance.selectedItem);

            fixture.Press(0, 0);
            // An occupied tile is left out of movableTileList, so a move can't end on the enemy.
            Assert.Contains(WorldPosition.worldPos[5, 5], unit.movableTileList.ToArray());
            Assert.DoesNotContain(WorldPosition.worldPos[5, 6], unit.movableTileList.ToArray());
            fixture.Down();
            fixture.Down();
            Assert.Equal(5, Cursor.rowPos);
            fixture.Press(0, 0);
            Assert.Equal(WorldPosition.worldPos[5, 5], unit.gridPosition);
            // The one-tile move costs one point of moveDistance, counted down from
            // maxMoveDistance.
            Assert.Equal(unit.maxMoveDistance - 1, unit.moveDistance);
            // A second move confirmed where it starts costs nothing.
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            Assert.Equal(unit.maxMoveDistance - 1, unit.moveDistance);

            // Down selects Attack, button 0 starts targeting, Down puts the cursor on the enemy at
            // (5,6), and button 0 hits it for exactly dmg since dodge is 0.
            fixture.Down();
            Assert.Equal(GameMenu.MenuItem.Attack, GameMenu.Instance.selectedItem);
            fixture.Press(0, 0);
            fixture.Down();
            float health = enemy.currentHealth;
            fixture.Press(0, 0);
            Assert.Equal(health - unit.dmg, enemy.currentHealth);
            Assert.True(unit.usedUpAttack);
            // After the attack the cursor goes back to the attacker's tile.
            Assert.Equal(WorldPosition.worldPos[5, 5], Cursor.cursor.Position);

            // The hit unit flickers for a second, then has its seat's colour back.
            fixture.Game.GameTime.Update(0.6f);
            // The frames after GameTime.Update(0.6f) run past the flicker; updating with 0
            // afterwards keeps the larger step from carrying into later frames of the shared game.
            fixture.Frame(3);
            fixture.Game.GameTime.Update(0);
            Assert.Equal(Settings.player2Color, enemy.sprite.Color);
        }

        [Fact]
        public void CancelDefendPickUpAndPlace()
        {
            StartTwoSeats();
            BaseEntity carrier = Seat(1)[0];
            BaseEntity carried = Seat(1)[1];

            // Button 0 twice enters move mode; button 1 leaves it for the open menu, and a second
            // button 1 closes the menu and returns the cursor to the grid.
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            Assert.True(Cursor.moveEntity);
            fixture.Press(0, 1);
            Assert.False(Cursor.moveEntity);
            Assert.True(Cursor.gMenu_open);
            fixture.Press(0, 1);
            Assert.False(Cursor.gMenu_open);
            Assert.True(Cursor.gridActive);

            fixture.Press(0, 0);
            // Three Downs from Move select PickUp; Right points at the neighbour on (1,0) and
            // button 0 picks it up, removing it from seat 1's list while carried.
            fixture.Down();
            fixture.Down();
            fixture.Down();
            Assert.Equal(GameMenu.MenuItem.PickUp, GameMenu.Instance.selectedItem);
            fixture.Press(0, 0);
            fixture.Right();
            fixture.Press(0, 0);
            Assert.True(carrier.pickedUp);
            Assert.DoesNotContain(carried, Seat(1));

            fixture.CursorTo(0, 0, 0);
            // Back on the carrier, PickUp is confirmed again, and placing the unit drops it on
            // (0,1) with its sprite moved to match and puts it back in the seat list.
            fixture.Press(0, 0);
            fixture.Up();
            Assert.Equal(GameMenu.MenuItem.PickUp, GameMenu.Instance.selectedItem);
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            Assert.True(carrier.pickedUp);
            fixture.Down();
            fixture.Press(0, 0);
            Assert.False(carrier.pickedUp);
            Assert.Equal(WorldPosition.worldPos[0, 1], carried.gridPosition);
            Assert.Equal(WorldPosition.worldPos[0, 1], carried.sprite.Position);
            Assert.Contains(carried, Seat(1));

            fixture.Press(0, 0);
            fixture.Down();
            fixture.Down();
            Assert.Equal(GameMenu.MenuItem.Defend, GameMenu.Instance.selectedItem);
            // Defend also spends the unit's attack.
            fixture.Press(0, 0);
            Assert.True(carrier.defended);
            Assert.True(carrier.usedUpAttack);

            // The defence holds through seat 2's turn and ends when seat 1's next turn begins.
            TurnManager.Instance.EndTurn();
            Assert.True(carrier.defended);
            TurnManager.Instance.EndTurn();
            Assert.False(carrier.defended);
        }

        [Fact]
        public void EndTurnPassesThePadsAndStartMenuLeaves()
        {
            StartTwoSeats();
            // Button 3 opens the end-turn prompt; confirming straight away without Up leaves the
            // turn with seat 1, so ending needs the Up.
            fixture.Press(0, 3);
            Assert.Equal(GameMenu.MenuType.ConfirmationTurnEnd, GameMenu.Instance.menuInUse);
            fixture.Press(0, 0);
            Assert.Equal(TurnManager.Turn.Player1, TurnManager.Instance.currentTurn);
            // Asked from move mode, the prompt leaves the mode and takes the D-pad.
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            Assert.True(Cursor.moveEntity);
            fixture.Press(0, 3);
            Assert.False(Cursor.moveEntity);
            fixture.Up();
            fixture.Press(0, 0);
            Assert.Equal(TurnManager.Turn.Player2, TurnManager.Instance.currentTurn);

            // In seat 2's turn pad 0's Down does nothing while pad 1's moves the cursor, so pad 1
            // drives seat 2.
            fixture.Down(0);
            Assert.Equal(0, Cursor.rowPos);
            fixture.Down(1);
            Assert.Equal(1, Cursor.rowPos);

            // Seat 2 attacks with every unit: the turn goes back to seat 1 by itself.
            foreach (BaseEntity unit in Seat(2))
            {
                unit.EntityAttacked();
            }
            fixture.Frame();
            Assert.Equal(TurnManager.Turn.Player1, TurnManager.Instance.currentTurn);
            // Handing the turn back returns the cursor to row 0.
            Assert.Equal(0, Cursor.rowPos);

            // Button 7 opens the start-menu prompt; Up and button 0 leave the match for the title
            // menu.
            fixture.Press(0, 7);
            Assert.Equal(GameMenu.MenuType.ConfirmationStartMenu, GameMenu.Instance.menuInUse);
            fixture.Up();
            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Startmenu, Settings.gState);
            Assert.Equal(StartMenu.MenuItem.Start_Multiplayer, StartMenu.Instance.selectedItem);
        }

        [Fact]
        public void LastSeatStandingWinsAndButtonZeroReturns()
        {
            StartTwoSeats();
            foreach (BaseEntity unit in Seat(1))
            {
                // Damage equal to current health takes each unit out; the next frame finds only
                // seat 2 standing and switches to the victory state with winner 2.
                unit.EntityDamaged(unit.currentHealth);
            }
            fixture.Frame();
            Assert.Equal(Settings.Gamestate.Local_Multiplayer_Victory, Settings.gState);
            Assert.Equal(2, WinConditions.Instance.winnerIs);

            // On the victory screen button 0 returns to the start menu, and button 0 on Start
            // Multiplayer reopens the join menu with no seats kept from the match.
            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Startmenu, Settings.gState);
            fixture.Press(0, 0);
            Assert.Equal(Settings.Gamestate.Joinmenu, Settings.gState);
            Assert.Equal(Settings.PlayerCount.Zero, Settings.pCount);
        }
    }
}
