using System.Diagnostics;
using SFML.Graphics;
using SFML.Window;

namespace MMP1_Projekt.Core.Loop
{
    /// <summary>
    /// Owns the window and the frame time. LoadContent runs from this constructor as soon as the
    /// window exists, so a derived constructor can already use what it loads. Initialize runs at
    /// the start of Run, before the first frame.
    /// </summary>
    public abstract class GameLoop
    {
        public const uint TARGET_FPS = 60;

        public RenderWindow Window { get; protected set; }
        public GameTime GameTime { get; protected set; }
        public Color WindowClearColor { get; protected set; }

        /// <summary>
        /// fullscreen opens the window in fullscreen mode; otherwise it is a normal window with a
        /// title bar and a close button, and closing it ends Run.
        /// </summary>
        protected GameLoop(uint windowWidth, uint windowHeight, string windowTitle, Color windowClearColor, bool fullscreen)
        {
            WindowClearColor = windowClearColor;
            Window = new RenderWindow(new VideoMode(windowWidth, windowHeight), windowTitle, fullscreen ? Styles.Fullscreen : Styles.Default);
            Window.SetFramerateLimit(TARGET_FPS);
            Window.Closed += (sender, e) => Window.Close();
            GameTime = new GameTime();

            LoadContent();
        }

        /// <summary>
        /// Runs frames until the window is closed: events, update, clear, draw, display.
        /// </summary>
        public void Run()
        {
            Initialize();

            Stopwatch clock = Stopwatch.StartNew();
            while (Window.IsOpen)
            {
                Window.DispatchEvents();

                GameTime.Update((float)clock.Elapsed.TotalSeconds);
                clock.Restart();
                Update(GameTime);

                Window.Clear(WindowClearColor);
                Draw(GameTime);
                Window.Display();
            }
        }

        public abstract void LoadContent();
        public abstract void Initialize();
        public abstract void Update(GameTime gameTime);
        public abstract void Draw(GameTime gameTime);
    }
}
