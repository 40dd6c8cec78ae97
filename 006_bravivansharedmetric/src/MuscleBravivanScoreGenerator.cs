/*
 * Scores muscle mass as a share of body weight from the last reading. The score is simply that
 * percentage, rounded, as long as it falls in one of the RatingConfig.MuscleRating bands for this
 * age and gender. The shown values are multiplied by UnitFormula, while the percentage uses the
 * raw masses.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class MuscleBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    public string Gender { get; set; }

    public float UnitFormula { get; }
    public int Age { get; set; }

    public MuscleBravivanScoreGenerator(int sortIndex, int age, string gender, float unitFormula,
        string unitSymbol) :
        base(sortIndex, "muscle-mass", ",0.00", unitSymbol)
    {
        BodyMetricTypes.Add((byte)BodyMetricType.MuscleMass);
        // Body weight is requested because the percentage needs it; it is never shown as a metric
        // item.
        BodyMetricTypes.Add((byte)BodyMetricType.BodyWeight);
        Age = age;
        Gender = gender;
        UnitFormula = unitFormula;
    }

    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        var muscleLast = GetMetricValue(measurements, (byte)BodyMetricType.MuscleMass, lastReadingId);
        var weightLast = GetMetricValue(measurements, (byte)BodyMetricType.BodyWeight, lastReadingId);
        var musclePrevious = GetMetricValue(measurements, (byte)BodyMetricType.MuscleMass, previousReadingId);
        if (muscleLast == null || weightLast == null)
        {
            return BravivanScoreItem;
        }

        //Calculate muscle-percent
        var musclePercent = MeasurementHelper.GetMetricPercentage(weightLast.Value, muscleLast);
        //Get rating borders
        var ratingBorders = RatingConfig.MuscleRating
            .FirstOrDefault(m => m.AgeFrom <= Age && m.AgeTo >= Age &&
                                 m.Gender == Gender && m.MetricValueFrom <= musclePercent &&
                                 m.MetricValueTo >= musclePercent);
        // A percentage outside every band for this age and gender leaves the item without a score
        // or metric item.
        if (ratingBorders == null)
        {
            return BravivanScoreItem;
        }


        // The band serves only as a gate; the score is the rounded percentage itself, so 42.6
        // gives 43.
        BravivanScoreItem.Score = (int)float.Round(musclePercent);
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = muscleLast.Value * UnitFormula,
            PreviousValue = musclePrevious * UnitFormula
        });
        return BravivanScoreItem;
    }
}
