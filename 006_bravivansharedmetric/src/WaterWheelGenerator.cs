/*
 * Gives the PercentageWheelGenerator wheel its rating rule. RatingConfig.WaterRating rows are
 * matched on the exact Gender string and an inclusive value range only, ignoring Age. The first
 * match wins, else RatingHealthy.
 */
using bravivan.shared.constant.enums;
using System.Linq;

namespace bravivan.shared.metric
{
    public class WaterWheelGenerator : PercentageWheelGenerator
    {
        #region Public Methods
        public override MeasurementColour GetRatingColour(float metricValue)
        {
            var interval = RatingConfig.WaterRating.FirstOrDefault(m =>  m.Gender == Gender
            && m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
            return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
        }
        #endregion
    }
}
