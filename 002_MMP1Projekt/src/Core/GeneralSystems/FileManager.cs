/*
 * Holds a single shared instance, created on first access through Instance, which exposes
 * ReadTwitchInfo; that method returns without doing anything.
 */
namespace MMP1_Projekt.Core.GeneralSystems
{
    class FileManager
    {
        private static FileManager instance;
        public static FileManager Instance { 
            get
            {
                if (instance == null)
                {
                    instance = new FileManager();
                }
                return instance;
            } 
        }

        public void ReadTwitchInfo()
        {
        }
    }
}
