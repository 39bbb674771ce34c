/*
 * Turns SFML window events from the keyboard and from up to four joysticks into per-key boolean
 * tables that the game polls. Init subscribes the event handlers and seeds every table. From then
 * on each key or button carries three flags: Pressed while it is held, Down after its press event,
 * and Up after its release event. Update clears every Down and Up flag, so those two read true
 * only until the next Update, while Pressed lasts until the release. Joystick events reach a
 * player's tables by matching the event's JoystickId against the player ids that SetJoystickID
 * fills in the join menu. The button getters choose whose table to read from Settings.gState and,
 * in local multiplayer, from TurnManager's current turn.
 */
using System;
using System.Collections.Generic;
using SFML.Window;
using MMP1_Projekt.Game;
namespace MMP1_Projekt.Core.GeneralSystems
{
    /// <summary>
    /// Der InputManager prüft den aktuellen Input und speichert ihn in Variablen, die Werte wie isButtonPressed / isButtonDown / isButtonUp speichern
    /// </summary>
    public class InputManager
    {
        //joystick.IsButtonPressed(0, index) index also Button nummer ist der integrierte Zählindex zum Beispiel Controllerbuttonnummer A = 0, B = 1
        #region Variables

        //Dictionaries für jeden Controller Key und ob er isKeyPressed ist in jedem Frame und wenn die key preesed ist wird also [key] = true
        #region Dictionaries
        private Dictionary<Keyboard.Key, bool> isKeyPressed = new Dictionary<Keyboard.Key, bool>();
        /// <summary>
        /// Set true by a key press event and cleared by Update, so it marks only the frames between
        /// that press and the next Update. Key repeat is switched off in Init, so holding a key
        /// does not set it again.
        /// </summary>
        private Dictionary<Keyboard.Key, bool> isKeyDown = new Dictionary<Keyboard.Key, bool>();
        /// <summary>
        /// Set true by a key release event and cleared by Update, so it is the one-shot counterpart
        /// of isKeyDown for the moment a key is let go.
        /// </summary>
        private Dictionary<Keyboard.Key, bool> isKeyUp = new Dictionary<Keyboard.Key, bool>();

        /// <summary>
        /// Player 1's button tables, keyed by SFML button index plus the codes 96 to 99 that
        /// HandleJoystickMovement writes for the pad directions. The three tables follow the same
        /// Pressed/Down/Up scheme as the keyboard tables.
        /// </summary>
        private Dictionary<uint, bool> isButtonPressed_Player1 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonDown_Player1 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonUp_Player1 = new Dictionary<uint, bool>();

        /// <summary>
        /// Player 2's tables, written only by events whose JoystickId equals player2ID.
        /// </summary>
        private Dictionary<uint, bool> isButtonPressed_Player2 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonDown_Player2 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonUp_Player2 = new Dictionary<uint, bool>();

        /// <summary>
        /// Player 3's tables, written only by events whose JoystickId equals player3ID.
        /// </summary>
        private Dictionary<uint, bool> isButtonPressed_Player3 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonDown_Player3 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonUp_Player3 = new Dictionary<uint, bool>();

        /// <summary>
        /// Player 4's tables, written only by events whose JoystickId equals player4ID.
        /// </summary>
        private Dictionary<uint, bool> isButtonPressed_Player4 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonDown_Player4 = new Dictionary<uint, bool>();
        private Dictionary<uint, bool> isButtonUp_Player4 = new Dictionary<uint, bool>();

       
        #endregion

        /// <summary>
        /// Controller_ID1 ist quasi Joystick Nummer 1 sobald man im joystick Menu "A" drückt dann wird es player1ID wenn das ein anderer drückt und sich die Variable dann nicht mehr in seinen Standartwert # 99 befindet wird es im joystickmenü erkannt.
        /// </summary>
        private uint player1ID; // P1
        /// <summary>
        /// Every joystick event is compared against each of these ids. A uint field starts at 0, so
        /// until ResetJoystickID or SetJoystickID changes them, all four slots match joystick 0.
        /// </summary>
        private uint player2ID; // P2
        private uint player3ID; // P3
        private uint player4ID; // P4

        /// <summary>
        /// These are slot-taken flags for SetJoystickID. Once a slot is assigned, its flag stays
        /// true until ResetJoystickID, so later joins move on to the next free slot.
        /// </summary>
        private bool isJoystickID1; //bool der dafür sorgt, das der gleiche Joystick nicht zwei mal hintereinander eingelesen wird die jedesmal einen Frame lang 
        private bool isJoystickID2;
        private bool isJoystickID3;
        private bool isJoystickID4;

        /// <summary>
        /// Holds the shared instance that the Instance property creates, so every caller reads and
        /// writes the same tables.
        /// </summary>
        private static InputManager instance; //Singleton-Instanz

        /// <summary>
        /// Creates the instance on first access and returns the same one afterwards. Init still has
        /// to be called once with the window before any event can reach the tables.
        /// </summary>
        public static InputManager Instance //wenn die singleton Instanz null ist dann wird eine neue InputManager Klasse erstellt ~sonst wird einfach die instanz auf null geprüft und returned.
        {
            get
            {
                if (instance == null)
                {
                    instance = new InputManager();
                }
                return instance;
            }//end-get
        }//end-public InputManager Instance
        #endregion

