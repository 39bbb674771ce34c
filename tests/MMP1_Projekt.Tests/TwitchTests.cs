/*
 * Tests the chat bot over a real TCP connection to a small IRC server side that the test plays on
 * a loopback port. IrcPeer sets the host and port environment variables before the bot connects.
 * It then checks the login lines in order and replies with the welcome, after which the bot must
 * request membership, join the channel and greet. Sync makes the bot answer a mention, so once the
 * reply is read every earlier line has been handled. The tests then check PING replies, mention
 * answers, and which joined names GetUserName hands out and when.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MMP1_Projekt.Core.GeneralSystems;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>The chat bot, against an IRC peer on this machine that the test runs.</summary>
    public class TwitchTests
    {
        /// <summary>The chat server's side of one connection, on a loopback port.</summary>
        private sealed class IrcPeer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, and the constructor publishes it in the
            /// environment, so the peer must exist before the bot connects.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient client;
            private StreamReader reader;
            private StreamWriter writer;

            public IrcPeer()
            {
                listener.Start();
                Environment.SetEnvironmentVariable("TWITCH_IRC_HOST", "localhost");
                Environment.SetEnvironmentVariable("TWITCH_IRC_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            }

            /// <summary>Takes the bot's login and welcomes it; returns once it has joined and greeted.</summary>
            public void Welcome()
            {
                // This blocks until the bot connects. The 10-second receive timeout turns a
                // missing line into an exception instead of a hang.
                client = listener.AcceptTcpClient();
                client.ReceiveTimeout = 10000;
                reader = new StreamReader(client.GetStream());
                // IRC lines end in CR LF, and AutoFlush sends each line to the bot at once.
                writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                Assert.Equal("PASS oauth:placeholder-token", reader.ReadLine());
                Assert.Equal("NICK examplebot", reader.ReadLine());
                Assert.StartsWith("USER examplebot", reader.ReadLine());
                // The 001 reply completes the login. Only after it does the test expect the
                // capability request, the join and the greeting.
                Send(":tmi.localhost 001 examplebot :Welcome, GLHF!");
                Assert.Equal("CAP REQ :twitch.tv/membership", reader.ReadLine());
                Assert.Equal("JOIN #examplechannel", reader.ReadLine());
                Assert.Equal("PRIVMSG #examplechannel :Hallo Freunde", reader.ReadLine());
            }

            public void Send(string line) => writer.WriteLine(line);
            public string Read() => reader.ReadLine();

            /// <summary>Waits until the bot has handled every line sent before.</summary>
            public void Sync()
            {
                // The bot answers the mention after it has handled the lines sent before it, so
                // reading the reply works as a barrier.
                Send(":pinger!p@h PRIVMSG #examplechannel :@examplebot hallo");
                Assert.Equal("PRIVMSG #examplechannel :@pinger Hallo, wie geht es dir", Read());
            }

            public void Join(string name) => Send($":{name}!{name}@{name}.tmi.localhost JOIN #examplechannel");
            public void Part(string name) => Send($":{name}!{name}@{name}.tmi.localhost PART #examplechannel");

            public void Dispose()
            {
                client?.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void BotLogsInGreetsAnswersAndPoolsViewers()
        {
            using IrcPeer peer = new IrcPeer();
            TwitchManager.Instance.Connect();
            peer.Welcome();

            peer.Send("PING :tmi.localhost");
            Assert.Equal("PONG :tmi.localhost", peer.Read());
            peer.Join("viewer1");
            peer.Join("nightbot");
            peer.Join("viewer2");
            // The mention still matches though written in a different case, and the reply uses the
            // display-name tag, Viewer1, rather than the nick.
            peer.Send("@badges=;display-name=Viewer1;color= :viewer1!viewer1@viewer1.tmi.localhost PRIVMSG #examplechannel :Hey @ExampleBot, HALLO");
            Assert.Equal("PRIVMSG #examplechannel :@Viewer1 Hallo, wie geht es dir", peer.Read());

            // nightbot is never handed out. Once one of the two viewers has been given, a single
            // name is left and the next call returns null.
            string name = TwitchManager.Instance.GetUserName();
            Assert.Contains(name, new[] { "viewer1", "viewer2" });
            Assert.Null(TwitchManager.Instance.GetUserName());
        }

        [Fact]
        public void PoolSkipsIgnoredAndHandedOutNamesAndDropsLeavers()
        {
            using IrcPeer peer = new IrcPeer();
            TwitchManager bot = new TwitchManager();
            bot.Connect();
            peer.Welcome();

            // Only a is waiting here, because streamelements and the ignored troll are skipped.
            // With one name waiting, GetUserName returns null.
            bot.AddUserToIgnoreList("troll");
            peer.Join("a");
            peer.Join("streamelements");
            peer.Join("troll");
            peer.Sync();
            Assert.Null(bot.GetUserName());

            peer.Join("b");
            peer.Sync();
            // With a and b waiting, one of them is handed out.
            string first = bot.GetUserName();
            string other = first == "a" ? "b" : "a";
            Assert.Contains(first, new[] { "a", "b" });

            // The other name leaves and the handed-out name rejoins without being counted again,
            // so only c waits and the result is null. Adding d makes two waiting names, and one of
            // c or d is returned.
            peer.Part(other);
            peer.Join(first);
            peer.Join("c");
            peer.Sync();
            Assert.Null(bot.GetUserName());

            peer.Join("d");
            peer.Sync();
            Assert.Contains(bot.GetUserName(), new[] { "c", "d" });
        }
    }
}
