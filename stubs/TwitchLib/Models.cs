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
        public string DisplayName { get; }
        public string Message { get; }

        public ChatMessage(string displayName, string message)
        {
            DisplayName = displayName;
            Message = message;
        }
    }
}
