// Stand-in for SFML.Net's SFML.Audio: the members the game calls, nothing more, each doing its
// work through Debian's CSFML 2.5 (libcsfml-audio.so.2.5). Audio objects live as long as the
// game holds them; they are not freed by finalizers.
using System;
using System.Runtime.InteropServices;
using SFML.Graphics;

namespace SFML.Audio
{
    /// <summary>sfSoundStatus.</summary>
    public enum SoundStatus
    {
        Stopped,
        Paused,
        Playing,
    }

    /// <summary>Audio samples loaded from a file.</summary>
    public class SoundBuffer
    {
        /// <summary>
        /// Sound, SoundBuffer and Music here have no Dispose method, while in SFML.Net they are
        /// disposable objects whose native memory can be released early; in this stub nothing ever
        /// frees it.
        /// </summary>
        internal readonly IntPtr CPointer;

        public SoundBuffer(string filename)
        {
            CPointer = Native.sfSoundBuffer_createFromFile(filename);
            if (CPointer == IntPtr.Zero)
            {
                throw new LoadingFailedException("sound buffer", filename);
            }
        }
    }

    /// <summary>Plays a SoundBuffer.</summary>
    public class Sound
    {
        internal readonly IntPtr CPointer = Native.sfSound_create();
        private readonly SoundBuffer buffer;

        public Sound(SoundBuffer buffer)
        {
            this.buffer = buffer;
            Native.sfSound_setBuffer(CPointer, buffer.CPointer);
        }

        public void Play() => Native.sfSound_play(CPointer);
        public SoundStatus Status => Native.sfSound_getStatus(CPointer);
    }

    /// <summary>Streams a file while it plays.</summary>
    public class Music
    {
        internal readonly IntPtr CPointer;

        public Music(string filename)
        {
            CPointer = Native.sfMusic_createFromFile(filename);
            if (CPointer == IntPtr.Zero)
            {
                throw new LoadingFailedException("music", filename);
            }
        }

        public void Play() => Native.sfMusic_play(CPointer);
        public void Stop() => Native.sfMusic_stop(CPointer);
        public SoundStatus Status => Native.sfMusic_getStatus(CPointer);
    }

    internal static class Native
    {
        private const string Lib = "libcsfml-audio.so.2.5";

        [DllImport(Lib)] public static extern IntPtr sfSoundBuffer_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
        [DllImport(Lib)] public static extern IntPtr sfSound_create();
        [DllImport(Lib)] public static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport(Lib)] public static extern void sfSound_play(IntPtr sound);
        [DllImport(Lib)] public static extern SoundStatus sfSound_getStatus(IntPtr sound);
        [DllImport(Lib)] public static extern IntPtr sfMusic_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
        [DllImport(Lib)] public static extern void sfMusic_play(IntPtr music);
        [DllImport(Lib)] public static extern void sfMusic_stop(IntPtr music);
        [DllImport(Lib)] public static extern SoundStatus sfMusic_getStatus(IntPtr music);
    }
}
