/*
 * Base for wheels that show Mass while rating its Percentage. Subclasses supply GetRatingColour
 * for a percentage. This class builds the scale from Mass and Percentage, the colour strip over
 * 0–100 percent, and GetColour from Percentage. Set Percentage, Mass, UnitFormula, Age and Gender
 * first.
 */
using bravivan.shared.constant.enums;
using System;

namespace bravivan.shared.metric
{
    public abstract class PercentageWheelGenerator : IWheelGeneratorPercentage
    {
        #region Properties
        public int Age { get; set; }
        public string Gender { get; set; }
        public float Percentage { get; set; }
        public float Mass { get; set; }
        public float UnitFormula { get; set; }
        #endregion

        #region Public Methods

        public abstract MeasurementColour GetRatingColour(float percentage);

        public string GetRatingColourCode(float percentage)
        {
            return GetRatingColour(percentage).Get<MeasurementColourCodeAttribute>().ColourCode;
        }

        public WheelProperties GetWheelProperties()
        {
            var result = new WheelProperties();

            // A zero Percentage returns an empty wheel, which also avoids dividing Mass by zero
            // below.
            if (Percentage == 0)
            {
                result.SetEmpty();
                return result;
            }

            float step = Mass / Percentage * 100 * UnitFormula / 6;

            result.Min = 0;
            // Mass / Percentage * 100 scales back to the whole: Mass 20 at 25 percent with
            // UnitFormula 1 gives Max 80 and labels 0, 13, 27, 40, 53, 67.
            result.Max = (int)(Mass / Percentage * 100 * UnitFormula);

            //Numbers
            for (int i = 0; i < 6; i++)
            {
                result.NumberList.Add(Math.Round(i * step, 2).ToString("0"));
            }

            //Colours
            result.ValueColour = GetRatingColourCode(Percentage);
            // About 100 / 75, so the 75 samples run to 100 percent whatever the Mass; the clamp
            // absorbs float overshoot on the last sample.
            float step2 = 1.3333334f;
            for (int i = 1; i <= 75; i++)
            {
               
                var value2 = i * step2;
                value2 = value2 > 100 ? 100 : value2;
                var colourData = GetRatingColourCode(value2);
                result.ColourList.Add(colourData);
            }

            //Value
            result.Value = Mass * UnitFormula;

            return result;
        }

        public MeasurementColour GetColour()
        {
            return GetRatingColour(Percentage);
        }
        #endregion
    }
}
