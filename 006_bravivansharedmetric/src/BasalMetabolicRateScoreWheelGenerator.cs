/*
 * Maps a score to a colour using the first RatingConfig.BMRScoreRating band whose inclusive
 * From/To range contains it, or Yellow when no band matches. That colour is then turned into a
 * colour code through its MeasurementColourCodeAttribute. GetWheelProperties builds a 0–24 wheel
 * from that rating, so MetricValue must be set before calling it.
 */
using bravivan.shared.constant.enums;
using System;
using System.Linq;

namespace bravivan.shared.metric
{
    public class BasalMetabolicRateScoreWheelGenerator : IRatingWheelGenerator
    {
        public float MetricValue { set; get; }

        public MeasurementColour GetRatingColour(float metricValue)
        {
            var rating = RatingConfig.BMRScoreRating.FirstOrDefault(m => m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
            if (rating == null)
            {
                return MeasurementColour.Yellow;
            }
            return rating.Colour;
        }

        public string GetRatingColourCode(float metricValue)
        {
            return EnumAttributes.Get<MeasurementColourCodeAttribute>(GetRatingColour(metricValue)).ColourCode;
        }

        public WheelProperties GetWheelProperties()
        {
            decimal step = 4;
            var wheelProperties = new WheelProperties();
            wheelProperties.Min = 0;
            wheelProperties.Max = 24;

            for (int i = 0; i < 6; i++)
            {
                // Labels are i * 4 for i = 0..5, giving "0", "4", "8", "12", "16", "20".
                wheelProperties.NumberList.Add(Convert.ToInt32(i * step).ToString());
            }
            wheelProperties.ValueColour = GetRatingColourCode(MetricValue);

            var bmrStep = wheelProperties.Max / 75;
            // Each of the 75 colour segments takes the colour of the rating at i * bmrStep, so the
            // wheel shows how the bands fall across the range.
            for (int i = 1; i <= 75; i++)
            {
                var val = i * bmrStep;
                var ratingColour = GetRatingColourCode(val);
                wheelProperties.ColourList.Add(ratingColour);
            }
            wheelProperties.Value = MetricValue;
            return wheelProperties;
        }

    }
}
