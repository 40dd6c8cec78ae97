/*
 * Builds a fixed 0–150 leg muscle score wheel whose colours depend on Age and Gender as well as
 * the value. Set MetricValue, Age and Gender before calling GetWheelProperties. Each colour comes
 * from the first RatingConfig.LegMuscleScore row matching the age range, the exact gender string
 * and the inclusive value range, or RatingHealthy when none matches.
 */
using System;
using System.Linq;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public class LegMuscleScoreWheelGenerator : ILegMuscleScoreWheelGenerator
    {
        #region Properties
        public float MetricValue { get; set; }
        public int Age { get; set; }
        public string Gender { get; set; }
        #endregion

        #region Public Methods

        public MeasurementColour GetRatingColour(float metricValue)
        {
            var interval = RatingConfig.LegMuscleScore.FirstOrDefault(m => m.AgeFrom <= Age && m.AgeTo >= Age && m.Gender == Gender
            && m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
            return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
        }

        public string GetRatingColourCode(float metricValue)
        {
            return GetRatingColour(metricValue).Get<MeasurementColourCodeAttribute>().ColourCode;
        }

        public WheelProperties GetWheelProperties()
        {
            decimal step = 25;

            var result = new WheelProperties();

            result.Min = 0;
            result.Max = 150;

            //Numbers
            for (int i = 0; i < 6; i++)
            {
                // Labels step by 25 (0, 25, 50, 75, 100, 125), stopping one step short of Max.
                result.NumberList.Add(Convert.ToInt32(i * step).ToString());
            }

            //Colours
            result.ValueColour = GetRatingColourCode(MetricValue);
            // 150 / 75 is 2, so the 75 segments are rated at 2, 4, and so on up to 150.
            float step2 = result.Max / 75;
            for (int i = 1; i <= 75; i++)
            {
                var value = i * step2;
                var colourData = GetRatingColourCode(value);
                result.ColourList.Add(colourData);
            }

            //Value
            result.Value = MetricValue;

            return result;
        }

        #endregion
    }
}
