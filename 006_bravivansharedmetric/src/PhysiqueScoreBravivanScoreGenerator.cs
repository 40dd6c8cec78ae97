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
        // TrunkPhaseAngle is registered so its value can be passed to the calculator as the muscle
        // score argument.
        BodyMetricTypes.Add((byte)BodyMetricType.Weight);
        BodyMetricTypes.Add((byte)BodyMetricType.MuscleMass);
        BodyMetricTypes.Add((byte)BodyMetricType.TrunkPhaseAngle);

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
        float? weight = GetMetricValue(measurements, (byte)BodyMetricType.Weight, lastReadingId);
        float? muscle = GetMetricValue(measurements, (byte)BodyMetricType.MuscleMass, lastReadingId);
        float? trunkPhase = GetMetricValue(measurements, (byte)BodyMetricType.TrunkPhaseAngle, lastReadingId);

        // All three latest values are required. Otherwise the item is returned with no score and
        // no metric item.
        if (weight == null || muscle == null || trunkPhase == null)
        {
            return BravivanScoreItem;
        }
        // Muscle mass as a percentage of weight, rounded to 2 decimals. This is passed in the
        // calculator's fat percentage position.
        var percentage = MeasurementHelper.GetMetricPercentage(weight, muscle);
        PhysiqueScore physiqueScore = _physiqueScoreCalculator.Calculate(percentage, trunkPhase.Value, Gender, Age);

        // The score is the numeric physique type scaled by 11. For example, type 9 gives 99.
        // Unknown yields its own enum value times 11.
        int score = 11 * (int)physiqueScore.PhysiqueScoreType;
        BravivanScoreItem.Score = (int)(decimal.Round(score));

        float? previousWeight = GetMetricValue(measurements, (byte)BodyMetricType.Weight, previousReadingId);
        float? previousMuscle = GetMetricValue(measurements, (byte)BodyMetricType.MuscleMass, previousReadingId);
        float? previousTrunkPhase = GetMetricValue(measurements, (byte)BodyMetricType.TrunkPhaseAngle, previousReadingId);

        // The metric item holds the type number, not the 11× score, so latest and previous values
        // compare as types.
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel { LastValue = (int)physiqueScore.PhysiqueScoreType });

        // Without a full previous reading, PreviousValue stays unset and only the latest type is
        // reported.
        if (previousWeight == null || previousMuscle == null || previousTrunkPhase == null)
            return BravivanScoreItem;

        var previousPercentage = MeasurementHelper.GetMetricPercentage(previousWeight, previousMuscle);
        PhysiqueScore previousPhysiqueScore = _physiqueScoreCalculator.Calculate(previousPercentage, previousTrunkPhase.Value, Gender, Age);

        BravivanScoreItem.MetricItems[0].PreviousValue = (int)previousPhysiqueScore.PhysiqueScoreType;
        return BravivanScoreItem;
    }
}
