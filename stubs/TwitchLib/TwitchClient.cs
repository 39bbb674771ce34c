// Stand-in for TwitchLib's TwitchClient: Twitch chat is IRC, so this is a small IRC client over
// TCP. The server is TWITCH_IRC_HOST and TWITCH_IRC_PORT, by default Twitch's chat server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using TwitchLib.Communication.Events;

namespace TwitchLib.Client
{
    public class TwitchClient
    {
        private const string DefaultHost = "irc.chat.twitch.tv";
        private const int DefaultPort = 6667;

        public event EventHandler<OnConnectedArgs> OnConnected;
        public event EventHandler<OnMessageReceivedArgs> OnMessageReceived;
        public event EventHandler<OnUserJoinedArgs> OnUserJoined;
        public event EventHandler<OnUserLeftArgs> OnUserLeft;
        public event EventHandler<OnDisconnectedEventArgs> OnDisconnected;

        private ConnectionCredentials credentials;
        private string channel;
        private TcpClient tcp;
        private StreamWriter writer;
        private readonly object writeLock = new object();

        public void Initialize(ConnectionCredentials credentials, string channel)
        {
            this.credentials = credentials;
            this.channel = channel.TrimStart('#').ToLowerInvariant();
        }

        /// <summary>
        /// Returns at once; the connection is made and read on a background thread, which raises
        /// the events. A failed connection is reported on stderr.
        /// </summary>
        public void Connect()
        {
            string host = Environment.GetEnvironmentVariable("TWITCH_IRC_HOST");
            string portText = Environment.GetEnvironmentVariable("TWITCH_IRC_PORT");
            if (string.IsNullOrEmpty(host))
            {
                host = DefaultHost;
            }
            int port = int.TryParse(portText, out int p) ? p : DefaultPort;

            Thread reader = new Thread(() => Run(host, port)) { IsBackground = true, Name = "TwitchClient" };
            reader.Start();
        }

        public void SendMessage(string channel, string message)
        {
            Send($"PRIVMSG #{channel.TrimStart('#').ToLowerInvariant()} :{message}");
        }

        private void Send(string line)
        {
            lock (writeLock)
            {
                if (writer == null)
                {
                    Console.Error.WriteLine("TwitchClient: not connected, dropped: " + line);
                    return;
                }
                writer.Write(line + "\r\n");
                writer.Flush();
            }
        }

        private void Run(string host, int port)
        {
            try
            {
                tcp = new TcpClient(host, port);
                NetworkStream stream = tcp.GetStream();
                lock (writeLock)
                {
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
                }
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));

                Send("PASS oauth:" + credentials.TwitchOAuth);
                Send("NICK " + credentials.TwitchUsername.ToLowerInvariant());
                Send($"USER {credentials.TwitchUsername.ToLowerInvariant()} 0 * :{credentials.TwitchUsername}");

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Handle(line);
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is ObjectDisposedException)
            {
                // Connection failures are only written to stderr and then fall through to
                // OnDisconnected below; the stub has no OnConnectionError event as TwitchLib's
                // client does.
                Console.Error.WriteLine($"TwitchClient: connection to {host}:{port} failed: {ex.Message}");
            }
            lock (writeLock)
            {
                writer = null;
            }
            tcp?.Close();
            OnDisconnected?.Invoke(this, new OnDisconnectedEventArgs());
        }

        /// <summary>
        /// Handles one line: [@tags] [:prefix] command params [:trailing].
        /// </summary>
        private void Handle(string line)
        {
            Dictionary<string, string> tags = new Dictionary<string, string>();
            string rest = line;
            if (rest.StartsWith("@"))
            {
                int space = rest.IndexOf(' ');
                foreach (string tag in rest.Substring(1, space - 1).Split(';'))
                {
                    string[] pair = tag.Split('=', 2);
                    tags[pair[0]] = pair.Length > 1 ? pair[1] : "";
                }
                rest = rest.Substring(space + 1);
            }

            string nick = "";
            if (rest.StartsWith(":"))
            {
                int space = rest.IndexOf(' ');
                string prefix = rest.Substring(1, space - 1);
                nick = prefix.Split('!')[0];
                rest = rest.Substring(space + 1);
            }

            string trailing = null;
            int colon = rest.IndexOf(" :");
            if (colon >= 0)
            {
                trailing = rest.Substring(colon + 2);
                rest = rest.Substring(0, colon);
            }
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0].ToUpperInvariant() : "";
            string target = words.Length > 1 ? words[1] : trailing;
            bool self = nick.Equals(credentials.TwitchUsername, StringComparison.OrdinalIgnoreCase);

            switch (command)
            {
                case "PING":
                    Send("PONG :" + (trailing ?? target));
                    break;
                case "ERROR":
                    Console.Error.WriteLine("TwitchClient: the server closed the connection: " + trailing);
                    break;
                case "001":
                    // Registered: ask for join and part lines, join the channel, then report.
                    Send("CAP REQ :twitch.tv/membership");
                    Send("JOIN #" + channel);
                    OnConnected?.Invoke(this, new OnConnectedArgs());
                    break;
                case "JOIN":
                    // The bot's own JOIN raises nothing here, whereas TwitchLib raises
                    // OnJoinedChannel for it.
                    if (!self)
                    {
                        OnUserJoined?.Invoke(this, new OnUserJoinedArgs { Username = nick });
                    }
                    break;
                case "PART":
                    // Likewise the bot's own PART is ignored, with no OnLeftChannel as in
                    // TwitchLib.
                    if (!self)
                    {
                        OnUserLeft?.Invoke(this, new OnUserLeftArgs { Username = nick });
                    }
                    break;
                case "PRIVMSG":
                    string displayName = tags.TryGetValue("display-name", out string name) && name.Length > 0 ? name : nick;
                    ChatMessage message = new ChatMessage(displayName, trailing ?? "");
                    OnMessageReceived?.Invoke(this, new OnMessageReceivedArgs { ChatMessage = message });
                    break;
            }
        }
    }
}
