/*
 * Scores how far the metabolic age is below the actual age found in the same reading. Equal ages
 * give 50, each year younger adds 5, and each year older takes 5 away. The result is clamped to
 * 0–100.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class MetabolicAgeBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    public MetabolicAgeBravivanScoreGenerator(int sortIndex) : base(sortIndex, "metabolic-age", "0")
    {
        BodyMetricTypes.Add((byte)BodyMetricType.MetabolicAge);
        // Age holds the actual age used for the comparison; it is never shown as a metric
        // item.
        BodyMetricTypes.Add((byte)BodyMetricType.Age);
    }

    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        var metabolicAgeLast = GetMetricValue(measurements, (byte)BodyMetricType.MetabolicAge, lastReadingId);
        var metabolicAgePrevious =
            GetMetricValue(measurements, (byte)BodyMetricType.MetabolicAge, previousReadingId);
        var actualAgeLast = GetMetricValue(measurements, (byte)BodyMetricType.Age, lastReadingId);
        // A missing previous metabolic age does not block scoring; it only leaves PreviousValue
        // null.
        if (metabolicAgeLast == null || actualAgeLast == null)
        {
            return BravivanScoreItem;
        }

        // For example, actual age 40 and metabolic age 35 give 50 + 5*5 = 75. A metabolic age of
        // 52 gives 50 - 60 = -10, which the check below raises to 0. A gap of 10 years or more
        // either way reaches a bound.
        BravivanScoreItem.Score = (int)float.Round(50 + (actualAgeLast.Value - metabolicAgeLast.Value) * 5);
        if (BravivanScoreItem.Score < 0)
        {
            BravivanScoreItem.Score = 0;
        }

        if (BravivanScoreItem.Score > 100)
        {
            BravivanScoreItem.Score = 100;
        }

        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = metabolicAgeLast.Value,
            PreviousValue = metabolicAgePrevious
        });
        return BravivanScoreItem;
    }
}
