using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a PhysiqueScoreCalculator
/// </summary>
public class PhysiqueScoreCalculator : IPhysiqueScoreCalculator
{
    /// <summary>
    /// Calculates the physique score based on the fat percentage, muscle score, gender, and age.
    /// </summary>
    /// <param name="fatPercentage">The fat percentage of the individual.</param>
    /// <param name="muscleScore">The muscle score of the individual.</param>
    /// <param name="gender">The gender of the individual.</param>
    /// <param name="age">The age of the individual.</param>
    /// <returns>The physique score.</returns>
    public PhysiqueScore Calculate(float fatPercentage, float muscleScore, string gender, int age)
    {
        // These bounds span every rating row, whatever the gender or age.
        var minMuscleRange = RatingConfig.BodyPhysiqueRating.Min(m => m.Muscle.MetricValueFrom);
        var maxMuscleRange = RatingConfig.BodyPhysiqueRating.Max(m => m.Muscle.MetricValueTo);

        // An out-of-range muscle score is replaced by the midpoint of the whole range, so a lookup
        // is still attempted.
        if (muscleScore < minMuscleRange || muscleScore > maxMuscleRange)
        {
            muscleScore = (minMuscleRange + maxMuscleRange) / 2;
        }

        var minFatRange = RatingConfig.BodyPhysiqueRating.Min(m => m.Fat.MetricValueFrom);
        var maxFatRange = RatingConfig.BodyPhysiqueRating.Max(m => m.Fat.MetricValueTo);

        // An out-of-range fat percentage is clamped to the midpoint in the same way.
        if (fatPercentage < minFatRange || fatPercentage > maxFatRange)
        {
            fatPercentage = (minFatRange + maxFatRange) / 2;
        }

        // Bounds are inclusive at both ends. The first matching row wins if rows overlap.
        var item = RatingConfig.BodyPhysiqueRating.FirstOrDefault(m =>
            m.Muscle.MetricValueFrom <= muscleScore && m.Muscle.MetricValueTo >= muscleScore &&
             m.Fat.MetricValueFrom <= fatPercentage && m.Fat.MetricValueTo >= fatPercentage &&
             m.Fat.Gender == gender && m.Fat.AgeFrom <= age && m.Fat.AgeTo >= age);

        // Buscar quais intervalos de fat[] em selectedRatings contém o fatPercentage e seu index
        // Track down which fat[] intervals on the selectedRatings fat[] index contains the fatPercentage on the selectedRatings fat[] index and its index.

        if (item != null)
        {
            // Rows for this muscle band, gender and age, sorted by fat lower bound. Indexes 0–2
            // are read below, so at least three rows must match.
            var selectedRatings = RatingConfig.BodyPhysiqueRating
                .Where(m =>
                m.Muscle.MetricValueFrom <= muscleScore && m.Muscle.MetricValueTo >= muscleScore &&
             m.Fat.Gender == gender && m.Fat.AgeFrom <= age && m.Fat.AgeTo >= age)
                .OrderBy(m => m.Fat.MetricValueFrom) // coloca em ordem crescente de fat percentual.
                    .ToList();
            // The fat range lists the first three lower bounds plus the third row's upper bound,
            // truncated to int.
            return new PhysiqueScore
            {
                PhysiqueScoreType = item.Value,
                PhysiqueScoreFatRange = new List<int>()
                {
                (int)selectedRatings[0].Fat.MetricValueFrom,
                (int)selectedRatings[1].Fat.MetricValueFrom,
                (int)selectedRatings[2].Fat.MetricValueFrom,
                (int)selectedRatings[2].Fat.MetricValueTo
                }
            };
        }
        // Unknown is returned when no row matches both the ranges and the demographic.
        return new PhysiqueScore
        {
            PhysiqueScoreType = PhysiqueScoreType.Unknown,
        };
    }

    /// <summary>
    /// Calculates a list of physique ratings based on the specified gender and age.
    /// </summary>
    /// <param name="gender">The gender.</param>
    /// <param name="age">The age.</param>
    /// <returns>A list of physique ratings.</returns>
    public List<BodyPhysiqueRating> Calculate(string gender, int age)
    {
        // Every row whose gender and age band fit is returned, across all muscle and fat ranges.
        return RatingConfig.BodyPhysiqueRating.Where(m =>
               m.Fat.Gender == gender && m.Fat.AgeFrom <= age && m.Fat.AgeTo >= age).ToList();
    }
}
