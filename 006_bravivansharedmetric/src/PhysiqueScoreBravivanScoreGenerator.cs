using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a PhysiqueScoreBravivanScoreGenerator object.
/// </summary>
public class PhysiqueScoreBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    private readonly IPhysiqueScoreCalculator _physiqueScoreCalculator;
    /// <summary>
    /// Gets or sets the age.
    /// </summary>
    public int Age { get; set; }
    /// <summary>
    /// gets or sets the gender.
    /// </summary>
    /// <value>The gender.</value>
    public string Gender { get; set; }

    /// <summary>
    /// Represents a PhysiqueScoreBravivanScoreGenerator object.
    /// </summary>
    public PhysiqueScoreBravivanScoreGenerator(IPhysiqueScoreCalculator physiqueScoreCalculator,
        int sortIndex,
        int age,
        string gender) : base(sortIndex, "physique-score", "0")
    {
        // The inputs of PhysiqueScoreMetricService: weight, fat mass and the muscle score.
        BodyMetricTypes.Add((byte)BodyMetricType.BodyWeight);
        BodyMetricTypes.Add((byte)BodyMetricType.FatMass);
        BodyMetricTypes.Add((byte)BodyMetricType.MuscleScore);

        Age = age;
        Gender = gender;

        _physiqueScoreCalculator = physiqueScoreCalculator;
    }

    /// <summary>
    /// Gets the body metric types.
    /// </summary>
    /// <returns>The list of body metric types.</returns>
    public List<byte> GetBodyMetricTypes()
    {
        return BodyMetricTypes;
    }

    /// <summary>
    /// Retrieves the score for a given list of measurements.
    /// </summary>
    /// <param name="measurements">The list of measurements.</param>
    /// <param name="previousReadingId">The previous reading ID.</param>
    /// <param name="lastReadingId">The last reading ID.</param>
    /// <returns>The score as a BravivanScoreItemModel.</returns>
    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId)
    {
        float? weight = GetMetricValue(measurements, (byte)BodyMetricType.BodyWeight, lastReadingId);
        float? fat = GetMetricValue(measurements, (byte)BodyMetricType.FatMass, lastReadingId);
        float? muscleScore = GetMetricValue(measurements, (byte)BodyMetricType.MuscleScore, lastReadingId);

        // All three latest values are required. Otherwise the item is returned with no score and
        // no metric item.
        if (weight == null || fat == null || muscleScore == null)
        {
            return BravivanScoreItem;
        }
        // Fat mass as a percentage of weight, rounded to 2 decimals.
        var percentage = MeasurementHelper.GetMetricPercentage(weight, fat);
        PhysiqueScore physiqueScore = _physiqueScoreCalculator.Calculate(percentage, muscleScore.Value, Gender, Age);

        // The score is the numeric physique type scaled by 11. For example, type 9 gives 99.
        // Unknown yields its own enum value times 11.
        BravivanScoreItem.Score = 11 * (int)physiqueScore.PhysiqueScoreType;

        float? previousWeight = GetMetricValue(measurements, (byte)BodyMetricType.BodyWeight, previousReadingId);
        float? previousFat = GetMetricValue(measurements, (byte)BodyMetricType.FatMass, previousReadingId);
        float? previousMuscleScore = GetMetricValue(measurements, (byte)BodyMetricType.MuscleScore, previousReadingId);

        // The metric item holds the type number, not the 11× score, so latest and previous values
        // compare as types.
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel { LastValue = (int)physiqueScore.PhysiqueScoreType });

        // Without a full previous reading, PreviousValue stays unset and only the latest type is
        // reported.
        if (previousWeight == null || previousFat == null || previousMuscleScore == null)
            return BravivanScoreItem;

        var previousPercentage = MeasurementHelper.GetMetricPercentage(previousWeight, previousFat);
        PhysiqueScore previousPhysiqueScore = _physiqueScoreCalculator.Calculate(previousPercentage, previousMuscleScore.Value, Gender, Age);

        BravivanScoreItem.MetricItems[0].PreviousValue = (int)previousPhysiqueScore.PhysiqueScoreType;
        return BravivanScoreItem;
    }
}
