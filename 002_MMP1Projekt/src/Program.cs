namespace MMP1_Projekt // Note: actual namespace depends on the project name.
{
    class Program
    {
        /// <summary>
        /// Entry point; all setup and the frame loop happen inside BaseGame.Run.
        /// </summary>
        static void Main(string[] args)
        {
            MMP1_Projekt.Game.BaseGame myGame = new MMP1_Projekt.Game.BaseGame();
            myGame.Run();
        }
    }
}
