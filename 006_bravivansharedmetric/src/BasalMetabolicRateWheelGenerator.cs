/*
 * Rates every value Green whatever the input, and inherits all other wheel behaviour from
 * RatingWheelGenerator.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public class BasalMetabolicRateWheelGenerator : RatingWheelGenerator
    {
        public override MeasurementColour GetRatingColour(float metricValue)
        {
            return MeasurementColour.Green;
        }
    }
}
