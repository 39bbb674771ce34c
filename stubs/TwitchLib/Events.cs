// Stand-in for TwitchLib (TwitchLib.Client.Events, TwitchLib.Communication.Events): the event
// arguments TwitchManager reads.
using System;
using TwitchLib.Client.Models;

namespace TwitchLib.Client.Events
{
    public class OnConnectedArgs : EventArgs
    {
    }

    public class OnMessageReceivedArgs : EventArgs
    {
        public ChatMessage ChatMessage { get; set; }
    }

    public class OnUserJoinedArgs : EventArgs
    {
        /// <summary>
        /// TwitchLib also gives Channel here; only the name is carried.
        /// </summary>
        public string Username { get; set; }
    }

    public class OnUserLeftArgs : EventArgs
    {
        public string Username { get; set; }
    }
}

namespace TwitchLib.Communication.Events
{
    public class OnDisconnectedEventArgs : EventArgs
    {
    }
}
