/*
 * Rates a metabolic age against AgeParam and draws a wheel from 0 to twice AgeParam.
 * GetRatingColour applies a band of plus or minus 5 directly, with no configuration table.
 * GetWheelProperties uses it for AgeMetricValue and for 75 whole-number samples.
 */
using System;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public class MetabolicAgeWheelGenerator :IMetabolicAgeWheelGenerator
    {
        #region Properties
        public int AgeMetricValue { get; set; }
        public int AgeParam { get; set; }
        #endregion

        #region Public Methods

        public MeasurementColour GetRatingColour(int metricValue)
        {
            // With AgeParam 40, ages 35 to 45 are RatingHealthy, 1 to 34 RatingExcellent and 46
            // and up RatingImprove; 0 or below falls through to RatingHealthy.
            if (metricValue <= (AgeParam + 5) && metricValue >= (AgeParam - 5))
                return MeasurementColour.RatingHealthy;
            if (metricValue < (AgeParam + 5) && metricValue > 0)
                return MeasurementColour.RatingExcellent;
            if (metricValue > (AgeParam + 5))
                return MeasurementColour.RatingImprove;
            return MeasurementColour.RatingHealthy;
        }

        public string GetRatingColourCode(int metricValue)
        {
            return GetRatingColour(metricValue).Get<MeasurementColourCodeAttribute>().ColourCode;
        }

        public WheelProperties GetWheelProperties()
        {
            var step = AgeParam / (decimal)6;

            var result = new WheelProperties();

            result.Min = 0;
            result.Max = AgeParam * 2;

            //Numbers
            for (int i = 0; i < 6; i++)
            {
                // AgeParam 40 gives labels 0, 13, 27, 40, 53, 67 under Max 80.
                result.NumberList.Add(Convert.ToInt32(i * step * 2).ToString());
            }

            //Colours
            result.ValueColour = GetRatingColourCode(AgeMetricValue);
            float step2 = result.Max / 75f;
            for (int i = 1; i <= 75; i++)
            {
                var value2 = i * step2;
                value2 = value2 > 100 ? 100 : value2;
                // Samples are clamped at 100 and truncated, so for AgeParam above 50 the top of
                // the strip is rated as 100.
                var colourData = GetRatingColourCode((int)value2);
                result.ColourList.Add(colourData);
            }

            //Value
            result.Value = AgeMetricValue;

            return result;
        }

        #endregion
    }
}
