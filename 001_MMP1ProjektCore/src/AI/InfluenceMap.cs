/*
 * Holds influence for AI use in InfluenceMapObject cells, each an integer stored at 100 times its
 * normalized value. setPointOfInterest and Reset overwrite the stored value. AddValue moves a cell
 * only when the new influence is stronger than its current one.
 */
using System;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class InfluenceMap
    {
        public class InfluenceMapObject
        {
            int value;
            public void setPointOfInterest(int addValue)
            {
                // Stores the argument as is, so passing 50 reads back as 0.5 normalized.
                value = addValue;
            }

            public void AddValue(float addValue, float bleur)
            {
                // Leaves the cell unchanged whenever current plus addValue plus bleur is
                // negative.
                if (this.GetValueNormalized() + addValue + bleur < 0)
                    return;


                if (addValue >= 0)
                {
                    // Positive case, for example a current value of 0.3 with addValue 1 and bleur
                    // 0.25 sets the value to 75.
                    if (this.GetValueNormalized() < addValue)
                        value = (int)MathF.Max((addValue - bleur) * 100, 0);
                }
                else
                {
                    // Negative case, for example a current value of 0.8 with addValue -0.5 and
                    // bleur 0.5 gives (-0.5 - 0.25) * 100 = -75.
                    if (this.GetValueNormalized() > MathF.Abs(addValue))
                        value = (int)MathF.Min((addValue + (addValue * (1 - bleur))) * 100, 0);
                }

            }
            public void Reset()
            {
                value = 0;
            }
            public float GetValueNormalized()
            {
                // Stored values are scaled by 100, so 50 gives 0.5.
                return (float)value / 100;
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
