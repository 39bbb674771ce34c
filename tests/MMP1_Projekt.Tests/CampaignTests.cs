/*
 * Drives the single-player campaign through the shared game. StartCampaign resets to the title
 * menu, sets the Campaign state, runs InitializeCampaign and one frame. The tests then press pad
 * buttons and read TurnManager and the AI data maps. Field and Value reach private state by
 * reflection: Field reads a non-public instance field, and Value takes an AI map's private DataMap
 * and calls GetValue on one cell. The last test checks how joystick 0 connecting and disconnecting
 * switches control in the campaign.
 */
using System.Collections.Generic;
using System.Reflection;
using MMP1_Projekt.Core.AI;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Game;
using SFML.Window;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>The campaign, its turn cycle, its AI maps and its control switch.</summary>
    [Collection("Game")]
    public class CampaignTests
    {
        private readonly GameFixture fixture;

        public CampaignTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// GetField returns null for a name that is missing or public, so a renamed field fails
        /// here with a NullReferenceException rather than a clear message.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// GetValue is looked up by name on the cell type and its result unboxed to int, so a
        /// GetValue returning any other type throws InvalidCastException.
        /// </summary>
        private static int Value<TObject>(object aiMap, int x, int y) =>
            (int)typeof(TObject).GetMethod("GetValue").Invoke(Field<DataMap<TObject>>(aiMap, "map").grid[x, y], null);

        /// <summary>As StartMenu's Start Game item starts it.</summary>
        private void StartCampaign()
        {
            fixture.ToTitleMenu();
            Settings.gState = Settings.Gamestate.Campaign;
            fixture.Game.InitializeCampaign();
            fixture.Frame();
        }

        [Fact]
        public void PlayerMovesAttacksAndTheTurnComesBack()
        {
            StartCampaign();
            BaseEntity unit = BaseGame.map.GetEntity(WorldPosition.worldPos[0, 3]);
            BaseEntity enemy = BaseGame.map.GetEnemyEntityList()[0];
            // With dodge at 0 the attack below always lands, so the health check is exact.
            enemy.dodgeChance = 0;
            // Both maps are captured before the turn so the end can check, by reference, that the
            // next player turn rebuilt them.
            object influenceBefore = Field<object>(DataMapManager.Instance, "influenceMap");
            object threatBefore = Field<object>(DataMapManager.Instance, "threatMap");

            fixture.CursorTo(0, 0, 3);
            // Button 0 opens the unit's menu and again starts a move; two Rights and button 0 move
            // the unit two columns, to (2,3).
            fixture.Press(0, 0);
            fixture.Press(0, 0);
            fixture.Right();
            fixture.Right();
            fixture.Press(0, 0);
            Assert.Equal(WorldPosition.worldPos[2, 3], unit.gridPosition);
            object heat = Field<object>(DataMapManager.Instance, "heatMap");
            Assert.Equal((10, 5), (Value<HeatMap.HeatMapObject>(heat, 1, 3), Value<HeatMap.HeatMapObject>(heat, 2, 3)));

            // Down selects Attack, button 0 starts targeting, Down puts the cursor on the enemy at
            // (2,4) and button 0 strikes.
            fixture.Down();
            fixture.Press(0, 0);
            fixture.Down();
            fixture.Press(0, 0);
            Assert.Equal(enemy.maxHealth - unit.dmg, enemy.currentHealth);
            BaseEntity guard = BaseGame.map.GetEntity(WorldPosition.worldPos[8, 3]);
            // The guard defends now so the end can show that the new player turn clears defended.
            guard.Selected_Defend();

            // Button 3 opens the end-turn prompt, Up selects its confirming item and button 0
            // confirms; the extra frame lets the other sides act and hand the turn back.
            fixture.Press(0, 3);
            fixture.Up();
            fixture.Press(0, 0);
            fixture.Frame();
            Assert.Equal(TurnManager.Turn.Player, TurnManager.Instance.currentTurn);
            Assert.False(unit.usedUpAttack);
            Assert.False(guard.defended);
            Assert.NotSame(influenceBefore, Field<object>(DataMapManager.Instance, "influenceMap"));
            Assert.NotSame(threatBefore, Field<object>(DataMapManager.Instance, "threatMap"));
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void EndTurnRunsTheOtherSidesAndGivesTheTurnBack(bool enemies, bool neutrals)
        {
            // Enemies or neutrals are removed, never both, and every player unit is marked as
            // having attacked, so the next frame ends the player turn by itself; the round must
            // rise by exactly one.
            StartCampaign();
            List<BaseEntity> removed = new List<BaseEntity>();
            if (!enemies) removed.AddRange(BaseGame.map.GetEnemyEntityList());
            if (!neutrals) removed.AddRange(BaseGame.map.GetNeutralEntityList());
            removed.ForEach(BaseGame.map.RemoveEntity);
            foreach (BaseEntity unit in BaseGame.map.GetPlayerEntityList())
            {
                unit.EntityAttacked();
            }
            int round = Field<int>(TurnManager.Instance, "round");

            fixture.Frame();
            Assert.Equal(TurnManager.Turn.Player, TurnManager.Instance.currentTurn);
            Assert.Equal(round + 1, Field<int>(TurnManager.Instance, "round"));
            Assert.All(BaseGame.map.GetPlayerEntityList(), unit => Assert.False(unit.usedUpAttack));
        }

        [Fact]
        public void DataMapsTakeHeatInfluenceAndThreat()
        {
            StartCampaign();
            HeatMap heat = new HeatMap(fixture.Game.Window, 17, 13, 48);
            List<BaseTile> path = new List<BaseTile> { BaseGame.map.GetTile(WorldPosition.worldPos[4, 4]), BaseGame.map.GetTile(WorldPosition.worldPos[4, 5]) };
            heat.HeatUp(path);
            // Each HeatUp adds 5 to every tile on the path and leaves others alone; 26 calls would
            // reach 130, so reading 100 shows the value stops at 100.
            Assert.Equal((5, 5, 0), (Value<HeatMap.HeatMapObject>(heat, 4, 4), Value<HeatMap.HeatMapObject>(heat, 4, 5), Value<HeatMap.HeatMapObject>(heat, 4, 6)));
            for (int i = 0; i < 25; i++)
            {
                heat.HeatUp(path);
            }
            Assert.Equal(100, Value<HeatMap.HeatMapObject>(heat, 4, 4));

            // Enemy at (2,4), player units at (0,3) and (8,3).
            InfluenceMap influence = new InfluenceMap(fixture.Game.Window, BaseGame.map, 17, 13, 48);
            // An enemy tile seeds +100 and a player tile −100.
            Assert.Equal((100, -100), (Value<InfluenceMap.InfluenceMapObject>(influence, 2, 4), Value<InfluenceMap.InfluenceMapObject>(influence, 0, 3)));
            // The pass runs down each column in place, so below a seed the values fall by 10 %.
            Assert.Equal((-90, -81), (Value<InfluenceMap.InfluenceMapObject>(influence, 0, 4), Value<InfluenceMap.InfluenceMapObject>(influence, 0, 5)));

            // The unit at (8,3) moves 2 and strikes 1 with 5 damage; the one at (0,3) moves 10.
            ThreatMap threat = new ThreatMap(fixture.Game.Window, BaseGame.map, 17, 13, 48);
            Assert.Equal(5, Value<ThreatMap.ThreatMapObject>(threat, 0, 12));
            Assert.Equal(0, Value<ThreatMap.ThreatMapObject>(threat, 16, 12));
            Assert.Equal(10, Value<ThreatMap.ThreatMapObject>(threat, 9, 3));
        }

        [Fact]
        public void JoystickZeroSwitchesToTheKeyboardInTheCampaignOnly()
        {
            // On the title menu joystick 0 disconnecting leaves Controller in place.
            fixture.ToTitleMenu();
            fixture.Pad("0 disconnect");
            Assert.Equal(Settings.Controls.Controller, Settings.control);

            StartCampaign();
            // In the campaign joystick 1 is ignored, while joystick 0 disconnecting switches to
            // Keyboard.
            fixture.Pad("1 disconnect");
            Assert.Equal(Settings.Controls.Controller, Settings.control);
            fixture.Pad("0 disconnect");
            Assert.Equal(Settings.Controls.Keyboard, Settings.control);

            // Under Keyboard the D-pad no longer moves the cursor, while key D, pressed and
            // released and followed by a frame, moves it one column; the key events go straight to
            // InputManager's handlers with a null sender.
            fixture.Right();
            Assert.Equal(0, Cursor.columnPos);
            InputManager.Instance.HandleKeyPressed(null, new KeyEventArgs(new KeyEvent { Code = Keyboard.Key.D }));
            InputManager.Instance.HandleKeyReleased(null, new KeyEventArgs(new KeyEvent { Code = Keyboard.Key.D }));
            fixture.Frame();
            Assert.Equal(1, Cursor.columnPos);

            // Reconnecting joystick 0 brings back Controller and the D-pad moves the cursor again.
            fixture.Pad("0 connect");
            Assert.Equal(Settings.Controls.Controller, Settings.control);
            fixture.Right();
            Assert.Equal(2, Cursor.columnPos);
        }
    }
}
