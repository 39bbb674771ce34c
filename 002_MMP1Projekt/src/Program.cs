namespace MMP1_Projekt // Note: actual namespace depends on the project name.
{
    class Program
    {
        /// <summary>
        /// Entry point. The BaseGame constructor opens the window and loads the assets, the chat
        /// bot connects in the background, and Run sets up the menus and runs the frame loop.
        /// </summary>
        static void Main(string[] args)
        {
            MMP1_Projekt.Game.BaseGame myGame = new MMP1_Projekt.Game.BaseGame();
            MMP1_Projekt.Core.GeneralSystems.TwitchManager.Instance.Connect();
            myGame.Run();
        }
    }
}
