using System;

namespace MMP1_Projekt.Core.Util
{
    static class Utils
    {
        /// <summary>
        /// Returns value held within min and max, both inclusive.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }
    }
}
