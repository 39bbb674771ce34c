// Stand-in for SFML.Net's SFML.Graphics: the members the game calls, nothing more, each doing
// its work through Debian's CSFML 2.5 (libcsfml-graphics.so.2.5).
using System;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    /// <summary>sfColor: red, green, blue and alpha, one byte each.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte red, byte green, byte blue) : this(red, green, blue, 255) { }

        public Color(byte red, byte green, byte blue, byte alpha)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
        public static readonly Color Blue = new Color(0, 0, 255);
        public static readonly Color Yellow = new Color(255, 255, 0);
        public static readonly Color Magenta = new Color(255, 0, 255);
        public static readonly Color Cyan = new Color(0, 255, 255);

        public static bool operator ==(Color a, Color b) => a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object obj) => obj is Color other && this == other;
        public override int GetHashCode() => HashCode.Combine(R, G, B, A);
    }

    /// <summary>Thrown when CSFML cannot load a file.</summary>
    public class LoadingFailedException : Exception
    {
        public LoadingFailedException(string what, string path) : base($"Failed to load {what} from file {path}") { }
    }

    /// <summary>
    /// An image in video memory. Assets live for the whole run, so the native texture is never
    /// destroyed from a finalizer (that would need an OpenGL context on the finalizer thread).
    /// </summary>
    public class Texture
    {
        /// <summary>
        /// Unlike SFML.Net, where Texture and Font are disposable, neither class here has a Dispose
        /// method, so the native texture or font cannot be released before the process ends.
        /// </summary>
        internal readonly IntPtr CPointer;

        public Texture(string filename)
        {
            CPointer = Native.sfTexture_createFromFile(filename, IntPtr.Zero);
            if (CPointer == IntPtr.Zero)
            {
                throw new LoadingFailedException("texture", filename);
            }
        }
    }

    /// <summary>A font loaded from a file; kept for the whole run, like Texture.</summary>
    public class Font
    {
        internal readonly IntPtr CPointer;

        public Font(string filename)
        {
            CPointer = Native.sfFont_createFromFile(filename);
            if (CPointer == IntPtr.Zero)
            {
                throw new LoadingFailedException("font", filename);
            }
        }
    }

    /// <summary>A textured rectangle. The native sprite holds no video memory, so a finalizer frees it.</summary>
    public class Sprite
    {
        /// <summary>
        /// Sprite, Text and RectangleShape free their native object only from the finalizer; they
        /// have no Dispose method as their SFML.Net counterparts do.
        /// </summary>
        internal readonly IntPtr CPointer = Native.sfSprite_create();
        private Texture texture;
        private Vector2f position;
        private Vector2f scale = new Vector2f(1, 1);
        private Color color = Color.White;

        public Sprite() { }

        public Sprite(Texture texture)
        {
            Texture = texture;
        }

        ~Sprite()
        {
            Native.sfSprite_destroy(CPointer);
        }

        public Texture Texture
        {
            get => texture;
            set
            {
                texture = value;
                Native.sfSprite_setTexture(CPointer, value == null ? IntPtr.Zero : value.CPointer, 1);
            }
        }

        public Vector2f Position
        {
            get => position;
            set { position = value; Native.sfSprite_setPosition(CPointer, value); }
        }

        public Vector2f Scale
        {
            get => scale;
            set { scale = value; Native.sfSprite_setScale(CPointer, value); }
        }

        public Color Color
        {
            get => color;
            set { color = value; Native.sfSprite_setColor(CPointer, value); }
        }
    }

    /// <summary>A string drawn in a font; freed by its finalizer, like Sprite.</summary>
    public class Text
    {
        internal readonly IntPtr CPointer = Native.sfText_create();
        private readonly Font font;
        private Vector2f position;
        private Color fillColor = Color.White;

        /// <summary>
        /// A text made this way has no string or font, and the stub offers no DisplayedString, Font
        /// or CharacterSize setters as SFML.Net does, so it stays empty.
        /// </summary>
        public Text() { }

        public Text(string str, Font font, uint characterSize)
        {
            this.font = font;
            SetString(str);
            Native.sfText_setFont(CPointer, font.CPointer);
            Native.sfText_setCharacterSize(CPointer, characterSize);
        }

        ~Text()
        {
            Native.sfText_destroy(CPointer);
        }

        private void SetString(string str)
        {
            int[] utf32 = new int[str.Length + 1];
            int n = 0;
            for (int i = 0; i < str.Length; i += char.IsSurrogatePair(str, i) ? 2 : 1)
            {
                utf32[n++] = char.ConvertToUtf32(str, i);
            }
            Native.sfText_setUnicodeString(CPointer, utf32);
        }

        public Vector2f Position
        {
            get => position;
            set { position = value; Native.sfText_setPosition(CPointer, value); }
        }

        public Color FillColor
        {
            get => fillColor;
            set { fillColor = value; Native.sfText_setFillColor(CPointer, value); }
        }

        /// <summary>The older name of FillColor.</summary>
        public Color Color
        {
            get => FillColor;
            set => FillColor = value;
        }
    }

    /// <summary>A filled rectangle; freed by its finalizer, like Sprite.</summary>
    public class RectangleShape
    {
        internal readonly IntPtr CPointer = Native.sfRectangleShape_create();
        private Vector2f position;
        private Color fillColor = Color.White;

        /// <summary>
        /// The size is set only here; the stub has no Size property to read or change it, unlike
        /// SFML.Net's RectangleShape.
        /// </summary>
        public RectangleShape(Vector2f size)
        {
            Native.sfRectangleShape_setSize(CPointer, size);
        }

        ~RectangleShape()
        {
            Native.sfRectangleShape_destroy(CPointer);
        }

        public Vector2f Position
        {
            get => position;
            set { position = value; Native.sfRectangleShape_setPosition(CPointer, value); }
        }

        public Color FillColor
        {
            get => fillColor;
            set { fillColor = value; Native.sfRectangleShape_setFillColor(CPointer, value); }
        }
    }

    /// <summary>A window that can be drawn into with 2D objects.</summary>
    public class RenderWindow : SFML.Window.Window
    {
        private IntPtr cPointer;

        public RenderWindow(VideoMode mode, string title, Styles style)
        {
            cPointer = Native.sfRenderWindow_create(mode, title, (uint)style, IntPtr.Zero);
            if (cPointer == IntPtr.Zero)
            {
                throw new InvalidOperationException("CSFML could not create the window (is a display set?)");
            }
        }

        public void SetFramerateLimit(uint limit) => Native.sfRenderWindow_setFramerateLimit(cPointer, limit);
        public void Clear(Color color) => Native.sfRenderWindow_clear(cPointer, color);
        public void Draw(Sprite sprite) => Native.sfRenderWindow_drawSprite(cPointer, sprite.CPointer, IntPtr.Zero);
        public void Draw(Text text) => Native.sfRenderWindow_drawText(cPointer, text.CPointer, IntPtr.Zero);
        public void Draw(RectangleShape shape) => Native.sfRenderWindow_drawRectangleShape(cPointer, shape.CPointer, IntPtr.Zero);

        protected override bool PollEventNative(out Event e) => Native.sfRenderWindow_pollEvent(cPointer, out e) != 0;
        protected override bool IsOpenNative() => Native.sfRenderWindow_isOpen(cPointer) != 0;
        protected override void CloseNative() => Native.sfRenderWindow_close(cPointer);
        protected override void DisplayNative() => Native.sfRenderWindow_display(cPointer);
        protected override void SetKeyRepeatEnabledNative(bool enabled) => Native.sfRenderWindow_setKeyRepeatEnabled(cPointer, enabled ? 1 : 0);
    }

    internal static class Native
    {
        private const string Lib = "libcsfml-graphics.so.2.5";

        [DllImport(Lib)] public static extern IntPtr sfRenderWindow_create(VideoMode mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string title, uint style, IntPtr settings);
        [DllImport(Lib)] public static extern int sfRenderWindow_isOpen(IntPtr window);
        [DllImport(Lib)] public static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(Lib)] public static extern int sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport(Lib)] public static extern void sfRenderWindow_display(IntPtr window);
        [DllImport(Lib)] public static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(Lib)] public static extern void sfRenderWindow_setKeyRepeatEnabled(IntPtr window, int enabled);
        [DllImport(Lib)] public static extern void sfRenderWindow_setFramerateLimit(IntPtr window, uint limit);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
        [DllImport(Lib)] public static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, IntPtr states);

        [DllImport(Lib)] public static extern IntPtr sfTexture_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename, IntPtr area);
        [DllImport(Lib)] public static extern IntPtr sfFont_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);

        [DllImport(Lib)] public static extern IntPtr sfSprite_create();
        [DllImport(Lib)] public static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(Lib)] public static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, int resetRect);
        [DllImport(Lib)] public static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(Lib)] public static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(Lib)] public static extern void sfSprite_setColor(IntPtr sprite, Color color);

        [DllImport(Lib)] public static extern IntPtr sfText_create();
        [DllImport(Lib)] public static extern void sfText_destroy(IntPtr text);
        [DllImport(Lib)] public static extern void sfText_setUnicodeString(IntPtr text, int[] utf32);
        [DllImport(Lib)] public static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport(Lib)] public static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport(Lib)] public static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport(Lib)] public static extern void sfText_setFillColor(IntPtr text, Color color);

        [DllImport(Lib)] public static extern IntPtr sfRectangleShape_create();
        [DllImport(Lib)] public static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(Lib)] public static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(Lib)] public static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(Lib)] public static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
    }
}
