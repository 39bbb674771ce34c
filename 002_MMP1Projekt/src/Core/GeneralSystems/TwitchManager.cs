/*
 * Connects a chat bot to a Twitch channel through TwitchLib and keeps a pool of chat users' names
 * for the game to draw from. Connect creates and starts the client and attaches the event
 * handlers. A join adds the name to the pool unless it is ignored or was already handed out, and a
 * leave removes it. GetUserName picks a name at random and moves it to the used list, while the
 * bot also greets the channel and answers messages that mention it with a greeting.
 */
using System;
using System.Collections.Generic;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using MMP1_Projekt.Assets.resx;
using TwitchLib.Communication.Events;

namespace MMP1_Projekt.Core.GeneralSystems
{
    class TwitchManager
    {
        TwitchClient client;
        private static TwitchManager instance;
        public static TwitchManager Instance
        {
            get {
                if (instance == null)
                {
                    instance = new TwitchManager();
                }
                return instance; 
            }
        }
        /// <summary>
        /// Built from TwitchInfo when the manager is constructed, before Connect runs.
        /// </summary>
        ConnectionCredentials creds = new ConnectionCredentials(TwitchInfo.BotName, TwitchInfo.BotToken);

        //Name-String List for users which should get Ignored
        List<String> usersToIgnore = new List<string> ( new String[]{ "nightbot", "streamelements" } );
        /// <summary>
        /// Names still available to GetUserName.
        /// </summary>
        List<String> userList = new List<string>();
        /// <summary>
        /// Names already handed out; OnUserJoined checks this list so a returning user is not
        /// offered again.
        /// </summary>
        List<String> usedUsers = new List<string>();
        public TwitchManager() {
        }

        internal void Connect()
        {
            //Chat-Channel-Connection --> Need Token
            
            client = new TwitchClient();
            client.Initialize(creds, TwitchInfo.ChannelName);
            client.Connect();

            //Event-Handler
            client.OnConnected += Client_OnConnected;
            client.OnMessageReceived += Client_OnMessageReceived;
            client.OnUserJoined += Client_OnUserJoined;
            client.OnUserLeft += Client_OnUserLeft;
            client.OnDisconnected += Client_OnDisconnected;
        }

        /// <summary>
        /// Start-Eventhandler for Connect
        /// </summary>
        private void Client_OnConnected(object sender, OnConnectedArgs e)
        {
            client.SendMessage(TwitchInfo.ChannelName, "Hallo Freunde");
        }

        /// <summary>
        /// Eventhandler, if someone says something
        /// </summary>
        private void Client_OnMessageReceived(object sender, OnMessageReceivedArgs e)
        {
            //Message-Reactions START
            if (e.ChatMessage.Message.ToLower().Contains("@" + TwitchInfo.BotName) && e.ChatMessage.Message.ToLower().Contains("hallo"))
            { 

                //Bot-Reaction
                client.SendMessage(TwitchInfo.ChannelName, "@" + e.ChatMessage.DisplayName + " Hallo, wie geht es dir");
            }
            //Message-Reactions END
        }
        /// <summary>
        /// Eventhandler, if someone join the chat
        /// </summary>
        private void Client_OnUserJoined(object sender, OnUserJoinedArgs e)
        {
            //IgnoreUsers START 
            bool ignoreIt = false;
            foreach(String ignoreUser in usersToIgnore)
            {
                // The comparison is exact and case-sensitive, so entries in the ignore list must
                // match the name as the join event reports it.
                if (!ignoreIt && ignoreUser == e.Username)
                {
                    ignoreIt = true;
                }
            }
            //IgnoreUsers END

            //Users will only get added, if they arent in the ignore-list
            if (!ignoreIt)
            {
                bool userInList = false;
                bool userAlreadyUsed = false;

                foreach(String getUser in userList)
                {
                    if (!userInList && getUser == e.Username)
                    {
                        userInList = true;
                    }
                }

                foreach (String getUser in usedUsers)
                {
                    if (!userAlreadyUsed && getUser == e.Username)
                    {
                        userAlreadyUsed = true;
                    }
                }

                // Keeps the pool free of duplicates when the same user joins twice.
                if (!userInList && !userAlreadyUsed)
                {
                    userList.Add(e.Username);
                }
            }           
        }
        /// <summary>
        /// Add a User that get Ignored
        /// </summary>
        public void AddUserToIgnoreList(String user)
        {
            // Only affects later joins; a name already in userList stays there.
            usersToIgnore.Add(user);
        }
        /// <summary>
        /// Public-Function, to get a Username
        /// </summary>
        public String GetUserName()
        {
            if (userList != null)
            {
                // At least two names are required, so with zero or one available user the method
                // returns null.
                if (userList.Count > 1)
                {
                    Random rand = new Random();
                    // Example: with three names, Next(0, 3) yields an index from 0 to 2, so every
                    // name can be picked.
                    string user = userList[rand.Next(0, userList.Count)];
                    // Moving the name to usedUsers means each name is returned at most once,
                    // because usedUsers is never cleared here.
                    userList.Remove(user);
                    usedUsers.Add(user);
                    return user;
                }
            }

            return null;
        }
        /// <summary>
        /// Eventhandler if someone left the chat
        /// </summary>
        private void Client_OnUserLeft(object sender, OnUserLeftArgs e)
        {
            foreach(String getUser in userList)
            {
                if (getUser == e.Username)
                {
                    // The break is needed because changing userList inside the foreach would make
                    // the next enumeration step throw.
                    userList.Remove(e.Username);
                    break;
                }
            }
        }
        /// <summary>
        /// Eventhandler when client left
        /// </summary>
        private void Client_OnDisconnected(object sender, OnDisconnectedEventArgs e)
        {
            
        }
    }
}
