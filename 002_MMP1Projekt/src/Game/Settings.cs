using MMP1_Projekt.Core.GeneralSystems;
using SFML.Graphics;
using SFML.Window;

namespace MMP1_Projekt.Game
{
	/// <summary>
	/// Global mutable state shared by the whole game. DefaultSetting must run before any binding is
	/// read; until then every uint binding is 0, every key binding is default(Keyboard.Key), and
	/// control is Keyboard (the first enum member).
	/// </summary>
	public static class Settings
	{
		#region Fields

		//Spieler Farben
		public static Color player1Color = Color.Cyan;
		public static Color player2Color = Color.Magenta;
		public static Color player3Color = Color.Yellow;
		public static Color player4Color = Color.Red;

		#endregion Fields

		#region Enums

		/// <summary>
		/// Dient zur bestimmung der Tastenbelegung des Spiels.
		/// </summary>
		public enum Controls
		{
			/// <summary>
			/// Spiel ist auf dem Keyboard spielbar.
			/// </summary>
			Keyboard,

			/// <summary>
			/// Spiel ist mit einem Gamepad spielbar.
			/// </summary>
			Controller
		}

		/// <summary>
		/// Dient zur Zustandserkennung und zum Aufrufen der einzelnen Menü-/Gamezustände.
		/// </summary>
		public enum Gamestate
		{
			/// <summary>
			/// Startmenü
			/// </summary>
			Startmenu,

			/// <summary>
			/// Story/Singleplayer
			/// </summary>
			Campaign,

			/// <summary>
			/// Credits/Mitarbeiter
			/// </summary>
			Credits,

			/// <summary>
			/// Auflistung der Tastenbelegungen
			/// </summary>
			Controls,

			/// <summary>
			/// Lokales Multiplayer-Match
			/// </summary>
			Local_Multiplayer,

			/// <summary>
			/// Members have no explicit values, so inserting a state shifts the numeric value of
			/// every later state. This matters wherever a Gamestate is cast to or from an int.
			/// </summary>
			Joinmenu,

			/// <summary>
			/// Siegerehrung des Multiplayers
			/// </summary>
			Local_Multiplayer_Victory,
		}

		/// <summary>
		/// Dient zur Bestimmung des Multiplayer-Spielmodus.
		/// </summary>
		public enum MultiplayerMode
		{
			/// <summary>
			/// So lange sie noch leben.
			/// </summary>
			ArmyWar = 0,

			/// <summary>
			/// Evolution auf dem Brett.
			/// </summary>
			Evolution = 1,

			/// <summary>
			/// Es dürfen alle miteinander spielen.
			/// </summary>
			FreeForAll = 2
		}

		/// <summary>
		/// Dient zur Bestimmung der Spieleranzahl fürs lokale Multiplayerspiel.
		/// </summary>
		public enum PlayerCount
		{
			/// <summary>
			/// Implicit values run 0 to 4 in order, so casting a member to int gives the player
			/// count it names (Two is 2). Reordering or inserting members breaks that
			/// correspondence.
			/// </summary>
			Zero,  //ad hoc für OnlineModus
			One,	//ad hoc für OnlineModus
			Two,
			Three,
			Four
		}

		/// <summary>
		/// Dient zur Bestimmung der Bewegungsrichtung im Spiel.
		/// </summary>
		public enum MovementDirections
		{
			/// <summary>
			/// Bewegung in die Richtungen: Oben| Unten| Links| Rechts
			/// </summary>
			FourDirections,

			/// <summary>
			/// Diagonale Bewegung: Oben | Unten | Links | Rechts | Oben Links | Oben Rechts | Unten Links | Unten Rechts
			/// </summary>
			EightDirections,
		}

		#endregion Enums

		#region Properties

		// GAMEPAD/KEYBOARD -> Bewegungsbelegung
		public static uint MovementLeft_Controller { get; set; }

		public static uint MovementRight_Controller { get; set; }
		public static uint MovementUp_Controller { get; set; }
		public static uint MovementDown_Controller { get; set; }

		// GAMEPAD -> Erweiterte Bewegung
		public static uint Select_Controller { get; set; }  // GAMEPAD -> Select
		public static uint Deselect_Controller { get; set; }  //GAMEPAD -> Deselect

		public static uint EndTurn_Controller { get; set; } // GAMEPAD -> Beenden eines Zugs
		public static uint Start_Controller { get; set; } //GAMEPAD -> Eingabe zum starten des Spiels

