/*
 * Scores the basal metabolic rate of the last reading against the bands in
 * RatingConfig.BMRScoreRating. The score falls as the value rises: it is 100 minus the value taken
 * as a percentage of the highest band's upper limit. A value outside every band leaves the item
 * without a score or metric item.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class BasalMetabolicRateScoreBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    /// <summary>
    /// Registers BmrScore as the only metric type; the "0" format shows values and changes as whole
    /// numbers.
    /// </summary>
    public BasalMetabolicRateScoreBravivanScoreGenerator(int sortIndex) : base(sortIndex, "BMR-score", "0") =>
        BodyMetricTypes.Add((byte)BodyMetricType.BmrScore);

    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        // Both readings use BmrScore; a missing last reading returns the item with no
        // score and no metric item.
        var basalMetabolicRateLast = GetMetricValue(measurements, (byte)BodyMetricType.BmrScore, lastReadingId);
        var basalMetabolicRatePrevious =
            GetMetricValue(measurements, (byte)BodyMetricType.BmrScore, previousReadingId);
        if (basalMetabolicRateLast == null)
        {
            return BravivanScoreItem;
        }

        //Get rating borders
        var ratingBorders = RatingConfig.BMRScoreRating
            .FirstOrDefault(m => m.MetricValueFrom <= basalMetabolicRateLast &&
                                 m.MetricValueTo >= basalMetabolicRateLast);
        if (ratingBorders == null)
        {
            return BravivanScoreItem;
        }

        var upperBorder = RatingConfig.BMRScoreRating
            .MaxBy(m => m.MetricValueTo);
        // For example, with a top upper limit of 2500 and a value of 2000, the score is 100 -
        // 100/2500*2000 = 20. A value already inside a band is at most that top limit, so a
        // non-negative value gives a score from 0 to 100.
        var scoreValue = 100 - 100f / upperBorder.MetricValueTo * basalMetabolicRateLast.Value;
        BravivanScoreItem.Score = (int)float.Round(scoreValue);
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = basalMetabolicRateLast.Value,
            PreviousValue = basalMetabolicRatePrevious
        });
        return BravivanScoreItem;
    }
}
