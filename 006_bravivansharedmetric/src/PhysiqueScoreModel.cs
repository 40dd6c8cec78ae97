/*
 * Holds one physique reading: muscle score and fat percentage with display text, an int rating
 * with its name, colour and localisation string, and a PhysiqueScore that starts null.
 */
namespace bravivan.shared.metric
{
    public class PhysiqueScoreModel
    {
        public float MuscleScore { get; set; }
        public string MuscleScoreAsStr { get; set; } = string.Empty;
        public float FatPercentage { get; set; }
        public string FatPercentageAsStr { get; set; } = string.Empty;
        public string RatingName { get; set; } = string.Empty;
        /// <summary>
        /// Set separately from PhysiqueScore.PhysiqueScoreType; nothing here keeps the two equal.
        /// </summary>
        public int Rating { get; set; }
        public string RatingColour { get; set; } = string.Empty;
        public DateTime Date { get; set; }
        public string DateAsStr { get; set; } = string.Empty;
        public string RatingNameLocalisation { get; set; } = string.Empty;
        public PhysiqueScore PhysiqueScore { get; set; }
        public string? ColourCss { get; set; }
    }
}
