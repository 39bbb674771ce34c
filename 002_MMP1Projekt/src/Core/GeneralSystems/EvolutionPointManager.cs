/*
 * Tracks evolution points for up to four players in separate counters and records which players
 * take part. Init resets everything, sets the existence flags from Settings.pCount and then hands
 * out the starting points, in that order, because the initial deal reads the flags. Awards and
 * spending go to whichever player TurnManager reports as the current turn, except the
 * player-defeated award, which goes to every existing player. UpdateScore turns the counters into
 * text objects and queues them on draw layer 9.
 */
using MMP1_Projekt.Game;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace MMP1_Projekt.Core.GeneralSystems
{
    class EvolutionPointManager
    {
        /// <summary>
        /// Built lazily on first access of Instance and shared by every caller after that.
        /// </summary>
        private static EvolutionPointManager instance;
        public static EvolutionPointManager Instance 
        {
            get 
            {
                if (instance == null)
                {
                    instance = new EvolutionPointManager();
                }
                return instance;
            }
        }
        /// <summary>
        /// These three amounts are static, so they are shared by any instance of the manager.
        /// </summary>
        private static int initalPoints = 50;
        private static int pointsPlayerDefeated = 10;
        private static int pointsEntityDefeated = 5;

        /// <summary>
        /// Public fields that outside code can also write; only ResetManager sets them back to
        /// zero.
        /// </summary>
        public int player1Points;
        public int player2Points;
        public int player3Points;
        public int player4Points;

        /// <summary>
        /// Set only by CheckPlayerCount; read by the player-defeated award, the initial deal and
        /// nothing else here.
        /// </summary>
        public bool player1Exists = false;
        public bool player2Exists = false;
        public bool player3Exists = false;
        public bool player4Exists = false;

        //----------------------PUBLIC FUNCTIONS!--------------------------------------------------------
        public void Init()
        {
            //Set Bools to False
            ResetManager();
            
            //Check each player Setting to set the bools
            CheckPlayerCount();

            //Give each initial Evolutionpoints
            DealInitialPoints();
        }

        /// <summary>
        /// Example: with three players, each call adds 10 to players 1, 2 and 3, and player 4's
        /// balance is untouched.
        /// </summary>
        public void DealPointsPlayerDefeated()
        {
            if (player1Exists)
                player1Points += pointsPlayerDefeated;
            if (player2Exists)
                player2Points += pointsPlayerDefeated;
            if (player3Exists)
                player3Points += pointsPlayerDefeated;
            if (player4Exists)
                player4Points += pointsPlayerDefeated;
        }
        public void DealPointsEntityDefeated()
        {
            // Only the four player turns are handled; any other currentTurn value awards nothing.
            switch (TurnManager.Instance.currentTurn)
            {
                case TurnManager.Turn.Player1:
                    player1Points += pointsEntityDefeated;
                    break;
                case TurnManager.Turn.Player2:
                    player2Points += pointsEntityDefeated;
                    break;
                case TurnManager.Turn.Player3:
                    player3Points += pointsEntityDefeated;
                    break;
                case TurnManager.Turn.Player4:
                    player4Points += pointsEntityDefeated;
                    break;
            }
        }

        /// <summary>
        /// Throw Data in the Manager.
        /// Is used by clickable Buttons
        /// </summary>
        /// <param name="pointsDeal"></param>
        public void DealPoints(int pointsDeal)
        {
            // Applies the amount to the current player only; a negative pointsDeal lowers that
            // balance.
            switch (TurnManager.Instance.currentTurn)
            {
                case TurnManager.Turn.Player1:
                    player1Points += pointsDeal;
                    break;
                case TurnManager.Turn.Player2:
                    player2Points += pointsDeal;
                    break;
                case TurnManager.Turn.Player3:
                    player3Points += pointsDeal;
                    break;
                case TurnManager.Turn.Player4:
                    player4Points += pointsDeal;
                    break;
            }
        }

        /// <summary>
        /// Mirror of DealPoints, so SpendPoints(x) after DealPoints(x) in the same turn restores
        /// the balance.
        /// </summary>
        public void SpendPoints(int pointsSpend)
        {
            switch (TurnManager.Instance.currentTurn)
            {
                case TurnManager.Turn.Player1:
                    player1Points -= pointsSpend;
                    break;
                case TurnManager.Turn.Player2:
                    player2Points -= pointsSpend;
                    break;
                case TurnManager.Turn.Player3:
                    player3Points -= pointsSpend;
                    break;
                case TurnManager.Turn.Player4:
                    player4Points -= pointsSpend;
                    break;
            }
        }

        public void UpdateScore()
        {
           // Every call builds five new Text objects from the current counters, so the shown
           // values are the balances at the moment of the call.
           Text titleText = new Text("Points", AssetManager.Instance.fontDict[FontKey.Arial], 18);
           Text player1Text = new Text("P1: " + player1Points.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
           Text player2Text = new Text("P2: " + player2Points.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
           Text player3Text = new Text("P3: " + player3Points.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);
           Text player4Text = new Text("P4: " + player4Points.ToString(), AssetManager.Instance.fontDict[FontKey.Arial], 16);

           // Entries are stacked 20 pixels apart at x 4, from the title at y 516 down to player 4
           // at y 596.
           titleText.Position = new Vector2f(4, 516);
           player1Text.Position = new Vector2f(4, 536);
           player2Text.Position = new Vector2f(4, 556);
           player3Text.Position = new Vector2f(4, 576);
           player4Text.Position = new Vector2f(4, 596);


            // The title is queued for every player count; the player lines are queued only for
            // Two, Three or Four.
            DrawManager.Instance.AddToLayer(titleText, DrawManager.DrawLayer.Layer_9);

            // Mirrors CheckPlayerCount, so player N's line is shown exactly when player N's flag
            // would be set.
            switch (Settings.pCount)
            {
                case Settings.PlayerCount.Two:
                    DrawManager.Instance.AddToLayer(player1Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player2Text, DrawManager.DrawLayer.Layer_9);
                    break;
                case Settings.PlayerCount.Three:
                    DrawManager.Instance.AddToLayer(player1Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player2Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player3Text, DrawManager.DrawLayer.Layer_9);
                    break;
                case Settings.PlayerCount.Four:
                    DrawManager.Instance.AddToLayer(player1Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player2Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player3Text, DrawManager.DrawLayer.Layer_9);
                    DrawManager.Instance.AddToLayer(player4Text, DrawManager.DrawLayer.Layer_9);
                    break;
            }
        }

        //----------------------PRIVATE FUNCTIONS!

        /// <summary>
        /// Reset every value to its original Value
        /// </summary>
        private void ResetManager()
        {
            // Flags are cleared before CheckPlayerCount, which only ever sets flags to true and
            // would otherwise keep players from an earlier game.
            player1Exists = false;
            player2Exists = false;
            player3Exists = false;
            player4Exists = false;

            player1Points = 0;
            player2Points = 0;
            player3Points = 0;
            player4Points = 0;
        }
        private void CheckPlayerCount()
        {
            // Any PlayerCount value other than Two, Three or Four leaves all four flags false.
            switch(Settings.pCount)
            {
                case Settings.PlayerCount.Two:
                    player1Exists = true;
                    player2Exists = true;
                    break;

                case Settings.PlayerCount.Three:
                    player1Exists = true;
                    player2Exists = true;
                    player3Exists = true;
                    break;

                case Settings.PlayerCount.Four:
                    player1Exists = true;
                    player2Exists = true;
                    player3Exists = true;
                    player4Exists = true;
                    break;
            }
        }
        private void DealInitialPoints()
        {
            // Player 1 gets the starting points without a check of player1Exists. The others get
            // them only when their flag is set, so absent players keep the zero that ResetManager
            // left.
            player1Points = initalPoints;
            if (player2Exists)
                player2Points = initalPoints;
            if (player3Exists)
                player3Points = initalPoints;
            if (player4Exists)
                player4Points = initalPoints;
        }
    }
}
