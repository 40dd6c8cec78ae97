/*
 * Scores fat-free mass as a share of body weight, using the RatingConfig.FatFreeMassRating bands
 * for this age and gender. The percentage must fall in one of those bands. The score is that
 * percentage relative to the highest upper limit among bands not flagged IgnoreForScore, capped at
 * 100. The shown values are multiplied by UnitFormula. The percentage and the score use the raw
 * values.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class FatFreeMassBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    public int Age { get; set; }
    public string Gender { get; set; }

    /// <summary>
    /// This multiplier converts only the values shown in the metric item. The band lookup and the
    /// score use the raw mass.
    /// </summary>
    public float UnitFormula { get; }

    public FatFreeMassBravivanScoreGenerator(int sortIndex, int age, string gender, float unitFormula,
        string unitSymbol) :
        base(sortIndex, "fat-free-mass", "0.00", unitSymbol)
    {
        BodyMetricTypes.Add((byte)BodyMetricType.FatFreeMass);
        Age = age;
        Gender = gender;
        UnitFormula = unitFormula;
    }


    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        // BodyWeight is read for the percentage but is not in BodyMetricTypes, so it is only
        // present if another generator asks for it.
        var ffmLast = GetMetricValue(measurements, (byte)BodyMetricType.FatFreeMass, lastReadingId);
        var weightLast = GetMetricValue(measurements, (byte)BodyMetricType.BodyWeight, lastReadingId);
        var ffmPrevious = GetMetricValue(measurements, (byte)BodyMetricType.FatFreeMass, previousReadingId);

        // A missing previous value does not block scoring; it only leaves PreviousValue null.
        if (ffmLast == null || weightLast == null)
        {
            return BravivanScoreItem;
        }

        //Calculate fat-free-mass-percent
        var ffmPercent = MeasurementHelper.GetMetricPercentage(weightLast.Value, ffmLast);
        //Get rating borders
        var ratingBorders = RatingConfig.FatFreeMassRating
            .FirstOrDefault(m => m.AgeFrom <= Age && m.AgeTo >= Age &&
                                 m.Gender == Gender && m.MetricValueFrom <= ffmPercent &&
                                 m.MetricValueTo >= ffmPercent);
        if (ratingBorders == null)
        {
            return BravivanScoreItem;
        }

        // The top border skips bands flagged IgnoreForScore, so it can sit below the matched band;
        // the score is then capped at 100.
        var upperBorder = RatingConfig.FatFreeMassRating
            .Where(m => m.AgeFrom <= Age && m.AgeTo >= Age &&
                        m.Gender == Gender && m.IgnoreForScore == false)
            .MaxBy(m => m.MetricValueTo);
        // Null when no band for this age and gender is free of IgnoreForScore.
        if (upperBorder == null)
        {
            return BravivanScoreItem;
        }

        // For example, a top upper limit of 80 and a percentage of 60 give 100/80*60 = 75.
        var scoreValue = 100f / upperBorder.MetricValueTo * ffmPercent;
        BravivanScoreItem.Score = (int)float.Round(Math.Min(scoreValue, 100));
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = ffmLast.Value * UnitFormula,
            PreviousValue = ffmPrevious * UnitFormula
        });
        return BravivanScoreItem;
    }
}
