/*
 * Draws a weight wheel whose colours come from the BMI each weight would give at the stored
 * Height. Callers set Height, Weight and UnitFormula before calling GetWheelProperties or
 * GetColour. Every colour lookup converts a weight to BMI with GetBMI and matches it against
 * RatingConfig.WeightRating, falling back to RatingHealthy.
 */
using bravivan.shared.constant.enums;
using System;
using System.Linq;

namespace bravivan.shared.metric
{
    public class BMIWheelGenerator : IWheelGenerator, IWheelGeneratorHeight
    {
        #region Properties
        public float Height { get; set; }
        public float Weight { get; set; }
        public float UnitFormula { get; set; }
        public IBMICalculator _bmiCalculator { get; set; }
        #endregion

        public BMIWheelGenerator(IBMICalculator bmiCalculator)
        {
            _bmiCalculator = bmiCalculator;
        }

        #region Public Methods

        public string GetRatingColourCode(float weight)
        {
            return GetRatingColour(weight).Get<MeasurementColourCodeAttribute>().ColourCode;
        }

        public MeasurementColour GetRatingColour(float weight)
        {
            // Uses the stored Height, so it must be set first; with Height 0 the float division
            // gives infinity or NaN instead of throwing.
            float bmi = GetBMI(Height, weight);
            var interval = RatingConfig.WeightRating.FirstOrDefault(m => m.MetricValueFrom <= bmi && m.MetricValueTo >= bmi);
            return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
        }

        public MeasurementColour GetColour()
        {
            return GetRatingColour(Weight);
        }

        public WheelProperties GetWheelProperties()
        {
            var result = new WheelProperties();

            // A zero Height or Weight returns an empty wheel instead of scales built from zero.
            if (Height == 0 || Weight == 0)
            {
                result.SetEmpty();
                return result;
            }

            float step = Weight * UnitFormula / 6;

            result.Min = 0;

            result.Max = (int)((Weight * UnitFormula * 2));

            //Numbers
            for (int i = 0; i < 6; i++)
            {
                // Labels run to five sixths of Max: Weight 70 with UnitFormula 1 gives 0, 23, 47,
                // 70, 93, 117 against Max 140.
                result.NumberList.Add(Math.Round((i * step) * 2, 2).ToString("0"));
            }

            //filler color segments
            result.ValueColour = GetRatingColourCode(Weight);
            // Segments sample raw weights up to twice Weight, without UnitFormula, on the same
            // scale as the raw Weight used for ValueColour.
            float step2 = (Weight * 2) / 75f;
            for (int i = 1; i <= 75; i++)
            {
               
                var value2 = i * step2;
                var colourData = GetRatingColourCode(value2);
                result.ColourList.Add(colourData);
            }

            //Value
            result.Value = Weight * UnitFormula;

            return result;
        }
        #endregion

        #region Private Method
        public float GetBMI(float height, float weight)
        {
            // The factor 10000 turns a height in centimetres into metres squared, so 70 and 175
            // give about 22.9.
            return weight / height / height * 10000;
        }

        #endregion
    }
}
