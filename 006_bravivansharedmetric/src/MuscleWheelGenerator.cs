/*
 * Gives the PercentageWheelGenerator wheel its rating rule. The first RatingConfig.MuscleRating
 * row matching the Age range, the exact Gender string and an inclusive value range decides the
 * colour, or RatingHealthy if none does.
 */
using bravivan.shared.constant.enums;
using System.Linq;

namespace bravivan.shared.metric
{
    public class MuscleWheelGenerator : PercentageWheelGenerator
    {
        #region Public Methods
        public override MeasurementColour GetRatingColour(float metricValue)
        {
            var interval = RatingConfig.MuscleRating.FirstOrDefault(m => m.AgeFrom <= Age && m.AgeTo >= Age && m.Gender == Gender
            && m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
            return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
        }
        #endregion
    }
}
