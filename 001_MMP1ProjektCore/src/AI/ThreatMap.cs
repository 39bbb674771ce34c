/*
 * Keeps threat values for AI use in ThreatMapObject cells, each holding an integer that AddValue
 * accumulates. Readers get the raw number, its text form, or a float version.
 */
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class ThreatMap
    {
        public class ThreatMapObject
        {
            int value;

            public void AddValue(int addValue)
            {
                value += addValue;
            }
            public float GetValueNormalized()
            {
                // Applies no divisor, so a stored 7 reads as 7.0.
                return (float)value;
            }
            public override string ToString()
            {
                return value.ToString();
            }
            public int GetValue()
            {
                return value;
            }

        }
    }
}
