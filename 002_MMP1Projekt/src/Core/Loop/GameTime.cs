namespace MMP1_Projekt.Core.Loop
{
    /// <summary>
    /// Time of the current frame, set by GameLoop before each Update.
    /// </summary>
    public class GameTime
    {
        /// <summary>
        /// Seconds since the previous update.
        /// </summary>
        public float DeltaTime { get; private set; }

        public void Update(float deltaTime)
        {
            DeltaTime = deltaTime;
        }
    }
}
