/*
 * Keeps heat values for AI use in HeatMapObject cells, each holding an integer that AddValue
 * accumulates. Readers can get the raw count, its text form, or a value scaled against 45.
 */
using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using MMP1_Projekt.Core.Utility;
using MMP1_Projekt.Core.Utility.MMP1_Projekt.Core;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class HeatMap
    {
        public class HeatMapObject
        {
            int value;

            public void AddValue(int addValue)
            {
                value += addValue;
            }
            public float GetValueNormalized()
            {
                // Divides by 45 with no clamping, so 45 reads as 1.0 and 90 reads as 2.0.
                return (float)value / 45;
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

        public void DrawDebug()
        {
        }
        public void HeatUp(List<BaseTile> list)
        {
        }
    }
}
