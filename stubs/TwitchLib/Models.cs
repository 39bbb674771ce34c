// Stand-in for TwitchLib (TwitchLib.Client.Models): the members TwitchManager calls, nothing more.
namespace TwitchLib.Client.Models
{
    /// <summary>The bot's login: its name and its OAuth token (without the "oauth:" prefix).</summary>
    public class ConnectionCredentials
    {
        public string TwitchUsername { get; }
        public string TwitchOAuth { get; }

        public ConnectionCredentials(string twitchUsername, string twitchOAuth)
        {
            TwitchUsername = twitchUsername;
            TwitchOAuth = twitchOAuth;
        }
    }

    /// <summary>A chat line: its text and who said it.</summary>
    public class ChatMessage
    {
        public string Username { get; }
        public string DisplayName { get; }
        public string Channel { get; }
        public string Message { get; }

        public ChatMessage(string username, string displayName, string channel, string message)
        {
            Username = username;
            DisplayName = displayName;
            Channel = channel;
            Message = message;
        }
    }
}
