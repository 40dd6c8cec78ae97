/*
 * Runs every registered generator over the same measurements and reading ids, collects their items
 * and adds their scores into TotalScore, which then drives the wheel properties. Initialize must
 * be called before GetScore, because GetScore reads the stored measurements and ids.
 */
namespace bravivan.shared.metric;

public class BravivanScoreGenerator : IBravivanScoreGenerator
{
    public List<IScoreGenerator> ScoreGenerators { get; set; }
    public List<BravivanScoreMeasurement> Measurements { get; set; }
    public Guid? PreviousReadingId { get; set; }
    public Guid? LastReadingId { get; set; }
    public DateTime ScoreDate { get; set; }

    public BravivanScoreGenerator() { ScoreGenerators = new List<IScoreGenerator>(); }

    public BravivanScoreModel GetScore()
    {
        var score = new BravivanScoreModel { ReadingId = LastReadingId };
        ScoreGenerators.ForEach(m =>
        {
            // The reset must come first, or the item would still hold metric items from the
            // previous call.
            m.CreateNewScoreItemInstance();
            var scoreItem = m.GetScore(Measurements, PreviousReadingId, LastReadingId);
            
            // Runs after GetScore because it formats the values GetScore has just stored.
            m.SetChangeFormatString();
            // Items without a score are still listed but add nothing to the total.
            if (scoreItem.Score!=null)
            {
                score.TotalScore += scoreItem.Score.Value;
            }

            score.Scores.Add(scoreItem);
        });

        var wheelGenerator = new BravivanScoreWheelGenerator();
        wheelGenerator.MetricValue = score.TotalScore;
        score.WheelProperty = wheelGenerator.GetWheelProperties();
        return score;
    }

    public void Initialize(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId)
    {
        Measurements = measurements;
        PreviousReadingId = previousReadingId;
        LastReadingId = lastReadingId;
    }

    /// <summary>
    /// Concatenates the types of all generators in order; a type that two generators both ask for
    /// appears twice.
    /// </summary>
    public List<byte> GetBodyMetricTypes()
    {
        var bodyMetricTypes = new List<byte>();
        ScoreGenerators.ForEach(m =>
        {
            bodyMetricTypes.AddRange(m.GetBodyMetricTypes());
        });
        return bodyMetricTypes;
    }
}
