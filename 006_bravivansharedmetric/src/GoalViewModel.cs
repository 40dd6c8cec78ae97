/*
 * Wraps a goal for display. GoalViewModel carries the latest wheel data, the active GoalModel and
 * past completed goals. GoalModel pairs the raw Goal numbers with formatted strings, and Goal
 * holds the start, target and dates. HasGoal and HasCompleted are plain flags set apart from Goal
 * and CompletedGoals, so nothing keeps them in step.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric
{
    public class GoalViewModel
    {
        public BaseMeasurementWheelModel? Latest { get; set; }
        public GoalModel? Goal { get; set; }
        public int Interval { get; set; }
         /// <summary>
         /// Nullable yet initialised empty, like DecimalPoint, while UnitSymbol and GoalLabelValue
         /// start null.
         /// </summary>
         public string? WheelLabel { get; set;} = string.Empty;
        public string? UnitSymbol { get; set; }
        public string? DecimalPoint { get; set; } = string.Empty;
        public string? GoalLabelValue { get; set; }
        public bool HasCompleted { get; set; } = false;
        public bool HasGoal { get; set; }
        public List<GoalModel?>? CompletedGoals { get; set; } = new List<GoalModel?>();
    }

    public class GoalModel
    {
        public Goal Goal { get; set; }
        public WheelProperties? WheelProperties { get; set; }
        public bool IsCompleted { get; set; }
        public float TargetValueInUnit { get; set; }
        public string StartValueInUnitAsStr { get; set; } = string.Empty;
        public string StartValueInUnitWithSymbol { get; set; } = string.Empty;
        public string TargetValueInUnitAsStr { get; set; } = string.Empty;
        public string TargetValueInUnitWithSymbol { get; set; } = string.Empty;
        public string CompletedDateTimeSpanAsStr { get; set; } = string.Empty;
        public string CompletedDateAsStr { get; set; } = string.Empty;
        public string ButtonLabel { get; set; } = string.Empty;
        public string StartDateAsStr { get; set; } = string.Empty;
        /// <summary>
        /// Creates a Goal, so a new GoalModel never starts with a null Goal.
        /// </summary>
        public GoalModel()
        {
            Goal = new Goal();
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same Goal and WheelProperties objects,
        /// so changing clone.Goal.TargetValue changes the original's too.
        /// </summary>
        public GoalModel Clone() { return (GoalModel)MemberwiseClone(); }
    }

    public class Goal
    {
        public float StartValue { get; set; }
        public float TargetValue { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? CompletedDate { get; set; }
        public float? SecondaryMetricValue { get; set; }
    }
}
