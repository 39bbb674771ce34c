/*
 * Runs the turn order of a match on a GridMap. Init picks the first side from the game state.
 * EndTurn moves currentTurn to the next side and calls that side's turn method, which refreshes
 * units and the shared Cursor. In campaign the order is Player, then Enemy if enemies remain, then
 * Neutral, then back to Player; in local multiplayer the seats rotate, skipping seats without
 * units and saving and restoring each seat's cursor position. UpdateDisplay draws the current-turn
 * label each frame and, for a short time after each EndTurn, a large seat banner, while
 * AutomaticTurnEnd ends the turn once every unit of the current side has attacked.
 */
using MMP1_Projekt.Core.AI;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.Loop;
using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;
using static MMP1_Projekt.Game.Settings;

namespace MMP1_Projekt.Game
{
    class TurnManager
    {
        /// <summary>
        /// Side whose turn it is. EndTurn writes it before calling the next turn method, and
        /// ResetEntities, UpdateDisplay and AutomaticTurnEnd read it.
        /// </summary>
        public Turn currentTurn;

        private GridMap map;
        /// <summary>
        /// Counts campaign player turns: Init sets it to 0 and the first PlayerTurn raises it to 1.
        /// Multiplayer turns leave it unchanged.
        /// </summary>
        private int round;

        /// <summary>
        /// Set together with roundChangeTime by EndTurn. While it is true, UpdateDisplay draws
        /// transitionText and counts roundChangeTime down.
        /// </summary>
        private bool showRoundChange;
        private float roundChangeTime;
        private Text transitionText = new Text();