        /// <summary>
        /// initializes the Dictionaries with all the keys that have to get checked (Controller and Keyboardmodes)
        /// </summary>
        /// <param name="window"></param> //i know it feels unclean but just setting up the dictionaries and the event subscribers
        #region Init
        public void Init(Window window)
        {
            // Without this, a held key would keep firing KeyPressed, isKeyDown would be set again
            // on each repeat, and GetKeyDown would report a fresh press.
            window.SetKeyRepeatEnabled(false);

            // The handlers run only while the caller dispatches the window's events. The tables
            // therefore change during that dispatch and stay fixed between dispatches.
            window.KeyPressed += new EventHandler<KeyEventArgs>(HandleKeyPressed);
            window.KeyReleased += new EventHandler<KeyEventArgs>(HandleKeyReleased);

            // Movement events are used only for the POV axes, which HandleJoystickMovement turns
            // into the button codes 96 to 99.
            window.JoystickMoved += new EventHandler<JoystickMoveEventArgs>(HandleJoystickMovement);
            window.JoystickButtonPressed += new EventHandler<JoystickButtonEventArgs>(HandleButtonPressed);
            window.JoystickButtonReleased += new EventHandler<JoystickButtonEventArgs>(HandleButtonReleased);
            // The connect and disconnect handlers do nothing outside the campaign state.
            window.JoystickConnected += new EventHandler<JoystickConnectEventArgs>(HandleJoystickConnected);
            window.JoystickDisconnected += new EventHandler<JoystickConnectEventArgs>(HandleJoystickDisconnected);
           

            #region Keyboard

            #region isKeyPressed
            // Seeds the six keys the game polls, so that Update's reset loops cover them from the
            // start. A key outside this set still gets an entry the first time its event arrives,
            // because the handlers write through the indexer.
            isKeyPressed.Add(Keyboard.Key.W, false);
            isKeyPressed.Add(Keyboard.Key.A, false);
            isKeyPressed.Add(Keyboard.Key.S, false);
            isKeyPressed.Add(Keyboard.Key.D, false);
            isKeyPressed.Add(Keyboard.Key.Space, false);
            isKeyPressed.Add(Keyboard.Key.Escape, false);
            #endregion

            #region isKeyDown
            // The same six keys as isKeyPressed. The seeding loops here would throw
            // ArgumentException on a duplicate key, so Init must run only once per instance.
            isKeyDown.Add(Keyboard.Key.W, false);
            isKeyDown.Add(Keyboard.Key.A, false);
            isKeyDown.Add(Keyboard.Key.S, false);
            isKeyDown.Add(Keyboard.Key.D, false);
            isKeyDown.Add(Keyboard.Key.Space, false);
            isKeyDown.Add(Keyboard.Key.Escape, false);
            #endregion

            #region isKeyUp
            // The third keyboard table gets the same six keys, so the three tables always start
            // with matching entries.
            isKeyUp.Add(Keyboard.Key.W, false);
            isKeyUp.Add(Keyboard.Key.A, false);
            isKeyUp.Add(Keyboard.Key.S, false);
            isKeyUp.Add(Keyboard.Key.D, false);
            isKeyUp.Add(Keyboard.Key.Space, false);
            isKeyUp.Add(Keyboard.Key.Escape, false);
            #endregion

            #endregion

            #region Controller
            // Einzelne Buttons: 0, 1, 3, 7
            // DPAD Control: 99 = DPAD RECHTS, 98 = DPAD LINKS, 97 = DPAD OBEN, 96 = DPAD UNTEN

            #region Player1
            isButtonPressed_Player1.Add(0, false);
            // Each player table gets eight entries: the buttons 0, 1, 3 and 7 plus the four pad
            // codes. SFML reports at most 32 buttons per joystick, so the codes 96 to 99 never
            // collide with a real button index.
            isButtonPressed_Player1.Add(1, false);
            isButtonPressed_Player1.Add(3, false);
            isButtonPressed_Player1.Add(7, false);
            isButtonPressed_Player1.Add(99, false);
            isButtonPressed_Player1.Add(98, false);
            isButtonPressed_Player1.Add(97, false);
            isButtonPressed_Player1.Add(96, false);

            // The Down table has the same eight codes, so GetButtonDown finds an entry wherever
            // GetButtonPressed does.
            isButtonDown_Player1.Add(0, false);
            isButtonDown_Player1.Add(1, false);
            isButtonDown_Player1.Add(3, false);
            isButtonDown_Player1.Add(7, false);
            isButtonDown_Player1.Add(99, false);
            isButtonDown_Player1.Add(98, false);
            isButtonDown_Player1.Add(97, false);
            isButtonDown_Player1.Add(96, false);

            // The Up table has the same eight codes, so a release on any seeded button is visible
            // through GetButtonUp.
            isButtonUp_Player1.Add(0, false);
            isButtonUp_Player1.Add(1, false);
            isButtonUp_Player1.Add(3, false);
            isButtonUp_Player1.Add(7, false);
            isButtonUp_Player1.Add(99, false);
            isButtonUp_Player1.Add(98, false);
            isButtonUp_Player1.Add(97, false);
            isButtonUp_Player1.Add(96, false);
            #endregion

            #region Player2
            // Players 2 to 4 receive the same eight codes, so a lookup behaves the same for
            // whichever player the current turn selects.
            isButtonPressed_Player2.Add(0, false);
            isButtonPressed_Player2.Add(1, false);
            isButtonPressed_Player2.Add(3, false);
            isButtonPressed_Player2.Add(7, false);
            isButtonPressed_Player2.Add(99, false);
            isButtonPressed_Player2.Add(98, false);
            isButtonPressed_Player2.Add(97, false);
            isButtonPressed_Player2.Add(96, false);

            isButtonDown_Player2.Add(0, false);
            isButtonDown_Player2.Add(1, false);
            isButtonDown_Player2.Add(3, false);
            isButtonDown_Player2.Add(7, false);
            isButtonDown_Player2.Add(99, false);
            isButtonDown_Player2.Add(98, false);
            isButtonDown_Player2.Add(97, false);
            isButtonDown_Player2.Add(96, false);

            isButtonUp_Player2.Add(0, false);
            isButtonUp_Player2.Add(1, false);
            isButtonUp_Player2.Add(3, false);
            isButtonUp_Player2.Add(7, false);
            isButtonUp_Player2.Add(99, false);
            isButtonUp_Player2.Add(98, false);
            isButtonUp_Player2.Add(97, false);
            isButtonUp_Player2.Add(96, false);
            #endregion

            #region Player3
            // Player 3 gets the identical seeding; Add throws if Init runs twice.
            isButtonPressed_Player3.Add(0, false);
            isButtonPressed_Player3.Add(1, false);
            isButtonPressed_Player3.Add(3, false);
            isButtonPressed_Player3.Add(7, false);
            isButtonPressed_Player3.Add(99, false);
            isButtonPressed_Player3.Add(98, false);
            isButtonPressed_Player3.Add(97, false);
            isButtonPressed_Player3.Add(96, false);

            isButtonDown_Player3.Add(0, false);
            isButtonDown_Player3.Add(1, false);
            isButtonDown_Player3.Add(3, false);
            isButtonDown_Player3.Add(7, false);
            isButtonDown_Player3.Add(99, false);
            isButtonDown_Player3.Add(98, false);
            isButtonDown_Player3.Add(97, false);
            isButtonDown_Player3.Add(96, false);

            isButtonUp_Player3.Add(0, false);
            isButtonUp_Player3.Add(1, false);
            isButtonUp_Player3.Add(3, false);
            isButtonUp_Player3.Add(7, false);
            isButtonUp_Player3.Add(99, false);
            isButtonUp_Player3.Add(98, false);
            isButtonUp_Player3.Add(97, false);
            isButtonUp_Player3.Add(96, false);
            #endregion

            #region Player4
            // Player 4 gets the identical seeding, which completes the twelve joystick tables that
            // Update clears each cycle.
            isButtonPressed_Player4.Add(0, false);
            isButtonPressed_Player4.Add(1, false);
            isButtonPressed_Player4.Add(3, false);
            isButtonPressed_Player4.Add(7, false);
            isButtonPressed_Player4.Add(99, false);
            isButtonPressed_Player4.Add(98, false);
            isButtonPressed_Player4.Add(97, false);
            isButtonPressed_Player4.Add(96, false);

            isButtonDown_Player4.Add(0, false);
            isButtonDown_Player4.Add(1, false);
            isButtonDown_Player4.Add(3, false);
            isButtonDown_Player4.Add(7, false);
            isButtonDown_Player4.Add(99, false);
            isButtonDown_Player4.Add(98, false);
            isButtonDown_Player4.Add(97, false);
            isButtonDown_Player4.Add(96, false);

            isButtonUp_Player4.Add(0, false);
            isButtonUp_Player4.Add(1, false);
            isButtonUp_Player4.Add(3, false);
            isButtonUp_Player4.Add(7, false);
            isButtonUp_Player4.Add(99, false);
            isButtonUp_Player4.Add(98, false);
            isButtonUp_Player4.Add(97, false);
            isButtonUp_Player4.Add(96, false);
            #endregion

            #endregion
        }//end-Init

