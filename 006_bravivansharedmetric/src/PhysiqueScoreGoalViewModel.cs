/*
 * Pairs the latest physique score with a goal score, fat and muscle Goal values and a rating grid,
 * each null until set.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric
{
    public class PhysiqueScoreGoalViewModel
    {
        public PhysiqueScoreModel Latest { get; set; }
        public Goal GoalFat { get; set; }
        public Goal GoalMuscle { get; set; }
        public PhysiqueScoreModel Goal { get; set; }
        public bool HasGoal { get; set; }
        public List<BodyPhysiqueRating> BodyPhysiqueRatings { get; set; }
    }
}
