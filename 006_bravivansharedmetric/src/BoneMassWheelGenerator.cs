/*
 * Rates bone mass for the MassWheelGenerator wheel. The first RatingConfig.BoneRating row matching
 * the stored Weight range, the exact Gender string and the inclusive value range decides the
 * colour, and RatingHealthy is used when none matches.
 */
using bravivan.shared.constant.enums;
using System.Linq;

namespace bravivan.shared.metric
{
    public class BoneMassWheelGenerator : MassWheelGenerator
    {
        #region Public Methods
        public override MeasurementColour GetRatingColour(float metricValue)
        {
            var interval = RatingConfig.BoneRating.FirstOrDefault(m => m.WeightFrom <= Weight && m.WeightTo >= Weight && m.Gender  == Gender
            && m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
            return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
        }
        #endregion
    }
}
