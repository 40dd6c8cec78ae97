/*
 * Base for mass wheels whose scale follows the measured Mass. Subclasses supply GetRatingColour,
 * and this class turns it into colour codes, the wheel and GetColour. Set Mass, UnitFormula and
 * rating inputs such as Weight and Gender first. Labels and Value are scaled by UnitFormula, while
 * colours are rated on unscaled Mass.
 */
using bravivan.shared.constant.enums;
using System;

namespace bravivan.shared.metric
{
    public abstract class MassWheelGenerator : IWheelGenerator, IWheelGeneratorMass
    {
        #region Properties
        public string Gender { get; set; }
        public float Weight { get; set; }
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
            float step = Mass / 6 * UnitFormula;

            var result = new WheelProperties();

            result.Min = 0;
            result.Max = (int)(Mass * UnitFormula * 2);

            //Numbers
            for (int i = 0; i < 6; i++)
            {
                // Labels go in thirds of Mass with two decimals: Mass 3 with UnitFormula 1 gives
                // 0.00 to 5.00 against Max 6.
                result.NumberList.Add(Math.Round((i * step) * 2, 2).ToString("0.00"));
            }

            //Colours
            result.ValueColour = GetRatingColourCode(Mass);
            float step2 = (Mass * 2) / 75f;
            for (int i = 1; i <= 75; i++)
            {
               
                var value2 = i * step2;
                // Samples above 100 are rated as 100, and with Mass 0 every sample is 0.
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
            return GetRatingColour(Mass);
        }
        #endregion
    }
}