        private static TurnManager instance;
        /// <summary>
        /// Created on first access and returned on every later access, so all callers share one
        /// turn state.
        /// </summary>
        public static TurnManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TurnManager();
                }
                return instance;
            }
        }

        public TurnManager()
        {
        }

        /// <summary>
        /// Player, Enemy and Neutral are the campaign sides; Player1 to Player4 are the local
        /// multiplayer seats.
        /// </summary>
        public enum Turn
        {
            Player,
            Enemy,
            Neutral,
            Player1,
            Player2,
            Player3,
            Player4,
        }

        /// <summary>
        /// Must be called with the map before EndTurn or AutomaticTurnEnd, since every turn method
        /// reads map. For game states other than Campaign and Local_Multiplayer it sets no turn and
        /// calls no turn method.
        /// </summary>
        public void Init(GridMap m)
        {
            this.map = m;
            round = 0;

            switch (gState) {
                case Gamestate.Campaign:
                    currentTurn = Turn.Player;
                    // PlayerTurn raises round from 0 to 1 and readies the player units.
                    PlayerTurn();
                    break;
                case Gamestate.Local_Multiplayer:
                    currentTurn = Turn.Player1;
                    Player1Turn();
                    break;
            }
        }



        /// <summary>
        /// Campaign player turn: gives every player unit its full move and a fresh move and attack,
        /// and ends the defend it took in its last turn.
        /// </summary>
        private void PlayerTurn()
        {
            round++;
            foreach (BaseEntity b in this.map.GetPlayerEntityList())
            {
                b.moveDistance = b.maxMoveDistance;
                b.usedUpMove = false;
                b.usedUpAttack = false;
                b.ResetDefend();
            }

            Cursor.gridActive = true;
        }

        /// <summary>
        /// Hands control straight back to EndTurn, which moves on to Neutral or Player. Ending the
        /// player turn in campaign therefore runs through Enemy and Neutral within the same call
        /// and comes back to PlayerTurn.
        /// </summary>
        private void EnemyTurn()
        {
            foreach (BaseEntity b in this.map.GetEnemyEntityList())
            {
                
            }
            EndTurn();
        }

        /// <summary>
        /// Like EnemyTurn, this returns at once to EndTurn, which then starts PlayerTurn.
        /// </summary>
        private void NeutralTurn()
        {
            foreach (BaseEntity b in this.map.GetNeutralEntityList())
            {
                
            }
            EndTurn();
        }

        /// <summary>
        /// Kept across calls, so the color set for a multiplayer seat stays on the sprite. Campaign
        /// turns leave its color unchanged.
        /// </summary>
        private Sprite showSprite = new Sprite(AssetManager.Instance.textureDict[TextureKey.SoldierGeneric]);

        /// <summary>
        /// Builds fresh label texts on every call and queues them with DrawManager, so it must run
        /// each frame for the label to stay visible. All positions are fixed screen coordinates.
        /// </summary>
        public void UpdateDisplay(GameLoop gameLoop)
        {
            Text currentlyText = new Text("Currently", AssetManager.Instance.fontDict[FontKey.Arial], 18);
            Text turnText = new Text();
            switch (currentTurn)
            {
                case Turn.Player:
                    turnText = new Text("Player", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    break;
                case Turn.Player1:
                    turnText = new Text("Player 1", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    showSprite.Color = player1Color;
                    break;
                case Turn.Player2:
                    turnText = new Text("Player 2", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    showSprite.Color = player2Color;
                    break;
                case Turn.Player3:
                    turnText = new Text("Player 3", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    showSprite.Color = player3Color;
                    break;
                case Turn.Player4:
                    turnText = new Text("Player 4", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    showSprite.Color = player4Color;
                    break;
                case Turn.Enemy:
                    turnText = new Text("Enemy", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    break;
                case Turn.Neutral:
                    turnText = new Text("Neutral", AssetManager.Instance.fontDict[FontKey.Arial], 16);
                    break;
            }
            currentlyText.Position = new Vector2f(916, 516);
            turnText.Position = new Vector2f(916, 536);
            showSprite.Position = new Vector2f(935, 560);
            DrawManager.Instance.AddToLayer(currentlyText, DrawManager.DrawLayer.Layer_9);
            DrawManager.Instance.AddToLayer(turnText, DrawManager.DrawLayer.Layer_9);
            DrawManager.Instance.AddToLayer(showSprite, DrawManager.DrawLayer.Layer_0);

            // Animation of Round Change
            if (showRoundChange)
            {
                // The check comes before the subtraction, so the banner is still drawn on the call
                // that clears the flag. Example with DeltaTime 0.5: three calls bring the timer
                // from 1.5 to 1.0, 0.5 and 0. The fourth call sees 0, clears the flag and still
                // draws, and the fifth draws nothing.
                if (roundChangeTime <= 0)
                    showRoundChange = false;

                roundChangeTime -= gameLoop.GameTime.DeltaTime;
                // Only multiplayer seats rebuild transitionText. Other turns leave it unchanged,
                // and it starts as an empty text.
                switch (currentTurn)
                {
                    case Turn.Player1:
                        transitionText = new Text("Player 1", AssetManager.Instance.fontDict[FontKey.Arial], 86);
                        break;
                    case Turn.Player2:
                        transitionText = new Text("Player 2", AssetManager.Instance.fontDict[FontKey.Arial], 86);
                        break;
                    case Turn.Player3:
                        transitionText = new Text("Player 3", AssetManager.Instance.fontDict[FontKey.Arial], 86);
                        break;
                    case Turn.Player4:
                        transitionText = new Text("Player 4", AssetManager.Instance.fontDict[FontKey.Arial], 86);
                        break;
                }
                DrawManager.Instance.AddToLayer(transitionText, DrawManager.DrawLayer.Layer_Transition);
            }
        }

        /// <summary>
        /// Starts the banner timer, then picks the next side from currentTurn and the game state.
        /// It assigns currentTurn before calling the turn method, because ResetEntities compares
        /// unit owners with currentTurn.
        /// </summary>
        public void EndTurn()
        {
            showRoundChange = true;
            roundChangeTime = 1.5f;

            switch (gState)
            {
                case Gamestate.Campaign:
                    switch (currentTurn)
                    {
                        case Turn.Player:
                            // Runs before the enemy and neutral turns start.
                            DataMapManager.Instance.UpdateWithTurnManager();
                            // With no enemies left, the enemy turn is skipped and Neutral follows
                            // at once.
                            if (this.map.GetEnemyEntityList().Count > 0)
                            {
                                currentTurn = Turn.Enemy;
                                EnemyTurn();
                                break;
                            }

                            currentTurn = Turn.Neutral;
                            NeutralTurn();
                            break;
                        case Turn.Enemy:
                            // Neutral is skipped when no neutral units remain.
                            if (this.map.GetNeutralEntityList().Count > 0)
                            {
                                currentTurn = Turn.Neutral;
                                NeutralTurn();
                                break;
                            }

                            currentTurn = Turn.Player;
                            PlayerTurn();
                            break;
                        case Turn.Neutral:
                            currentTurn = Turn.Player;
                            PlayerTurn();
                            break;
                    }
                    break;
                case Gamestate.Local_Multiplayer:
                    switch (currentTurn)
                    {
                        case Turn.Player1:
                            // The outgoing seat's cursor position is saved first, since the
                            // incoming seat's turn method overwrites Cursor.columnPos and rowPos.
                            Cursor.columnPos_Player1 = Cursor.columnPos;
                            Cursor.rowPos_Player1 = Cursor.rowPos;

                            // A seat with no units is passed over. With three players, seat 2 is
                            // checked and seat 3 is taken otherwise. With four, seats 2 and 3 are
                            // checked in order and seat 4 is the fallback. Any other count goes to
                            // seat 2 without a check.
                            if (pCount == PlayerCount.Three)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(2).Count > 0)
                                {
                                    currentTurn = Turn.Player2;
                                    Player2Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player3;
                                    Player3Turn();
                                }
                            }
                            else if(pCount == PlayerCount.Four)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(2).Count > 0)
                                {
                                    currentTurn = Turn.Player2;
                                    Player2Turn();
                                }
                                else if (this.map.GetPlayerEntityList_Local_Multiplayer(3).Count > 0)
                                {
                                    currentTurn = Turn.Player3;
                                    Player3Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player4;
                                    Player4Turn();
                                }
                            }
                            else
                            {
                                currentTurn = Turn.Player2;
                                Player2Turn();
                            }
                            break;

                        case Turn.Player2:
                            Cursor.columnPos_Player2 = Cursor.columnPos;
                            Cursor.rowPos_Player2 = Cursor.rowPos;

                            // With three players, seat 3 is tried and the turn wraps to seat 1
                            // otherwise. With four, seats 3 and 4 are tried before falling back to
                            // seat 1.
                            if (pCount == PlayerCount.Three)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(3).Count > 0)
                                {
                                    currentTurn = Turn.Player3;
                                    Player3Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player1;
                                    Player1Turn();
                                }
                            }
                            else if (pCount == PlayerCount.Four)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(3).Count > 0)
                                {
                                    currentTurn = Turn.Player3;
                                    Player3Turn();
                                }
                                else if (this.map.GetPlayerEntityList_Local_Multiplayer(4).Count > 0)
                                {
                                    currentTurn = Turn.Player4;
                                    Player4Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player1;
                                    Player1Turn();
                                }
                            }
                            else
                            {
                                currentTurn = Turn.Player1;
                                Player1Turn();
                            }
                            break;

                        case Turn.Player3:
                            Cursor.columnPos_Player3 = Cursor.columnPos;
                            Cursor.rowPos_Player3 = Cursor.rowPos;

                            // With three players the turn wraps to seat 1, or to seat 2 if seat 1
                            // has no units. With four, it tries seat 4, then seat 1, and falls
                            // back to seat 2.
                            if (pCount == PlayerCount.Three)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(1).Count > 0)
                                {
                                    currentTurn = Turn.Player1;
                                    Player1Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player2;
                                    Player2Turn();
                                }
                            }
                            else if(pCount == PlayerCount.Four)
                            {
                                if (this.map.GetPlayerEntityList_Local_Multiplayer(4).Count > 0)
                                {
                                    currentTurn = Turn.Player4;
                                    Player4Turn();
                                }
                                else if(this.map.GetPlayerEntityList_Local_Multiplayer(1).Count > 0)
                                {
                                    currentTurn = Turn.Player1;
                                    Player1Turn();
                                }
                                else
                                {
                                    currentTurn = Turn.Player2;
                                    Player2Turn();
                                }
                            }
                            break;

                        case Turn.Player4:
                            Cursor.columnPos_Player4 = Cursor.columnPos;
                            Cursor.rowPos_Player4 = Cursor.rowPos;

                            // Player4Turn is only reached from the four-player branches, so this
                            // tries seats 1 and 2 and falls back to seat 3 without checking
                            // pCount.
                            if (this.map.GetPlayerEntityList_Local_Multiplayer(1).Count > 0)
                            {
                                currentTurn = Turn.Player1;
                                Player1Turn();
                            }
                            else if (this.map.GetPlayerEntityList_Local_Multiplayer(2).Count > 0)
                            {
                                currentTurn = Turn.Player2;
                                Player2Turn();
                            }
                            else
                            {
                                currentTurn = Turn.Player3;
                                Player3Turn();
                            }
                            break;
                    }

                    // In Evolution mode, 10 evolution points are dealt on every seat change, after
                    // the next seat has been set up.
                    if(gMode == MultiplayerMode.Evolution)
                    {
                        EvolutionPointManager.Instance.DealPoints(10);
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores the cursor saved for seat 1 and clears any selection left from the previous
        /// seat. It then resets the units before grid input is turned back on.
        /// </summary>
        private void Player1Turn()
        {
            Cursor.LoadTextureMultiplayer("normal");
            Cursor.columnPos = Cursor.columnPos_Player1;
            Cursor.rowPos = Cursor.rowPos_Player1;
            Cursor.selectedEntity = null;
            ResetEntities();
            Cursor.gridActive = true;
        }

        /// <summary>
        /// Same steps as Player1Turn, using the cursor position saved for seat 2.
        /// </summary>
        private void Player2Turn()
        {
            Cursor.LoadTextureMultiplayer("normal");
            Cursor.columnPos = Cursor.columnPos_Player2;
            Cursor.rowPos = Cursor.rowPos_Player2;
            Cursor.selectedEntity = null;
            ResetEntities();
            Cursor.gridActive = true;
        }

        /// <summary>
        /// Same steps as Player1Turn, using the cursor position saved for seat 3.
        /// </summary>
        private void Player3Turn()
        {
            Cursor.LoadTextureMultiplayer("normal");
            Cursor.columnPos = Cursor.columnPos_Player3;
            Cursor.rowPos = Cursor.rowPos_Player3;
            Cursor.selectedEntity = null;
            ResetEntities();
            Cursor.gridActive = true;
        }

        /// <summary>
        /// Same steps as Player1Turn, using the cursor position saved for seat 4.
        /// </summary>
        private void Player4Turn()
        {
            Cursor.LoadTextureMultiplayer("normal");
            Cursor.columnPos = Cursor.columnPos_Player4;
            Cursor.rowPos = Cursor.rowPos_Player4;
            Cursor.selectedEntity = null;
            ResetEntities();
            Cursor.gridActive = true;
        }

        /// <summary>
        /// Resets units of all seats, not only the seat whose turn begins. Defend lasts through the
        /// other seats' turns, so only the units of the seat whose turn begins leave it.
        /// </summary>
        private void ResetEntities() 
        {
            foreach (BaseEntity b in this.map.GetAllPlayerEntities())
            {
                b.moveDistance = b.maxMoveDistance;
                b.usedUpMove = false;
                b.usedUpAttack = false;
                // Owner and Turn list the seats Player1 to Player4 at the same places.
                if ((int)b.isOwnedBy == (int)currentTurn)
                {
                    b.ResetDefend();
                }

                // Sets each unit's sprite color back to its seat color. Owners outside Player1 to
                // Player4 keep their current color.
                switch(b.isOwnedBy)
                {
                    case BaseEntity.Owner.Player1:
                        b.sprite.Color = player1Color;
                        break;
                    case BaseEntity.Owner.Player2:
                        b.sprite.Color = player2Color;
                        break;
                    case BaseEntity.Owner.Player3:
                        b.sprite.Color = player3Color;
                        break;
                    case BaseEntity.Owner.Player4:
                        b.sprite.Color = player4Color;
                        break;
                }
            }
        }

        /// <summary>
        /// Ends the turn once every unit in the current side's list has used its attack; unused
        /// moves do not keep the turn open. An empty list leaves played true, so the turn ends at
        /// once. This happens for a seat with no units, and for Enemy or Neutral turns, which
        /// select no list.
        /// </summary>
        public void AutomaticTurnEnd()
        {
            List<BaseEntity> isInListPlayed = new List<BaseEntity>();

            switch (currentTurn)
            {
                case Turn.Player:
                    isInListPlayed = this.map.GetPlayerEntityList();
                    break;
                case Turn.Player1:
                    isInListPlayed = map.GetPlayerEntityList_Local_Multiplayer(1);
                    break;
                case Turn.Player2:
                    isInListPlayed = map.GetPlayerEntityList_Local_Multiplayer(2);
                    break;
                case Turn.Player3:
                    isInListPlayed = map.GetPlayerEntityList_Local_Multiplayer(3);
                    break;
                case Turn.Player4:
                    isInListPlayed = map.GetPlayerEntityList_Local_Multiplayer(4);
                    break;
            }

            bool played = true;
            // Example: three units with usedUpAttack true, true and false leave played false, so
            // the turn stays open.
            foreach (BaseEntity b in isInListPlayed)
            {
                if(!b.usedUpAttack)
                {
                    played = false;
                }
            }

            if(played)
            {
                EndTurn();
            }
        }
    }
}
