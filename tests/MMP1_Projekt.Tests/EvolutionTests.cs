/*
 * Plays evolution-mode matches through the shared game. A match opens with ten "Evolution" units
 * and 50 points per seat. Points are spent through the Evolve menu row or the unit's Raise
 * methods, and earned by starting a turn and by taking out units. Points is the
 * EvolutionPointManager singleton, whose fields the second test sets directly to force the cost
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>Evolution armies, points and the Evolve row.</summary>
    [Collection("Game")]
    public class EvolutionTests
    {
        private readonly GameFixture fixture;

        public EvolutionTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static EvolutionPointManager Points => EvolutionPointManager.Instance;
        private static List<BaseEntity> Seat(int seat) => BaseGame.map.GetPlayerEntityList_Local_Multiplayer(seat);

        [Fact]
        public void EvolveRowRaisesAStatAndPointsFollowTheMatch()
        {
            fixture.StartMatch(2, evolution: true);
            Assert.All(Seat(1).Concat(Seat(2)), e => Assert.Equal("Evolution", e.description));
            Assert.Equal(10, Seat(1).Count + Seat(2).Count);
            Assert.Equal((50, 50), (Points.player1Points, Points.player2Points));
            // Lining up puts Seat(1)[0] on (0,0), under the cursor when button 0 opens its menu,
            // and keeps the armies apart.
            GameFixture.LineUp(1, 0);
            GameFixture.LineUp(2, 12);
            BaseEntity unit = Seat(1)[0];

            fixture.Press(0, 0);
            // Up from the opening item lands on Evolve; button 0 opens the evolution menu, where
            // Down selects Damage.
            fixture.Up();
            Assert.Equal(GameMenu.MenuItem.Evolve, GameMenu.Instance.selectedItem);
            fixture.Press(0, 0);
            Assert.Equal(GameMenu.MenuType.EvolutionMenu, GameMenu.Instance.menuInUse);
            fixture.Down();
            Assert.Equal(GameMenu.MenuItem.Damage, GameMenu.Instance.selectedItem);
            fixture.Press(0, 0);
            Assert.Equal(3, unit.dmg);
            // One raise costs 10 points here, 50 down to 40, and the menu drops back to the battle
            // menu.
            Assert.Equal(40, Points.player1Points);
            Assert.Equal(GameMenu.MenuType.BattleMenu, GameMenu.Instance.menuInUse);

            // Button 1 closes the battle menu, button 3 opens the end-turn prompt, and Up with
            // button 0 confirms; seat 2's turn start gives it 10 points, 50 to 60.
            fixture.Press(0, 1);
            fixture.Press(0, 3);
            fixture.Up();
            fixture.Press(0, 0);
            Assert.Equal(TurnManager.Turn.Player2, TurnManager.Instance.currentTurn);
            Assert.Equal(60, Points.player2Points);

            // Seat 2 takes seat 1's units one by one: 5 points a unit, then 10 to every seat left.
            foreach (BaseEntity victim in Seat(1))
            {
                victim.EntityDamaged(victim.currentHealth);
            }
            Assert.Equal(60 + 5 * 5 + 10, Points.player2Points);
            Assert.Equal(40, Points.player1Points);
            // With no units left seat 1 no longer exists, yet its points stay at 40.
            Assert.False(Points.player1Exists);
        }

        [Fact]
        public void RaisesStopAtTheirCapsAndEvolveNeedsPoints()
        {
            fixture.StartMatch(2, evolution: true);
            BaseEntity unit = Seat(1)[0];
            // 1000 points keep every one of the 16 raises below from being refused for cost.
            Points.player1Points = 1000;

            for (int i = 0; i < 4; i++)
            {
                unit.RaiseHealth(5);
                unit.RaiseDMG(1);
                unit.RaiseAttackDistance(1);
                unit.RaiseDefense(1);
            }
            Assert.Equal((20f, 20f, 5f, 5, 2f), (unit.maxHealth, unit.currentHealth, unit.dmg, unit.attackDistance, unit.defense));
            // Every one of the 16 raise calls is charged evolutionCost, e.g. 1000 − 16 × cost.
            Assert.Equal(1000 - 16 * unit.evolutionCost, Points.player1Points);
            Assert.True(unit.Evolve());

            // A raise after the move is spent gives the move back while the attack is left.
            unit.Moved(unit.moveDistance);
            Assert.True(unit.usedUpMove);
            unit.RaiseMovementDistance(1);
            Assert.False(unit.usedUpMove);
            unit.RaiseMovementDistance(3);
            Assert.Equal(5, unit.maxMoveDistance);
            Assert.False(unit.Evolve());

            BaseEntity other = Seat(1)[1];
            // Evolve needs at least evolutionCost points: one short gives false, the exact cost
            // gives true.
            Points.player1Points = other.evolutionCost - 1;
            Assert.False(other.Evolve());
            Points.player1Points = other.evolutionCost;
            Assert.True(other.Evolve());
        }
    }
}
