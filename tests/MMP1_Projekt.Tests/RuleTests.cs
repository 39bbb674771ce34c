/*
 * Runs the shared game through short match setups and checks rules directly on its singletons:
 * path cost around occupied tiles, move and attack reach, combat damage at the extremes of dodge
 * and crit chance, death with a carried unit, turn order past seats with no units, and the win
 * check. Each test first calls fixture.StartMatch with a seat count. It then edits unit stats or
 * places units, or empties whole seats with Clear, before calling the rule under test.
 */
using System.Collections.Generic;
using System.Linq;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>The rules a match rests on: paths, combat, death, turn order and the win check.</summary>
    [Collection("Game")]
    public class RuleTests
    {
        private readonly GameFixture fixture;

        public RuleTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Seats are numbered from 1 in every call here, and an empty list for a seat is the state
        /// that the turn and win tests create with Clear.
        /// </summary>
        private static List<BaseEntity> Seat(int seat) => BaseGame.map.GetPlayerEntityList_Local_Multiplayer(seat);

        private static void Clear(int seat)
        {
            foreach (BaseEntity unit in Seat(seat))
            {
                BaseGame.map.RemoveEntity(unit);
            }
        }

        /// <summary>
        /// A path's cost is the sum of its tiles' walkCost; in the path test a two-step route costs
        /// 2, so each tile crossed there costs 1.
        /// </summary>
        private static int Cost(List<BaseTile> path) => path.Sum(t => t.walkCost);

        [Fact]
        public void PathsGoRoundUnitsWhenMovingAndReachFollowsCost()
        {
            fixture.StartMatch(2);
            GameFixture.LineUp(1, 0);
            GameFixture.LineUp(2, 12);
            BaseEntity unit = Seat(1)[0];
            BaseEntity blocker = Seat(2)[0];
            GameFixture.Place(unit, 5, 5);
            GameFixture.Place(blocker, 6, 5);

            // With false the path goes straight through the blocker's tile (6,5): two steps, cost
            // 2. The default call must leave the line and come back to go around it, which adds
            // two steps for a cost of 4.
            Assert.Equal(2, Cost(Pathfinding.Instance.FindPath(5, 5, 7, 5, false)));
            List<BaseTile> around = Pathfinding.Instance.FindPath(5, 5, 7, 5);
            Assert.Equal(4, Cost(around));
            Assert.DoesNotContain(BaseGame.map.GetTile(WorldPosition.worldPos[6, 5]), around);

            // With moveDistance 2 the unit reaches (5,7) but not (5,8). attackDistance 1 adds one
            // tile beyond the move range, so (5,8) is attackable. The blocker's tile (6,5) is
            // attackable, and (7,5) is not movable because the way around costs 4, more than 2.
            unit.moveDistance = 2;
            unit.attackDistance = 1;
            unit.Selected_Moving();
            Assert.Contains(WorldPosition.worldPos[5, 7], unit.movableTileList.ToArray());
            Assert.DoesNotContain(WorldPosition.worldPos[5, 8], unit.movableTileList.ToArray());
            Assert.Contains(WorldPosition.worldPos[5, 8], unit.attackableTileList.ToArray());
            Assert.Contains(WorldPosition.worldPos[6, 5], unit.attackableTileList.ToArray());
            Assert.DoesNotContain(WorldPosition.worldPos[7, 5], unit.movableTileList.ToArray());
        }

        [Fact]
        public void CombatRollsAtTheirEdgesAndDeath()
        {
            fixture.StartMatch(2);
            BaseEntity attacker = Seat(1)[0];
            BaseEntity defender = Seat(2)[0];
            attacker.dmg = 4;
            attacker.critMultiplier = 2;
            defender.maxHealth = defender.currentHealth = 20;
            defender.defense = 3;

            // A chance of 10 acts as the upper edge and 0 as the lower. At 10 the dodge always
            // happens, so even a certain crit leaves the defender at 20 HP.
            defender.dodgeChance = 10;
            attacker.criticalHitChance = 10;
            CombatManager.Instance.Battle(attacker, defender);
            Assert.Equal(20, defender.currentHealth);

            // No dodge and a certain crit give 4 × 2 = 8 damage, so HP goes from 20 to 12 and
            // defense 3 is not taken off a crit.
            defender.dodgeChance = 0;
            CombatManager.Instance.Battle(attacker, defender);
            Assert.Equal(12, defender.currentHealth);

            // A plain hit deals 4 − 3 defense = 1 damage, so HP goes from 12 to 11.
            attacker.criticalHitChance = 0;
            CombatManager.Instance.Battle(attacker, defender);
            Assert.Equal(11, defender.currentHealth);

            // A unit at exactly 0 HP dies and drops the unit it carries onto its tile.
            BaseEntity carried = Seat(2)[1];
            // The carried unit is taken off the map before PickUp, so the checks after death show
            // that the drop itself puts it back into seat 2's list, at the dead unit's position.
            BaseGame.map.RemoveEntity(carried);
            defender.PickUp(carried);
            defender.EntityDamaged(11);
            Assert.DoesNotContain(defender, Seat(2));
            Assert.Contains(carried, Seat(2));
            Assert.Equal(defender.gridPosition, carried.gridPosition);
        }

        [Fact]
        public void TurnsSkipEmptySeats()
        {
            fixture.StartMatch(3);
            // With seat 2 empty, ending Player1's turn skips to Player3, and the next end wraps
            // around to Player1.
            Clear(2);
            TurnManager.Instance.EndTurn();
            Assert.Equal(TurnManager.Turn.Player3, TurnManager.Instance.currentTurn);
            TurnManager.Instance.EndTurn();
            Assert.Equal(TurnManager.Turn.Player1, TurnManager.Instance.currentTurn);

            fixture.StartMatch(4);
            // With seat 4 empty, two ends go from Player1 through Player2 to Player3. The third
            // end skips seat 4 and wraps to Player1.
            Clear(4);
            TurnManager.Instance.EndTurn();
            TurnManager.Instance.EndTurn();
            Assert.Equal(TurnManager.Turn.Player3, TurnManager.Instance.currentTurn);
            TurnManager.Instance.EndTurn();
            Assert.Equal(TurnManager.Turn.Player1, TurnManager.Instance.currentTurn);
        }

        [Fact]
        public void OnlyTheLastSeatWithUnitsWins()
        {
            fixture.StartMatch(3);
            // Two seats still have units, so the state stays in play. Only after seat 2 is cleared
            // too does the check switch to the victory state and record seat 3 as the winner.
            Clear(1);
            WinConditions.Instance.CheckIfWon();
            Assert.Equal(Settings.Gamestate.Local_Multiplayer, Settings.gState);

            Clear(2);
            WinConditions.Instance.CheckIfWon();
            Assert.Equal(Settings.Gamestate.Local_Multiplayer_Victory, Settings.gState);
            Assert.Equal(3, WinConditions.Instance.winnerIs);
        }
    }
}