		//KEYBOARD -> Bewegungsbelegung
		public static Keyboard.Key MovementLeft_Keyboard { get; set; }

		public static Keyboard.Key MovementRight_Keyboard { get; set; }
		public static Keyboard.Key MovementUp_Keyboard { get; set; }
		public static Keyboard.Key MovementDown_Keyboard { get; set; }

		public static Keyboard.Key Select_Keyboard { get; set; }    // KEYBOARD -> Select
		public static Keyboard.Key Deselect_Keyboard { get; set; }    // KEYBOARD -> Deselect

		public static Keyboard.Key EndTurn_Keyboard { get; set; }  //KEYBOARD -> Beenden eines Zugs
		public static Keyboard.Key Start_Keyboard { get; set; }    // KEYBOARD -> Eingabe zum starten des Spiels

		/// <summary>
		/// Chooses which of the two binding sets is read. Both sets always hold values, so
		/// switching devices needs no re-initialisation.
		/// </summary>
		public static Controls control { get; set; }  //GAMEPAD/KEYBOARD -> Status der Eingabe

		public static Gamestate gState { get; set; } //Aktueller Spielstatus
		public static MultiplayerMode gMode { get; set; } //Spielmodus

		public static PlayerCount pCount { get; set; } //Spieleranzahl am Anfang

		public static MovementDirections movementDir { get; set; } // Aktuelle Bewegungsrichtung im Spiel


		#endregion Properties

		#region Methods

		///setzt alle Werte der einzelnen Belegung der On-/Offline-Eingabegeräte
		/// Grundbelegung.
		public static void DefaultSetting()
		{
			// GAMESTATES
			Settings.control = Settings.Controls.Controller;
			// DefaultSetting also resets the game state and mode. Calling it after startup
			// therefore sends the game back to the start menu, not only the bindings.
			Settings.gState = Settings.Gamestate.Startmenu;
			Settings.gMode = Settings.MultiplayerMode.ArmyWar;
			// Starts at Zero, so a player count has to be chosen before a local match uses it.
			Settings.pCount = Settings.PlayerCount.Zero;
			Settings.movementDir = Settings.MovementDirections.FourDirections;

			//Controller
			Settings.MovementLeft_Controller = 98;  //B
			// Controller movement values are stored as plain uint and used as given. The trailing
			// letters are the labels already attached to them.
			Settings.MovementRight_Controller = 99; //C
			Settings.MovementUp_Controller = 97;    //A
			Settings.MovementDown_Controller = 96;  //X

			// Action bindings are small uint indices, kept separate from the movement values
			// above. Two actions given the same number could not be told apart.
			Settings.Select_Controller = 0;  //y
			Settings.Deselect_Controller = 1; //b
			Settings.EndTurn_Controller = 3;  //a
			Settings.Start_Controller = 7;    //start -> mapped

			//Tastatur
			Settings.MovementLeft_Keyboard = Keyboard.Key.A;
			// Default keyboard movement is WASD. None of these keys repeats among the keyboard
			// action keys below, so every keyboard input maps to one action.
			Settings.MovementRight_Keyboard = Keyboard.Key.D;
			Settings.MovementUp_Keyboard = Keyboard.Key.W;
			Settings.MovementDown_Keyboard = Keyboard.Key.S;

			Settings.Select_Keyboard = Keyboard.Key.Space; //y
			Settings.Deselect_Keyboard = Keyboard.Key.Escape; //b
			Settings.EndTurn_Keyboard = Keyboard.Key.Enter;  //a

			//Start
			Settings.Start_Keyboard = Keyboard.Key.Backspace;
		}

		/// <summary>
		/// Wechselt die Grundbelegung entweder vom Controller auf die Tastatur oder anders rum
		/// </summary>
		public static void ToggleControls()   // Toggle-HilfsMethode
		{
			// Only the two existing members are handled. A third Controls member would fall
			// through both branches and leave control unchanged.
			if (Settings.control == Settings.Controls.Keyboard)
			{
				Settings.control = Settings.Controls.Controller;
			}
			else if (Settings.control == Settings.Controls.Controller)
			{
				Settings.control = Settings.Controls.Keyboard;
			}
		}

