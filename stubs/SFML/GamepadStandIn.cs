// Gamepad stand-in: these machines have no gamepads. When the environment variable
// GAMEPAD_EVENTS names a file, every whole line appended to it becomes one joystick event at the
// next DispatchEvents, joystick id first:
//   0 press 0 | 0 release 0 | 1 move PovY 100 | 1 move PovX -100 | 0 disconnect | 0 connect
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SFML.Window
{
    internal class GamepadStandIn
    {
        private readonly string path;
        private long offset;

        public GamepadStandIn(string path)
        {
            this.path = string.IsNullOrEmpty(path) ? null : path;
        }

        /// <summary>Parses the lines completed since the last call. A bad line is reported and skipped.</summary>
        public List<Event> ReadEvents()
        {
            List<Event> events = new List<Event>();
            if (path == null || !File.Exists(path))
            {
                return events;
            }

            string text;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (stream.Length <= offset)
                {
                    return events;
                }
                stream.Seek(offset, SeekOrigin.Begin);
                byte[] bytes = new byte[stream.Length - offset];
                int read = stream.Read(bytes, 0, bytes.Length);
                int end = Array.LastIndexOf(bytes, (byte)'\n', read - 1);
                if (end < 0)
                {
                    return events;
                }
                // Only bytes up to the last newline are consumed, so a half-written line is read
                // whole at a later call.
                offset += end + 1;
                text = Encoding.UTF8.GetString(bytes, 0, end);
            }

            foreach (string line in text.Split('\n'))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (TryParse(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), out Event e))
                {
                    events.Add(e);
                }
                else
                {
                    Console.Error.WriteLine($"GAMEPAD_EVENTS: cannot read '{line.Trim()}'");
                }
            }
            return events;
        }

        private static bool TryParse(string[] words, out Event e)
        {
            e = new Event();
            if (words.Length < 2 || !uint.TryParse(words[0], out uint id))
            {
                return false;
            }
            switch (words[1])
            {
                case "press":
                case "release":
                    if (words.Length != 3 || !uint.TryParse(words[2], out uint button))
                    {
                        return false;
                    }
                    e.Type = words[1] == "press" ? EventType.JoystickButtonPressed : EventType.JoystickButtonReleased;
                    e.JoystickButton = new JoystickButtonEvent { JoystickId = id, Button = button };
                    return true;
                case "move":
                    if (words.Length != 4 || !Enum.TryParse(words[2], out Joystick.Axis axis)
                        || !float.TryParse(words[3], global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out float position))
                    {
                        return false;
                    }
                    e.Type = EventType.JoystickMoved;
                    e.JoystickMove = new JoystickMoveEvent { JoystickId = id, Axis = axis, Position = position };
                    return true;
                case "connect":
                case "disconnect":
                    if (words.Length != 2)
                    {
                        return false;
                    }
                    e.Type = words[1] == "connect" ? EventType.JoystickConnected : EventType.JoystickDisconnected;
                    e.JoystickConnect = new JoystickConnectEvent { JoystickId = id };
                    return true;
            }
            return false;
        }
    }
}
