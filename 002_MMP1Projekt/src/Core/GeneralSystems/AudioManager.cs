/*
 * Holds one background music track and plays sounds on request through a shared instance created
 * on first access. ChangeBackgroundTrack must be called before Init, because Init plays whatever
 * track is stored.
 */
using SFML.Audio;

namespace MMP1_Projekt.Core.GeneralSystems
{
    class AudioManager
    {
        public static AudioManager instance;
        public static AudioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioManager();
                }
                return instance;
            }
        }

        Music backgroundTrack;

        public void Init()
        {
            StartBackgroundTrack();
        }

        /// <summary>
        /// Only swaps the reference. A track already playing is not stopped here.
        /// </summary>
        public void ChangeBackgroundTrack(Music mus)
        {
            backgroundTrack = mus;
        }

        public void StopBackgroundTrack()
        { 
         backgroundTrack.Stop();
        }

        void StartBackgroundTrack()
        {
            backgroundTrack.Play();
        }

        public void HandleSounds(Sound sou)
        {
            sou.Play();
        }
    }
}