		/// <summary>
		/// Insgesamt handelt es sich um alle Zugriffs-/ Speicherpfade für textuelle Ressourcen.
		/// </summary>
		public static void SettingUpAssetManager()
		{
			//ASSETMANAGER

			//UI/TEXTURE -> Cursor
			AssetManager.Instance.LoadTexture(TextureKey.CursorSilver, "./Assets/sprites/cursor/Cursor_Silver.png");
			// Every path starts with "./", so it resolves against the current working directory,
			// not the executable's folder. Starting the game from another directory makes these
			// loads look in the wrong place.
			AssetManager.Instance.LoadTexture(TextureKey.CursorGold, "./Assets/sprites/cursor/Cursor_Gold.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorLightBlue, "./Assets/sprites/cursor/Cursor_LightBlue.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorDarkBlue, "./Assets/sprites/cursor/Cursor_DarkBlue.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorGreen, "./Assets/sprites/cursor/Cursor_Green.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorRed, "./Assets/sprites/cursor/Cursor_Red.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorPink, "./Assets/sprites/cursor/Cursor_Pink.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorViolet, "./Assets/sprites/cursor/Cursor_Violet.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorBlackWhite, "./Assets/sprites/cursor/Cursor_BlackWhite.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorWhiteBlack, "./Assets/sprites/cursor/Cursor_WhiteBlack.png");
			AssetManager.Instance.LoadTexture(TextureKey.CursorRainbow, "./Assets/sprites/cursor/Cursor_Rainbow.png");

			//WORLD -> Spielfeld
			AssetManager.Instance.LoadTexture(TextureKey.WorldGrid, "./Assets/sprites/world/WorldGrid.png");

			//TILES -> World-Tile
			AssetManager.Instance.LoadTexture(TextureKey.MoveTile, "./Assets/sprites/tile/general/Move_Tile.png");
			// Each TextureKey is loaded exactly once here. A key that is never loaded has nothing
			// behind it when the game asks for it, so new keys need a matching load line.
			AssetManager.Instance.LoadTexture(TextureKey.AttackTile, "./Assets/sprites/tile/general/Attack_Tile.png");
			AssetManager.Instance.LoadTexture(TextureKey.HealTile, "./Assets/sprites/tile/general/Heal_Tile.png");
			AssetManager.Instance.LoadTexture(TextureKey.PathTile, "./Assets/sprites/tile/general/Path_Tile.png");
			AssetManager.Instance.LoadTexture(TextureKey.PickUpTile, "./Assets/sprites/tile/general/PickUp_Tile.png");
			AssetManager.Instance.LoadTexture(TextureKey.GrassSimple, "./Assets/sprites/tile/woods/Grass_Tile_Simple.png");
			AssetManager.Instance.LoadTexture(TextureKey.Grass, "./Assets/sprites/tile/woods/Grass_Tile.png");

			//CHARACTER -> Spielsteine
			AssetManager.Instance.LoadTexture(TextureKey.BatViolet, "./Assets/sprites/character/Bat_Violet.png");
			// The coloured bat variants are separate textures, one file per colour, not a single
			// sprite tinted at runtime.
			AssetManager.Instance.LoadTexture(TextureKey.BatBlue, "./Assets/sprites/character/Bat_Blue.png");
			AssetManager.Instance.LoadTexture(TextureKey.BatRed, "./Assets/sprites/character/Bat_Red.png");
			AssetManager.Instance.LoadTexture(TextureKey.BatGreen, "./Assets/sprites/character/Bat_Green.png");

			// SoldierSpeer's key and file name are spelled the same way. Renaming one without the
			// other breaks the lookup or the file path.
			AssetManager.Instance.LoadTexture(TextureKey.SoldierAxe, "./Assets/sprites/character/Soldier_Axe.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierBow, "./Assets/sprites/character/Soldier_Bow.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierGeneric, "./Assets/sprites/character/Soldier_Generic.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierMagic, "./Assets/sprites/character/Soldier_Magic.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierSpeer, "./Assets/sprites/character/Soldier_Speer.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierSword, "./Assets/sprites/character/Soldier_Sword.png");
			AssetManager.Instance.LoadTexture(TextureKey.SoldierSwordShield, "./Assets/sprites/character/Soldier_Sword_Shield.png");

			//CONTROLS -> Button_Layouts
			AssetManager.Instance.LoadTexture(TextureKey.ControlsXBox, "./Assets/sprites/controls/XBox.png");

			//TEXT -> Schriftart
			AssetManager.Instance.LoadFont(FontKey.Arial, "./Assets/fonts/arial.ttf");
		}

		#endregion Methods
	}
}
