/*
 * Declares physique score services: index data and metric types from readings, and ratings for an
 * age. It scores from fat percentage, or from body and fat weight, each with a muscle score. It
 * also builds a goal view from muscle score and fat goals.
 */
using System;
using System.Collections.Generic;

namespace bravivan.shared.metric;

public interface IPhysiqueScoreMetricService
{
    List<T> GetIndexData<T>(List<Reading> readings) where T : class;
    List<byte> GetMetricTypes();
    List<BodyPhysiqueRating> GetPhysiqueRatings(int age);
    PhysiqueScoreModel GetPhysiqueScore(float fatPercentage, float muscleScore, int age, DateTime? date = null);
    PhysiqueScoreModel GetPhysiqueScore(float bodyWeight, float fatWeight, float muscleScore, int age,
        DateTime? date = null);
    PhysiqueScoreGoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> muscleScoreGoals, List<Goal> fatGoals);
}
