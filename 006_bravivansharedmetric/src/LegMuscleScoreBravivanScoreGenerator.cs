/*
 * Scores the last leg muscle score reading against the RatingConfig.LegMuscleScore bands for this
 * age and gender. Inside a band, the score is the value as a percentage of the highest upper limit
 * among those bands. A value outside every band gets 100 when it is at or above that limit, and
 * otherwise gets no score or metric item.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class LegMuscleScoreBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    public string Gender { get; set; }
    /// <summary>
    /// Age and Gender choose which bands apply; both must match a band for any score.
    /// </summary>
    public int Age { get; set; }

    public LegMuscleScoreBravivanScoreGenerator(int sortIndex, int age, string gender) : base(sortIndex, "leg-muscle-score",
        "0")
    {
        BodyMetricTypes.Add((byte)BodyMetricType.LegMuscleScore);
        Age = age;
        Gender = gender;
    }

    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        var legMuscleScoreLast =
            GetMetricValue(measurements, (byte)BodyMetricType.LegMuscleScore, lastReadingId);
        var legMuscleScorePrevious =
            GetMetricValue(measurements, (byte)BodyMetricType.LegMuscleScore, previousReadingId);
        if (legMuscleScoreLast == null)
        {
            return BravivanScoreItem;
        }

        //Get rating borders
        var upperBorder = RatingConfig.LegMuscleScore.Where(m => m.Gender == Gender && m.AgeFrom <= Age && m.AgeTo >= Age).MaxBy(m => m.MetricValueTo);
        var ratingBorders = RatingConfig.LegMuscleScore.FirstOrDefault(m => m.AgeFrom <= Age && m.AgeTo >= Age &&
                                                                            m.Gender == Gender &&
                                                                            m.MetricValueFrom <=
                                                                            legMuscleScoreLast &&
                                                                            m.MetricValueTo >=
                                                                            legMuscleScoreLast);
        // No band exists for this age and gender, so nothing is scored.
        if (upperBorder == null) return BravivanScoreItem;
        // No matching band but at or above the top border's upper limit gives the full 100; below
        // it no score is set.
        if (ratingBorders == null)
        {
            if (legMuscleScoreLast >= upperBorder.MetricValueTo)
            {
                BravivanScoreItem.Score = 100;
            }
            else
                return BravivanScoreItem;
        }
        else
        {
            // For example, a top limit of 20 and a value of 15 give 100/20*15 = 75. A value inside
            // a band is at most the top limit, so a non-negative value scores from 0 to 100.
            var scoreValue = 100f / upperBorder.MetricValueTo * legMuscleScoreLast.Value;
            BravivanScoreItem.Score = (int)float.Round(scoreValue);
        }

        
        // Added both for values inside a band and for values above every band that got 100.
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel
        {
            LastValue = legMuscleScoreLast.Value,
            PreviousValue = legMuscleScorePrevious
        });
        return BravivanScoreItem;
    }
}