        #endregion // end-Init

        #region Event Handling
        //harmless extra methods that will probably end up inside a keyboard manager class for a cleaner look 
        #region KeyEvents

        public void HandleKeyPressed(object sender, KeyEventArgs e)
        {
            // Down stays true only until the next Update, and Pressed stays true until the
            // matching release. Writing through the indexer adds an entry for keys that Init did
            // not seed, instead of throwing.
            isKeyDown[e.Code] = true;
            isKeyPressed[e.Code] = true;
            return;
        }
        #endregion

        

        /// <summary>
        /// A release clears Pressed and raises Up for one Update cycle. Down is left alone because
        /// Update already clears it.
        /// </summary>
        public void HandleKeyReleased(object sender, KeyEventArgs e)
        {
            isKeyPressed[e.Code] = false;
            isKeyUp[e.Code] = true;
            return;
        }

        #endregion

        #region KeyTests
        //funktion zu den keytests siehe dafür die funktionen HandleKeyPressed() und HandleKeyReleased()
        public bool GetKeyPressed(Keyboard.Key key) 
        {
            // ContainsKey is checked first, so a key that was never seeded or seen returns false
            // instead of throwing KeyNotFoundException.
            if (isKeyPressed.ContainsKey(key) && isKeyPressed[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetKeyPressed

        public bool GetKeyDown(Keyboard.Key key)
        {
            // Same lookup on the Down table. The result is true only if a press event came after
            // the last Update.
            if (isKeyDown.ContainsKey(key) && isKeyDown[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetKeyDOwn

        public bool GetKeyUp(Keyboard.Key key)
        {
            // Same lookup on the Up table. The result is true only if a release event came after
            // the last Update.
            if (isKeyUp.ContainsKey(key) && isKeyUp[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetKeyUp

        #endregion

        #region Joystick Connected Event
        /*
        * Player 1 Layout - XBox 360 Controller
       *! Button IDs !*
        * A = 0;
        * B = 1;
        * X = 2;
        * Y = 3;
        * Left Bumper = 4;
        * Right Bumper = 5;
        * LB = 6;
        * RB = 7;
        * START = 8;
        * L.ClickY = 9;
        * R.ClickY = 10;
        * UP = 11;
        * DOWN = 12;
        * LEFT = 13;
        * RIGHT = 14;
        DPAD Control = 99 - 96
            * 96 = DPAD Down
            * 97 = DPAD Up
            * 98 = DPAD Left
            * 99 = DPAD Right

        */
        //Funktion für den Event.JoystickConnected | schaltet in der Kampagne die Steuerung um, wenn Joystick 0 angeschlossen wird.
        private void HandleJoystickConnected(object sender, JoystickConnectEventArgs e)
        {
            // Only in the campaign does anything happen, and only for joystick id 0. It calls
            // Settings.ToggleControls, and HandleJoystickDisconnected calls the same method for
            // the same id.
            if (Settings.gState == Settings.Gamestate.Campaign)
            {
                if (e.JoystickId == 0)
                    Settings.ToggleControls();
            }
        }
        #endregion


        #region ButtonEvents

        #region Joystick_Movement
        //Funktion für den Event.JoystickMovement | wird benutzt um die DPAD Keys von den Controllern auszulesen!
        /*
        * Player 1 Layout - XBox 360 Controller
       *! Button IDs !*
        * A = 0;
        * B = 1;
        * X = 2;
        * Y = 3;
        * Left Bumper = 4;
        * Right Bumper = 5;
        * LB = 6;
        * RB = 7;
        * START = 8;
        * L.ClickY = 9;
        * R.ClickY = 10;
        * UP = 11;
        * DOWN = 12;
        * LEFT = 13;
        * RIGHT = 14;
            DPAD Control = 99 - 96
            * 96 = DPAD Down
            * 97 = DPAD Up
            * 98 = DPAD Left
            * 99 = DPAD Right

        */
        private void HandleJoystickMovement(object sender, JoystickMoveEventArgs e)
        {
            // The four player checks are separate ifs, not else-ifs, so an id that matches several
            // slots updates each of them. For example, while all ids are still 0, a pad push on
            // joystick 0 fills all four players' tables.
            if (e.JoystickId == player1ID)
            {
                // The POV axes report a float position. Any positive X counts as right (code 99)
                // and any negative X as left (code 98); for example, a position of 100 sets Down
                // and Pressed for 99.
                if (e.Axis == Joystick.Axis.PovX)
                {
                    if (e.Position > 0) // Right
                    {
                        isButtonDown_Player1[99] = true;
                        isButtonPressed_Player1[99] = true;
                    }
                    else if (e.Position < 0) // Left
                    {
                        isButtonDown_Player1[98] = true;
                        isButtonPressed_Player1[98] = true;
                    }
                    else if (e.Position == 0)
                    {
                        // A centred axis does not say which side was let go. Both directions of
                        // the axis therefore have Pressed cleared and Up raised, even the one that
                        // was not held.
                        isButtonPressed_Player1[99] = false;
                        isButtonPressed_Player1[98] = false;
                        isButtonUp_Player1[99] = true;
                        isButtonUp_Player1[98] = true;
                    }
                }
                else if (e.Axis == Joystick.Axis.PovY)
                {
                    // On the vertical POV axis, positive is treated as up (code 97) and negative
                    // as down (code 96).
                    if (e.Position > 0) // Up
                    {
                        isButtonDown_Player1[97] = true;
                        isButtonPressed_Player1[97] = true;
                    }
                    else if (e.Position < 0) // Down
                    {
                        isButtonDown_Player1[96] = true;
                        isButtonPressed_Player1[96] = true;
                    }
                    else if (e.Position == 0)
                    {
                        // Centring the vertical axis likewise raises Up for both 97 and 96 in the
                        // same event.
                        isButtonPressed_Player1[97] = false;
                        isButtonPressed_Player1[96] = false;
                        isButtonUp_Player1[97] = true;
                        isButtonUp_Player1[96] = true;
                    }
                }
            }
            // The blocks for players 2 to 4 repeat the same axis-to-code mapping against their own
            // tables.
            if (e.JoystickId == player2ID)
            {
                if (e.Axis == Joystick.Axis.PovX)
                {
                    // Every player records the horizontal pad like a real button: a push sets
                    // Down and Pressed, and centring clears Pressed and sets Up.
                    if (e.Position > 0) // Right
                    {
                        isButtonDown_Player2[99] = true;
                        isButtonPressed_Player2[99] = true;
                    }
                    else if (e.Position < 0) // Left
                    {
                        isButtonDown_Player2[98] = true;
                        isButtonPressed_Player2[98] = true;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player2[99] = false;
                        isButtonPressed_Player2[98] = false;
                        isButtonUp_Player2[99] = true;
                        isButtonUp_Player2[98] = true;
                    }
                }
                else if (e.Axis == Joystick.Axis.PovY)
                {
                    if (e.Position > 0) // Up
                    {
                        isButtonDown_Player2[97] = true;
                        isButtonPressed_Player2[97] = true;
                    }
                    else if (e.Position < 0) // Down
                    {
                        isButtonDown_Player2[96] = true;
                        isButtonPressed_Player2[96] = true;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player2[97] = false;
                        isButtonPressed_Player2[96] = false;
                        isButtonUp_Player2[97] = true;
                        isButtonUp_Player2[96] = true;
                    }
                }
            }
            // Player 3's block checks the same two axes, with the same three position cases for
            // each.
            if (e.JoystickId == player3ID)
            {
                if (e.Axis == Joystick.Axis.PovX)
                {
                    if (e.Position > 0) // Right
                    {
                        isButtonDown_Player3[99] = true;
                        isButtonPressed_Player3[99] = true;
                    }
                    else if (e.Position < 0) // Left
                    {
                        isButtonDown_Player3[98] = true;
                        isButtonPressed_Player3[98] = true;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player3[99] = false;
                        isButtonPressed_Player3[98] = false;
                        isButtonUp_Player3[99] = true;
                        isButtonUp_Player3[98] = true;
                    }
                }
                else if (e.Axis == Joystick.Axis.PovY)
                {
                    if (e.Position > 0) // Up
                    {
                        isButtonDown_Player3[97] = true;
                        isButtonPressed_Player3[97] = true;
                    }
                    else if (e.Position < 0) // Down
                    {
                        isButtonDown_Player3[96] = true;
                        isButtonPressed_Player3[96] = true;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player3[97] = false;
                        isButtonPressed_Player3[96] = false;
                        isButtonUp_Player3[97] = true;
                        isButtonUp_Player3[96] = true;
                    }
                }
            }
            // Player 4 is the last check in the method, so these returns end it exactly where
            // falling through would.
            if (e.JoystickId == player4ID)
            {
                if (e.Axis == Joystick.Axis.PovX)
                {
                    if (e.Position > 0) // Right
                    {
                        isButtonDown_Player4[99] = true;
                        isButtonPressed_Player4[99] = true;
                        return;
                    }
                    else if (e.Position < 0) // Left
                    {
                        isButtonDown_Player4[98] = true;
                        isButtonPressed_Player4[98] = true;
                        return;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player4[99] = false;
                        isButtonPressed_Player4[98] = false;
                        isButtonUp_Player4[99] = true;
                        isButtonUp_Player4[98] = true;
                        return;
                    }
                }
                else if (e.Axis == Joystick.Axis.PovY)
                {
                    if (e.Position > 0) // Up
                    {
                        isButtonDown_Player4[97] = true;
                        isButtonPressed_Player4[97] = true;
                        return;
                    }
                    else if (e.Position < 0) // Down
                    {
                        isButtonDown_Player4[96] = true;
                        isButtonPressed_Player4[96] = true;
                        return;
                    }
                    else if (e.Position == 0)
                    {
                        isButtonPressed_Player4[97] = false;
                        isButtonPressed_Player4[96] = false;
                        isButtonUp_Player4[97] = true;
                        isButtonUp_Player4[96] = true;
                        return;
                    }
                }
            }
        }
        #endregion

        #region ButtonPressed
        //Eine on button pressed Funktion ~ Event.ButtonPress
        public void HandleButtonPressed(object sender, JoystickButtonEventArgs e)
        {
            // In the join menu, a press of Settings.Select_Controller first assigns the pressing
            // joystick to the next free slot. The checks below then record that same press in the
            // newly assigned player's tables.
            if(Settings.gState == Settings.Gamestate.Joinmenu)
            {
                if (e.Button == Settings.Select_Controller)
                {
                    SetJoystickID(e);
                }
            }
            

            // This writes through the indexer, so a button index that Init did not seed is added
            // on its first press. As in HandleJoystickMovement, every player slot whose id matches
            // is updated.
            if (e.JoystickId == player1ID)
            {
                isButtonDown_Player1[e.Button] = true;
                isButtonPressed_Player1[e.Button] = true;
            }
            if (e.JoystickId == player2ID)
            {
                isButtonDown_Player2[e.Button] = true;
                isButtonPressed_Player2[e.Button] = true;
            }
            if (e.JoystickId == player3ID)
            {
                isButtonDown_Player3[e.Button] = true;
                isButtonPressed_Player3[e.Button] = true;
            }
            if (e.JoystickId == player4ID)
            {
                isButtonDown_Player4[e.Button] = true;
                isButtonPressed_Player4[e.Button] = true;
            }

            return;
        }//end-HandleButtonPressed
        #endregion

        #region ButtonRelased
        /// <summary>
        /// A release clears Pressed and raises Up for each player slot that matches the id. A
        /// release from a joystick that holds no slot leaves every table unchanged.
        /// </summary>
        public void HandleButtonReleased(object sender, JoystickButtonEventArgs e)
        {
            if (e.JoystickId == player1ID)
            {
                isButtonPressed_Player1[e.Button] = false;
                isButtonUp_Player1[e.Button] = true;
            }
            if (e.JoystickId == player2ID)
            {
                isButtonPressed_Player2[e.Button] = false;
                isButtonUp_Player2[e.Button] = true;
            }
            if (e.JoystickId == player3ID)
            {
                isButtonPressed_Player3[e.Button] = false;
                isButtonUp_Player3[e.Button] = true;
            }
            if (e.JoystickId == player4ID)
            {
                isButtonPressed_Player4[e.Button] = false;
                isButtonUp_Player4[e.Button] = true;
            }

            return;
        }//end-HandleButtonReleased
        #endregion

        #endregion

        #region Input Tests

        #region GetButtonPressed/Downn/Up
        /// <summary>
        /// The table read depends on Settings.gState. The menu, victory, credits, controls and
        /// campaign states read player 1, local multiplayer reads the player whose turn it is, and
        /// any other state falls through to false.
        /// </summary>
        public bool GetButtonPressed(uint key)
        {
            //Hier muss erstmal gecheckt werden in welchem Game State wir uns befinden sodass ich auf player eins gucke im MenüStartScreen
            switch (Settings.gState)
            {
                case Settings.Gamestate.Startmenu:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Joinmenu:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Local_Multiplayer_Victory:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }
                        return false;
                    }
                case Settings.Gamestate.Credits:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Controls:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }
                        return false;
                    }
                case Settings.Gamestate.Campaign:
                    {
                        if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                        {
                            return true;
                        }
                        return false;
                    }
                case Settings.Gamestate.Local_Multiplayer:
                    {
                        // For example, on Player3's turn, GetButtonPressed(0) is true only while
                        // player 3's joystick holds button 0. Presses from the other players are
                        // ignored until their turn comes.
                        switch (TurnManager.Instance.currentTurn)
                        {
                            case TurnManager.Turn.Player1:
                                {
                                    if (isButtonPressed_Player1.ContainsKey(key) && isButtonPressed_Player1[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player1
                            case TurnManager.Turn.Player2:
                                {
                                    if (isButtonPressed_Player2.ContainsKey(key) && isButtonPressed_Player2[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player2
                            case TurnManager.Turn.Player3:
                                {
                                    if (isButtonPressed_Player3.ContainsKey(key) && isButtonPressed_Player3[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player3
                            case TurnManager.Turn.Player4:
                                {
                                    if (isButtonPressed_Player4.ContainsKey(key) && isButtonPressed_Player4[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player4
                        }//end-switch-TurnManager
                        // Reached only if currentTurn is none of the four handled values, after
                        // which the method returns false.
                        break;
                    }//end-local_multiplayer
            }//end-switch
            return false;
        }//end-GetButtonPressed



        /// <summary>
        /// Uses the same state and turn dispatch as GetButtonPressed, but on the Down tables. It is
        /// true only between a press event and the next Update.
        /// </summary>
        public bool GetButtonDown(uint key)
        {
            //Hier muss erstmal gecheckt werden in welchem Game State wir uns befinden sodass ich auf player eins gucke im MenüStartScreen
            switch (Settings.gState)
            {
                case Settings.Gamestate.Startmenu:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Joinmenu:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Local_Multiplayer_Victory:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }
                        return false;
                    }
                case Settings.Gamestate.Credits:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Controls:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Campaign:
                    {
                        if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Local_Multiplayer:
                    {
                        // Only the player whose turn it is can produce a one-shot press. A button
                        // pushed by a waiting player is cleared by Update before that player's
                        // turn starts.
                        switch (TurnManager.Instance.currentTurn)
                        {
                            case TurnManager.Turn.Player1:
                                {
                                    if (isButtonDown_Player1.ContainsKey(key) && isButtonDown_Player1[key] == true)
                                    {
                                        return true;
                                    }
                                    return false;
                                }
                            case TurnManager.Turn.Player2:
                                {
                                    if (isButtonDown_Player2.ContainsKey(key) && isButtonDown_Player2[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player2
                            case TurnManager.Turn.Player3:
                                {
                                    if (isButtonDown_Player3.ContainsKey(key) && isButtonDown_Player3[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player3
                            case TurnManager.Turn.Player4:
                                {
                                    if (isButtonDown_Player4.ContainsKey(key) && isButtonDown_Player4[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }
                        }//end-switch-TurnManager
                        break;
                    }//end-local_multiplayer
                // Game states not listed above never report a joystick press.
                default:
                    break;
            }//end-switch
            return false;
        }//end-GetButtonDown


        /// <summary>
        /// Uses the same dispatch on the Up tables. It is true only between a release event and the
        /// next Update.
        /// </summary>
        public bool GetButtonUp(uint key)
        {
            //Hier muss erstmal gecheckt werden in welchem Game State wir uns befinden sodass ich auf player eins gucke im MenüStartScreen
            switch (Settings.gState)
            {
                case Settings.Gamestate.Startmenu:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Joinmenu:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }//end-case
                case Settings.Gamestate.Local_Multiplayer_Victory:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }
                        return false;
                    }
                case Settings.Gamestate.Credits:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Controls:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Campaign:
                    {
                        if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                        {
                            return true;
                        }//end-if
                        return false;
                    }
                case Settings.Gamestate.Local_Multiplayer:
                    {
                        // On a player's turn, only that player's releases are reported; the other
                        // three players' Up flags are not consulted.
                        switch (TurnManager.Instance.currentTurn)
                        {
                            case TurnManager.Turn.Player1:
                                {
                                    if (isButtonUp_Player1.ContainsKey(key) && isButtonUp_Player1[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player1
                            case TurnManager.Turn.Player2:
                                {
                                    if (isButtonUp_Player2.ContainsKey(key) && isButtonUp_Player2[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player2
                            case TurnManager.Turn.Player3:
                                {
                                    if (isButtonUp_Player3.ContainsKey(key) && isButtonUp_Player3[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player3
                            case TurnManager.Turn.Player4:
                                {
                                    if (isButtonUp_Player4.ContainsKey(key) && isButtonUp_Player4[key] == true)
                                    {
                                        return true;
                                    }//end-if
                                    return false;
                                }//end-case player4
                        }//end-switch-TurnManager
                        break;
                    }//end-local_multiplayer
            }//end-switch
            return false;
        }//end-GetButtonUp
        #endregion

        #region PlayerXDown



        #region Player2
        /// <summary>
        /// Reads player 2's Down table directly, whatever the game state or turn. Callers can use
        /// it to watch one particular player.
        /// </summary>
        public bool GetButtonDownPlayer2(uint key)
        {
            if (isButtonDown_Player2.ContainsKey(key) && isButtonDown_Player2[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetButtonDown_Player2
        #endregion

        #region Player3
        /// <summary>
        /// The direct, state-independent Down lookup for player 3.
        /// </summary>
        public bool GetButtonDownPlayer3(uint key)
        {
            if (isButtonDown_Player3.ContainsKey(key) && isButtonDown_Player3[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetButtonDown_Player3
        #endregion

        #region Player4
        /// <summary>
        /// The direct, state-independent Down lookup for player 4.
        /// </summary>
        public bool GetButtonDownPlayer4(uint key)
        {
            if (isButtonDown_Player4.ContainsKey(key) && isButtonDown_Player4[key] == true)
            {
                return true;
            }//end-if
            return false;
        }//end-GetButtonDown_Player4
        #endregion




        #endregion

        #region Joystick Disconnect
        /*
      * Player 1 Layout - XBox 360 Controller
     *! Button IDs !*
      * A = 0;
      * B = 1;
      * X = 2;
      * Y = 3;
      * Left Bumper = 4;
      * Right Bumper = 5;
      * LB = 6;
      * RB = 7;
      * START = 8;
      * L.ClickY = 9;
      * R.ClickY = 10;
      * UP = 11;
      * DOWN = 12;
      * LEFT = 13;
      * RIGHT = 14;
          DPAD Control = 99 - 96
          * 96 = DPAD Down
          * 97 = DPAD Up
          * 98 = DPAD Left
          * 99 = DPAD Right

      */

        //Momentane joystick entfernung event handler funktion relativ unnütz bei uns
        private void HandleJoystickDisconnected(object sender, JoystickConnectEventArgs e)
        {
            // Mirrors HandleJoystickConnected: only joystick id 0 in the campaign state calls
            // Settings.ToggleControls.
            if (Settings.gState == Settings.Gamestate.Campaign)
            {
                if (e.JoystickId == 0)
                    Settings.ToggleControls();
            }
        }//end-HandleJoystickDisconnected
        #endregion

        #region Update
        /// <summary>
        /// Resets only the Down and Up flags, so Pressed keeps tracking held keys and buttons
        /// across frames. If Update runs between the event dispatch and the game's queries, every
        /// Down and Up is cleared before anything reads it.
        /// </summary>
        public void Update()
        {
            #region Keyboard

            #region isKeyDown up to false
            // The loop walks whatever entries the table holds, so keys the handlers added at
            // runtime are cleared as well.
            foreach (KeyValuePair<Keyboard.Key, bool> key in isKeyDown)
            {
                isKeyDown[key.Key] = false;
            }//end-foreach
            #endregion

            #region isKeyUp up to false
            // Clearing Up here is what limits GetKeyUp to a single cycle after a release.
            foreach (KeyValuePair<Keyboard.Key, bool> key in isKeyUp)
            {
                isKeyUp[key.Key] = false;
            }//end-foreach
            #endregion

            #endregion

            #region Controller

            #region isButtonDown_Player1
            // Player tables are cleared whether or not a joystick is assigned to that slot.
            foreach (KeyValuePair<uint, bool> key in isButtonDown_Player1)
            {
                isButtonDown_Player1[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonUp_Player1
            // Without this reset, a pad centring event would keep GetButtonUp true for codes 96 to
            // 99 indefinitely.
            foreach (KeyValuePair<uint, bool> key in isButtonUp_Player1)
            {
                isButtonUp_Player1[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonDown_Player2
            foreach (KeyValuePair<uint, bool> key in isButtonDown_Player2)
            {
                isButtonDown_Player2[key.Key] = false;
            }//end-foreach
            #endregion


            #region isButtonUp_Player2
            foreach (KeyValuePair<uint, bool> key in isButtonUp_Player2)
            {
                isButtonUp_Player2[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonDown_Player3
            foreach (KeyValuePair<uint, bool> key in isButtonDown_Player3)
            {
                isButtonDown_Player3[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonUp_Player3
            foreach (KeyValuePair<uint, bool> key in isButtonUp_Player3)
            {
                isButtonUp_Player3[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonDown_Player4
            foreach (KeyValuePair<uint, bool> key in isButtonDown_Player4)
            {
                isButtonDown_Player4[key.Key] = false;
            }//end-foreach
            #endregion

            #region isButtonUp_Player4
            foreach (KeyValuePair<uint, bool> key in isButtonUp_Player4)
            {
                isButtonUp_Player4[key.Key] = false;
            }//end-foreach
            #endregion

            #endregion
        }//end-Update
        #endregion

        #region Set Joystick ID
        /// <summary>
        /// Fills the first free slot, skipping any joystick that an earlier slot already holds. It
        /// sets Settings.pCount to the number of the slot it filled.
        /// </summary>
        private void SetJoystickID(JoystickButtonEventArgs e)
        {
            // Slot 1 accepts any joystick, because no earlier slot exists that could already hold
            // it.
            if (!isJoystickID1)
            {
                player1ID = e.JoystickId;
                isJoystickID1 = true;
                Settings.pCount = Settings.PlayerCount.One;
                return;
            }//end-if
            // For example, joystick 2 presses first and becomes player 1 (pCount One), then
            // joystick 0 becomes player 2 (pCount Two). A second press on joystick 2 finds slot 2
            // taken and fails the id checks for slots 3 and 4, so nothing changes.
            if (!isJoystickID2 && e.JoystickId != player1ID)
            {

                player2ID = e.JoystickId;
                isJoystickID2 = true;
                Settings.pCount = Settings.PlayerCount.Two;
                return;
            }//end-if
            // Slot 3 is filled only by a joystick that neither slot 1 nor slot 2 holds.
            if (!isJoystickID3 && e.JoystickId != player1ID && e.JoystickId != player2ID)
            {
                player3ID = e.JoystickId;
                isJoystickID3 = true;
                Settings.pCount = Settings.PlayerCount.Three;
                return;
            }
            // When no condition holds, the method returns without changes. With four slots filled,
            // a further joystick therefore gets no player and pCount stays at Four.
            if (!isJoystickID4 && e.JoystickId != player1ID && e.JoystickId != player1ID && e.JoystickId != player2ID && e.JoystickId != player3ID)
            {
                player4ID = e.JoystickId;
                isJoystickID4 = true;
                Settings.pCount = Settings.PlayerCount.Four;
                return;
            }
        }//end-SetJoytstickID
        #endregion

        #region Reset JoystickIDs
        //Funktion müsste immer get called werden wenn im Splashscreen das Singleplayer Menu gewählt wird damit man sich nur mit einem Controller einloggt.
        internal void ResetJoystickID()
        {
            // pCount goes back to Zero so that the next join counts up from One again.
            Settings.pCount = Settings.PlayerCount.Zero;
            // 99 serves as an id that no joystick reports, since SFML numbers joysticks from 0 up
            // to below Joystick.Count. While every id is 99, joystick events reach no player's
            // tables until SetJoystickID assigns one.
            player1ID = 99; // P1
            player2ID = 99; // P2
            player3ID = 99; // P3
            player4ID = 99; // P4

            // Clearing all four slot flags lets SetJoystickID assign slots again, starting from
            // player 1.
            isJoystickID1 = false; //bool der dafür sorgt, das der gleiche Joystick nicht zwei mal hintereinander eingelesen wird die jedesmal einen Frame lang 
            isJoystickID2 = false;
            isJoystickID3 = false;
            isJoystickID4 = false;
        }//end-ResetJoystickID



        /// <summary>
        /// Points player 1 at joystick 0 without touching isJoystickID1 or pCount, so SetJoystickID
        /// still sees slot 1 in whatever state it had before.
        /// </summary>
        internal void ResetJoystick1()
        {
            player1ID = 0;
        }
        #endregion

        #endregion
    }//end-class
}//end-namespace
