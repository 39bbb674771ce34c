/*
 * Writes a short tone to a temporary WAV file and plays it through the AudioManager singleton.
 * Init starts the track handed over by ChangeBackgroundTrack, so the track is set first.
 * StopBackgroundTrack stops it, and HandleSounds starts a one-off Sound.
 */
using System;
using System.IO;
using MMP1_Projekt.Core.GeneralSystems;
using SFML.Audio;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>AudioManager on a short tone written for the test.</summary>
    public class AudioTests
    {
        /// <summary>Half a second of a 440 Hz tone as 16-bit mono PCM WAV.</summary>
        private static string WriteTone()
        {
            string path = Path.Combine(Path.GetTempPath(), $"tone-{Guid.NewGuid():N}.wav");
            // The header below follows the standard PCM WAV layout: RIFF size is 36 plus the data
            // bytes, a 16-byte fmt chunk, format 1, one channel, byte rate rate*2 and block align
            // 2 for 16-bit mono; 11025 samples give 22050 data bytes.
            const int rate = 22050, samples = rate / 2;
            using BinaryWriter w = new BinaryWriter(File.Create(path));
            w.Write("RIFF"u8); w.Write(36 + samples * 2); w.Write("WAVEfmt "u8);
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
            w.Write("data"u8); w.Write(samples * 2);
            for (int i = 0; i < samples; i++)
            {
                // An amplitude of 8000 keeps every sample well inside the 16-bit range.
                w.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / rate)));
            }
            return path;
        }

        [Fact]
        public void InitPlaysTheTrackStopStopsItAndSoundsPlay()
        {
            string tone = WriteTone();
            Music track = new Music(tone);
            AudioManager.Instance.ChangeBackgroundTrack(track);

            AudioManager.Instance.Init();
            Assert.Equal(SoundStatus.Playing, track.Status);
            AudioManager.Instance.StopBackgroundTrack();
            Assert.Equal(SoundStatus.Stopped, track.Status);

            Sound sound = new Sound(new SoundBuffer(tone));
            AudioManager.Instance.HandleSounds(sound);
            Assert.Equal(SoundStatus.Playing, sound.Status);
        }
    }
}
