// Stand-in for SFML.Net's SFML.Window: the members the game calls, nothing more. Events come
// from CSFML through the window that derives from Window, and from the gamepad stand-in below.
using System;
using System.Runtime.InteropServices;

namespace SFML.Window
{
    public static class Keyboard
    {
        /// <summary>The keys the game binds, with the numbers of CSFML's sfKeyCode.</summary>
        public enum Key
        {
            A = 0,
            D = 3,
            S = 18,
            W = 22,
            Escape = 36,
            Space = 57,
            Enter = 58,
            Backspace = 59,
        }
    }

    public static class Joystick
    {
        /// <summary>The axes the game reads, with the numbers of CSFML's sfJoystickAxis.</summary>
        public enum Axis
        {
            PovX = 6,
            PovY = 7,
        }
    }

    /// <summary>sfVideoMode: the size of the window's drawing area.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height, uint bpp = 32)
        {
            Width = width;
            Height = height;
            BitsPerPixel = bpp;
        }
    }

    /// <summary>sfWindowStyle flags.</summary>
    [Flags]
    public enum Styles
    {
        Titlebar = 1,
        Resize = 2,
        Close = 4,
        Fullscreen = 8,
        Default = Titlebar | Resize | Close,
    }

    public enum EventType
    {
        Closed = 0,
        KeyPressed = 5,
        KeyReleased = 6,
        JoystickButtonPressed = 14,
        JoystickButtonReleased = 15,
        JoystickMoved = 16,
        JoystickConnected = 17,
        JoystickDisconnected = 18,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct KeyEvent
    {
        public Keyboard.Key Code;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct JoystickButtonEvent
    {
        public uint JoystickId;
        public uint Button;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct JoystickMoveEvent
    {
        public uint JoystickId;
        public Joystick.Axis Axis;
        public float Position;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct JoystickConnectEvent
    {
        public uint JoystickId;
    }

    /// <summary>sfEvent: a union of 24 bytes whose first field is the type.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct Event
    {
        [FieldOffset(0)] public EventType Type;
        [FieldOffset(4)] public KeyEvent Key;
        [FieldOffset(4)] public JoystickButtonEvent JoystickButton;
        [FieldOffset(4)] public JoystickMoveEvent JoystickMove;
        [FieldOffset(4)] public JoystickConnectEvent JoystickConnect;
    }

    public class KeyEventArgs : EventArgs
    {
        /// <summary>
        /// Only the key code is carried; SFML.Net's KeyEventArgs also reports Alt, Control, Shift
        /// and System, which this stub drops.
        /// </summary>
        public Keyboard.Key Code;
        public KeyEventArgs(KeyEvent e) { Code = e.Code; }
    }

    public class JoystickButtonEventArgs : EventArgs
    {
        public uint JoystickId;
        public uint Button;
        public JoystickButtonEventArgs(JoystickButtonEvent e) { JoystickId = e.JoystickId; Button = e.Button; }
    }

    public class JoystickMoveEventArgs : EventArgs
    {
        public uint JoystickId;
        public Joystick.Axis Axis;
        public float Position;
        public JoystickMoveEventArgs(JoystickMoveEvent e) { JoystickId = e.JoystickId; Axis = e.Axis; Position = e.Position; }
    }

    public class JoystickConnectEventArgs : EventArgs
    {
        public uint JoystickId;
        public JoystickConnectEventArgs(JoystickConnectEvent e) { JoystickId = e.JoystickId; }
    }

    /// <summary>
    /// A window that turns its events into .NET events on DispatchEvents. The native calls belong
    /// to the derived window (RenderWindow), which owns the CSFML object.
    /// </summary>
    public abstract class Window
    {
        public event EventHandler Closed;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;
        public event EventHandler<JoystickMoveEventArgs> JoystickMoved;
        public event EventHandler<JoystickButtonEventArgs> JoystickButtonPressed;
        public event EventHandler<JoystickButtonEventArgs> JoystickButtonReleased;
        public event EventHandler<JoystickConnectEventArgs> JoystickConnected;
        public event EventHandler<JoystickConnectEventArgs> JoystickDisconnected;

        private readonly GamepadStandIn gamepads = new GamepadStandIn(Environment.GetEnvironmentVariable("GAMEPAD_EVENTS"));

        protected abstract bool PollEventNative(out Event e);
        protected abstract bool IsOpenNative();
        protected abstract void CloseNative();
        protected abstract void DisplayNative();
        protected abstract void SetKeyRepeatEnabledNative(bool enabled);

        public bool IsOpen => IsOpenNative();
        public void Close() => CloseNative();
        public void Display() => DisplayNative();
        public void SetKeyRepeatEnabled(bool enabled) => SetKeyRepeatEnabledNative(enabled);

        /// <summary>
        /// Raises the events CSFML has queued, then those of the gamepad stand-in, in order.
        /// </summary>
        public void DispatchEvents()
        {
            while (PollEventNative(out Event e))
            {
                CallEventHandler(e);
            }
            foreach (Event e in gamepads.ReadEvents())
            {
                CallEventHandler(e);
            }
        }

        private void CallEventHandler(Event e)
        {
            // Event types without a case, such as resizing, focus, mouse or text input, are polled
            // from CSFML and dropped silently, whereas SFML.Net raises events like Resized,
            // GainedFocus, MouseMoved and TextEntered for them.
            switch (e.Type)
            {
                case EventType.Closed:
                    Closed?.Invoke(this, EventArgs.Empty);
                    break;
                case EventType.KeyPressed:
                    KeyPressed?.Invoke(this, new KeyEventArgs(e.Key));
                    break;
                case EventType.KeyReleased:
                    KeyReleased?.Invoke(this, new KeyEventArgs(e.Key));
                    break;
                case EventType.JoystickButtonPressed:
                    JoystickButtonPressed?.Invoke(this, new JoystickButtonEventArgs(e.JoystickButton));
                    break;
                case EventType.JoystickButtonReleased:
                    JoystickButtonReleased?.Invoke(this, new JoystickButtonEventArgs(e.JoystickButton));
                    break;
                case EventType.JoystickMoved:
                    JoystickMoved?.Invoke(this, new JoystickMoveEventArgs(e.JoystickMove));
                    break;
                case EventType.JoystickConnected:
                    JoystickConnected?.Invoke(this, new JoystickConnectEventArgs(e.JoystickConnect));
                    break;
                case EventType.JoystickDisconnected:
                    JoystickDisconnected?.Invoke(this, new JoystickConnectEventArgs(e.JoystickConnect));
                    break;
            }
        }
    }
}
