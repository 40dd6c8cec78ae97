using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a VisceralFatRatingBravivanScoreGenerator object.
/// </summary>
public class VisceralFatRatingBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    /// <summary>
    /// Represents a VisceralFatRatingBravivanScoreGenerator object.
    /// </summary>
    public VisceralFatRatingBravivanScoreGenerator(int sortIndex) : base(sortIndex, "visceral-fat-rating", "0")
    {
        // Only VisceralFatRating is registered. The rating table is read from RatingConfig.
        BodyMetricTypes.Add((byte)BodyMetricType.VisceralFatRating);
    }

    /// <summary>
    /// Returns the list of body metric types.
    /// </summary>
    /// <returns>The list of body metric types.</returns>
    public List<byte> GetBodyMetricTypes()
    {
        return BodyMetricTypes;
    }

    /// <summary>
    /// Calculates the score based on the given measurements, previous reading ID, and last reading ID.
    /// </summary>
    /// <param name="measurements">The list of measurements.</param>
    /// <param name="previousReadingId">The previous reading ID.</param>
    /// <param name="lastReadingId">The last reading ID.</param>
    /// <returns>The calculated score.</returns>
    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId)
    {
        float? lastReadingValue = GetMetricValue(measurements, (byte)BodyMetricType.VisceralFatRating, lastReadingId);
        float? previousReadingValue = GetMetricValue(measurements, (byte)BodyMetricType.VisceralFatRating, previousReadingId);

        if (lastReadingValue == null)
        {
            return BravivanScoreItem;
        }
        // A level outside every configured band yields no score and no metric item.
        var item = RatingConfig.VisceralFatRating.FirstOrDefault(m => m.MetricValueFrom <= lastReadingValue && m.MetricValueTo >= lastReadingValue);
        if (item == null)
        {
            return BravivanScoreItem;
        }

        // The largest upper bound across all bands is the level that scores 0.
        var maxRange = RatingConfig.VisceralFatRating.MaxBy(m => m.MetricValueTo);

        // This is a linear inverse scale. For example, with a top bound of 30, level 6 gives 100 −
        // (100 / 30 × 6) = 80.
        float calculatedScore = 100f - (100f / maxRange.MetricValueTo * lastReadingValue.Value);

        BravivanScoreItem.Score = (int)(float.Round(calculatedScore));

        // PreviousValue may be null when there is no previous reading. Both values are raw levels,
        // not scores.
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = lastReadingValue.Value,
            PreviousValue = previousReadingValue
        });
        return BravivanScoreItem;
    }
}
