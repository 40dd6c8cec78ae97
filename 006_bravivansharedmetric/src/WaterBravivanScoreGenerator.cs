using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a WaterBravivanScoreGenerator object.
/// </summary>
public class WaterBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    /// <summary>
    /// Gets or sets the gender.
    /// </summary>
    public string Gender { get; set; }
    /// <summary>
    ///  Is a float.
    /// </summary>
    public float UnitFormula { get; set; }
    /// <summary>
    /// Represents a WaterBravivanScoreGenerator object.
    /// </summary>
    public WaterBravivanScoreGenerator(int sortIndex, string gender, float unitFormula, string unitSymbol) : base(sortIndex, "water-mass", "0.00", unitSymbol)
    {
        // Weight is read in GetScore, but only WaterMass is registered here.
        BodyMetricTypes.Add((byte)BodyMetricType.WaterMass);
        Gender = gender;
        UnitFormula = unitFormula;
    }

    /// <summary>
    /// Gets the body metric types.
    /// </summary>
    /// <returns>The body metric types.</returns>
    public List<byte> GetBodyMetricTypes()
    {
        return BodyMetricTypes;
    }

    /// <summary>
    /// Retrieves the score based on the given measurements, previous reading ID, and last reading ID.
    /// </summary>
    /// <param name="measurements">The list of measurements.</param>
    /// <param name="previousReadingId">The previous reading ID.</param>
    /// <param name="lastReadingId">The last reading ID.</param>
    /// <returns>The calculated score.</returns>
    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId)
    {
        // Water mass is rated as a share of body weight, so both values are needed from the latest
        // reading.
        float? lastReadingValue = GetMetricValue(measurements, (byte)BodyMetricType.WaterMass, lastReadingId);
        float? weight = GetMetricValue(measurements, (byte)BodyMetricType.BodyWeight, lastReadingId);
        float? previousReadingValue = GetMetricValue(measurements, (byte)BodyMetricType.WaterMass, previousReadingId);

        if (lastReadingValue == null || weight == null)
        {
            return BravivanScoreItem;
        }

        // Water as a percentage of weight, rounded to 2 decimals. For example, 44 kg of 80 kg
        // gives 55.
        var percentageValue = MeasurementHelper.GetMetricPercentage(weight, lastReadingValue);

        // A band must match the gender and contain the percentage. No match yields no score.
        var selectedRange = RatingConfig.WaterRating.FirstOrDefault(m =>
        m.Gender == Gender
        && m.MetricValueFrom <= percentageValue
        && m.MetricValueTo >= percentageValue);

        if (selectedRange == null)
        {
            return BravivanScoreItem;
        }

        // The bounds are taken only from bands of the same gender and the same IsReverse kind as
        // the matched band, so the two scales do not mix.
        var maxRange = RatingConfig.WaterRating.Where(m => m.Gender == Gender && m.IsReverse == selectedRange.IsReverse).MaxBy(m => m.MetricValueTo);
        var minRange = RatingConfig.WaterRating.Where(m => m.Gender == Gender && m.IsReverse == selectedRange.IsReverse).MinBy(m => m.MetricValueFrom);

        if (maxRange == null)
        {
            return BravivanScoreItem;
        }

        float calculatedScore;
        if (selectedRange.IsReverse)
        {
            // Reverse bands score 100 at the lowest from-bound, falling linearly to 0 at the
            // highest to-bound. For example, span 20 and offset 5 give 75.
            var range = maxRange.MetricValueTo - minRange.MetricValueFrom;
            var toRebase = percentageValue - minRange.MetricValueFrom;

            calculatedScore = 100f - (100f / range * toRebase);
        }
        else
        {
            // Normal bands score proportionally to the top bound. For example, 55 of a max of 60
            // gives 91.67, which rounds to 92.
            calculatedScore = 100f / maxRange.MetricValueTo * percentageValue;
        }

        BravivanScoreItem.Score = (int)(float.Round(calculatedScore));

        // Values are shown in the display unit by multiplying the stored mass by UnitFormula. The
        // score itself is unit-free.
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = lastReadingValue * UnitFormula,
            PreviousValue = previousReadingValue * UnitFormula
        });
        return BravivanScoreItem;
    }
}
