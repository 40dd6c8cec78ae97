
/*
 * Builds a combined score history across visits. Ten metric score generators are registered on one
 * BravivanScoreGenerator, every reading's measurements are flattened into a single list tagged
 * with ReadingId, and the generator is re-initialized and scored once per reading. Each reading is
 * paired with the one after it in the input, which serves as the earlier visit, so readings are
 * expected newest first. The scores are then sorted oldest first and the total-score changes are
 * computed between neighbours. Every per-metric row then gets its class name, label, value text
 * and coloured change strings.
 */
namespace bravivan.shared.metric
{

    public class BravivanScoreMetricService : IBravivanScoreMetricService
    {
        private readonly IPhysiqueScoreCalculator _physiqueScoreCalculator;
        public BravivanScoreMetricService(IPhysiqueScoreCalculator physiqueScoreCalculator)
        {
            _physiqueScoreCalculator = physiqueScoreCalculator;
        }

        public List<BravivanScoreModel> GetBravivanScore(List<Reading> readings)
        {
            // Indexed by each score's position j, so a model can carry at most ten metric rows; an
            // eleventh would be out of range.
            List<string> rowColours = [
                "one","two","three","four","five","six","seven","eight","nine","ten",
            ];


            // Each generator is created with its own number from 1 to 10, added in that order.
            // Each one reads age, gender and units from GlobalMetricShared at the time of this
            // call.
            var bravivanScoreGenerator = new BravivanScoreGenerator();
            bravivanScoreGenerator.ScoreGenerators.Add(new PhaseAngleBravivanScoreGenerator(1));
            bravivanScoreGenerator.ScoreGenerators.Add(new MuscleBravivanScoreGenerator(2, GlobalMetricShared.Age, GlobalMetricShared.Gender, GlobalMetricShared.UnitFormula, GlobalMetricShared.UnitSymbol));
            bravivanScoreGenerator.ScoreGenerators.Add(new WaterBravivanScoreGenerator(3, GlobalMetricShared.Gender, GlobalMetricShared.UnitFormula, GlobalMetricShared.UnitSymbol));
            bravivanScoreGenerator.ScoreGenerators.Add(new FatFreeMassBravivanScoreGenerator(4, GlobalMetricShared.Age, GlobalMetricShared.Gender, GlobalMetricShared.UnitFormula, GlobalMetricShared.UnitSymbol));
            bravivanScoreGenerator.ScoreGenerators.Add(new VisceralFatRatingBravivanScoreGenerator(5));
            bravivanScoreGenerator.ScoreGenerators.Add(new MetabolicAgeBravivanScoreGenerator(6));
            bravivanScoreGenerator.ScoreGenerators.Add(new LegMuscleScoreBravivanScoreGenerator(7, GlobalMetricShared.Age, GlobalMetricShared.Gender));
            bravivanScoreGenerator.ScoreGenerators.Add(new PhysiqueScoreBravivanScoreGenerator(_physiqueScoreCalculator, 8, GlobalMetricShared.Age, GlobalMetricShared.Gender));
            bravivanScoreGenerator.ScoreGenerators.Add(new IntracellularFluidBravivanScoreGenerator(9, GlobalMetricShared.UnitFormula, GlobalMetricShared.UnitSymbol));
            bravivanScoreGenerator.ScoreGenerators.Add(new BasalMetabolicRateScoreBravivanScoreGenerator(10));

            List<BravivanScoreMeasurement> measurements = [];
            // One shared list holds every reading's measurements, each tagged with its ReadingId,
            // so Initialize can pick out the current and next reading from the same pool.
            readings.ForEach(r =>
            {
                measurements.AddRange(r.Measurements.Select(m => new BravivanScoreMeasurement
                {
                    BodyMetricTypeId = m.BodyMetricTypeId,
                    BodyMetricValue = m.BodyMetricValue,
                    ReadingId = r.ReadingId
                }).ToList());
            });

            List<BravivanScoreModel> scores = new(readings.Count);

            for (var i = 0; i < readings.Count; i++)
            {
                // The final element has no following reading, so it is scored with a null next id.
                Guid? nextReadingId = i != readings.Count - 1 ? readings[i + 1].ReadingId : null;
                // The generator is reused, so Initialize must run before each GetScore to switch
                // it to this reading.
                bravivanScoreGenerator.Initialize(measurements, nextReadingId, readings[i].ReadingId);
                var score = bravivanScoreGenerator.GetScore();
                score.ScoreDate = readings[i].CreatedDate;
                score.ScoreDateAsStr = score.ScoreDate.ToString("dd-MMM-yyyy HH:mm");
                scores.Add(score);
            }
            scores = [.. scores.OrderBy(m => m.ScoreDate)];



            // Reset for each metric item, so an item with no change shows none.
            string colourStyle = string.Empty, change = string.Empty;
            // Starts at 1 because the oldest score has no predecessor and keeps whatever Change
            // GetScore gave it. For example, totals of 62 then 65 give the second score a Change
            // of 3.
            for (int i = 1; i < scores.Count; i++)
            {
                scores[i].Change = scores[i].TotalScore - scores[i - 1].TotalScore;
            }
            for (int i = 0; i < scores.Count; i++)
            {
                // Continuing that example, 3 yields "green" and "+3", -5 yields "red" and "-5",
                // and 0 yields "blue". The "0" format rounds to a whole number.
                scores[i].ChangeStyle = scores[i].Change > 0 ? "green" : (scores[i].Change < 0 ? "red" : "blue");
                scores[i].ChangeAsStr = scores[i].Change > 0 ? $"+{scores[i].Change:0}" : $"{scores[i].Change:0}";
                scores[i].TotalScoreAsStr = scores[i].TotalScore.ToString("0");

                for (int j = 0; j < scores[i].Scores.Count; j++)
                {
                    scores[i].Scores[j].ClassName = rowColours[j];

                    (scores[i].Scores[j].MetricLabel, scores[i].Scores[j].MetricLabelLocalisation) = GetMetricLabel(scores[i].Scores[j].MetricName);
                    // Item values are joined with slashes and the unit symbol is appended once, so
                    // items "38.2" and "41.0" give "38.2/41.0" followed by the symbol.
                    scores[i].Scores[j].LastValueAsStr = string.Join("/", scores[i].Scores[j].MetricItems.Select(m => m.LastValueStr).ToList()) + scores[i].Scores[j].UnitSymbol;

                    var index = 0;
                    // Holds one row per metric item: column 0 is the change text and column 1 its
                    // colour. Rows are filled in item order by the index counter below.
                    scores[i].Scores[j].Changes = new string[scores[i].Scores[j].MetricItems.Count(), 2];

                    scores[i].Scores[j].MetricItems.ForEach(m =>
                    {
                        (colourStyle, change) = (string.Empty, string.Empty);
                        if (m.Change == 0) { colourStyle = "blue"; change = m.ChangeStr; }
                        else if (m.Change > 0) { colourStyle = "green"; change = "+" + m.ChangeStr; }
                        else if (m.Change < 0) { colourStyle = "red"; change = m.ChangeStr; }
                        // For these two metrics the colours are swapped, so a rise shows red and a
                        // fall shows green, while blue for no change is kept.
                        if (scores[i].Scores[j].MetricName == "metabolic-age" || scores[i].Scores[j].MetricName == "visceral-fat-rating")
                        {
                            colourStyle = colourStyle == "green" ? "red" : (colourStyle == "red" ? "green" : colourStyle);
                        }
                        scores[i].Scores[j].Changes[index, 0] = change;
                        scores[i].Scores[j].Changes[index, 1] = colourStyle;
                        index++;
                    });
                }
            }
            return scores;
        }
        /// <summary>
        /// Maps a metric name to its display label and localisation key; any name not listed gets
        /// two empty strings.
        /// </summary>
        private (string, string) GetMetricLabel(string metric)
        {
            switch (metric)
            {
                case "BMR-score":
                    return new("BMR Score", "shared.bmr.score");
                case "water-mass":
                    return ("Water Mass", "shared.water.mass");
                case "visceral-fat-rating":
                    return ("Visceral Fat", "shared.visceral.fat");
                case "physique-score":
                    return ("Physique Score", "shared.physique.score");
                case "phase-angle":
                    return ("Cellular Integrity", "shared.cellular.integrity");
                case "muscle-mass":
                    return ("Muscle Mass", "shared.muscle.mass");
                case "metabolic-age":
                    return ("Metabolic Age", "shared.metabolic.age");
                case "leg-muscle-score":
                    return ("Leg Muscle Score", "shared.leg.muscle.score");
                case "intracellular-fluid":
                    return ("Extra/Intra Cellular Water", "shared.extra.Intra.cellular.water");
                case "fat-free-mass":
                    return ("Fat Free Mass", "shared.fat.free.mass");
                default:
                    return ("", "");
            }
        }


    }


}
