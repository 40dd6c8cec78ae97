/*
 * Computes a PhysiqueScore from fat percentage, muscle score, gender and age, or lists
 * BodyPhysiqueRating rows for a gender and age.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric;

public interface IPhysiqueScoreCalculator
{
    PhysiqueScore Calculate(float fatPercentage, float muscleScore, string gender, int age);
    List<BodyPhysiqueRating> Calculate(string gender, int age);
}
