/*
 * Holds the unit and formatting settings that a metric service sets in its constructor, and turns
 * stored measurement values into display models for wheels, goals and tracks. A stored value is
 * multiplied by UnitFormula, rounded to DigitToRound and formatted with DecimalFormat under the
 * en-GB culture, so the decimal separator is a full stop whatever the server culture. Derived
 * services load their wheel generator before calling MetricWheel, and they build the latest wheel
 * before passing it to SetGoalBase. GetValueInUnit and GetValueInUnitAsStr are virtual, so a
 * service that stores another unit can convert before this scaling.
 */
using System.Globalization;

namespace bravivan.shared.metric
{
    public abstract class BaseMetricService
    {
        public string Label { set; get; } = string.Empty;
        public string InUnitName { set; get; } = string.Empty;
        public string InUnitNameLocalisation { set; get; } = string.Empty;
        public string UnitName { set; get; } = string.Empty;
        public string DecimalFormat { set; get; } = "0";

        /// <summary>
        /// Multiplier from the stored value to the displayed value. GetValueInUnitForGoal divides
        /// by it to go back.
        /// </summary>
        public float UnitFormula { get; set; } = 1f;
        public string UnitSymbol { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to 0, which gives whole numbers unless a service sets it.
        /// </summary>
        public int DigitToRound { get; set; }

        /// <summary>
        /// SetGoalBase copies this into GoalViewModel.Interval.
        /// </summary>
        public int Interval { get; set; } = 10;

        public List<byte> MetricTypes { set; get; } = [];
        public List<byte> GoalMetricTypes { set; get; } = [];
        public List<byte> CompareMetricTypes { set; get; } = [];
        public List<byte> TrackMetricTypes { set; get; } = [];

        /// <summary>
        /// Reads the wheel properties from the generator as it stands, so the caller must set the
        /// generator's value first. Example with the BMI settings: 22.46 times UnitFormula 1,
        /// rounded to 1 digit, gives 22.5 and the string "22.5".
        /// </summary>
        public BaseMeasurementWheelModel MetricWheel(IBaseWheelGenerator wheelGenerator, WheelRequestModel request)
        {
            var valueInUnit = (float)Math.Round(request.MetricValue * UnitFormula, DigitToRound);
            // Change is derived from the unconverted values and multiplied by UnitFormula for display.
            var changeInUnit = MeasurementHelper.GetMetricChange(request.PreviousMetricValue, request.MetricValue);
            // Without a CreatedDate, the wheel is dated now and DateAsStr stays null. A null
            // change shows as "N/A" in both change strings. Percentage passes through unscaled and
            // is formatted to one decimal.
            return new BaseMeasurementWheelModel
            {
                Date = request.CreatedDate ?? DateTime.Now,
                Change = changeInUnit,
                Properties = wheelGenerator.GetWheelProperties(),
                ValueInUnit = valueInUnit,
                ValueInUnitAsStr = valueInUnit.ToString(DecimalFormat, new CultureInfo("en-GB")),
                ChangeInUnitWithSymbol = changeInUnit != null ? (changeInUnit.Value * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) + " " + UnitSymbol : "N/A",
                ValueInUnitWithSymbol = valueInUnit.ToString(DecimalFormat, new CultureInfo("en-GB")) + " " + UnitSymbol,
                DateAsStr = request.CreatedDate?.ToString("dd-MMM-yyyy HH:mm"),
                ChangeInUnitAsStr = changeInUnit != null ? (changeInUnit.Value * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) ?? "" : "N/A",
                Percentage = request.Percentage,
                PercentageAsStr = request.Percentage == null ? "" : request.Percentage.Value.ToString("0.0", new CultureInfo("en-GB"))
            };
        }

        /// <summary>
        /// Every goal, completed or not, goes into CompletedGoals with formatted strings. The first
        /// goal without a CompletedDate becomes the active Goal, wrapped in a separate GoalModel
        /// whose string fields are not filled. With an empty list, HasCompleted is false and a
        /// placeholder goal is built.
        /// </summary>
        public GoalViewModel SetGoalBase(List<Goal> goals, BaseMeasurementWheelModel latestWheel)
        {
            var viewModel = new GoalViewModel()
            {
                Interval = Interval,
                DecimalPoint = DecimalFormat,
                UnitSymbol = UnitSymbol,
                HasCompleted = goals.Any(m => m.CompletedDate is not null),
                Latest = latestWheel
            };
            var goal = goals.FirstOrDefault(m => m.CompletedDate is null);
            if (goal is not null)
            {
                viewModel.Goal = new GoalModel
                {
                    Goal = goal
                };
            }
            var completedGoals = goals.Select(m => new GoalModel { Goal = m }).ToList();
            foreach (var m in completedGoals)
            {
                m.StartValueInUnitAsStr = (m.Goal.StartValue * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) ?? "";
                // GetLabel adds the symbol without a space, so a 1650 kcal start reads "1650kcal",
                // unlike ValueInUnitWithSymbol.
                m.StartValueInUnitWithSymbol = GetLabel(m.Goal.StartValue);
                m.TargetValueInUnitAsStr = (m.Goal.TargetValue * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) ?? "";
                m.TargetValueInUnitWithSymbol = GetLabel(m.Goal.TargetValue);
                m.StartDateAsStr = m.Goal.StartDate.ToString("dd-MMM-yyyy");
                if (m.Goal.CompletedDate != null)
                {
                    m.CompletedDateAsStr = m.Goal.CompletedDate.Value.ToString("dd-MMM-yyyy");
                    m.CompletedDateTimeSpanAsStr = m.Goal.CompletedDate.Value.ToString("dd-MMM-yyyy HH:mm");
                    m.ButtonLabel = "Goal Completed";
                    m.IsCompleted = true;
                }
                else
                {
                    m.CompletedDateTimeSpanAsStr = "In Progress";
                    m.ButtonLabel = "Goal Set";
                    m.IsCompleted = false;
                }
                viewModel.CompletedGoals.Add(m);
            }
            // With no active goal, a placeholder starts and targets the latest wheel value, turned
            // back from the display unit into the stored unit.
            if (viewModel.Goal == null)
            {
                viewModel.Goal = new GoalModel();
                // Example: a BMI latest value of 22.5 with UnitFormula 1 gives a start and target
                // of 22.5. The value was already rounded, so it can differ from the raw reading.
                viewModel.Goal.Goal.StartValue = GetValueInUnitForGoal(viewModel.Latest.ValueInUnit);
                viewModel.Goal.Goal.TargetValue = viewModel.Goal.Goal.StartValue;
                viewModel.HasGoal = false;
            }
            else
            {
                viewModel.HasGoal = true;
                viewModel.GoalLabelValue = GetLabel(viewModel.Goal.Goal.TargetValue);
            }
            // Rounded with the same formula MetricWheel uses for ValueInUnit.
            viewModel.Goal.TargetValueInUnit = (float)Math.Round(viewModel.Goal.Goal.TargetValue * UnitFormula, DigitToRound);
            return viewModel;
        }

        /// <summary>
        /// Removes readings with no measurements from the caller's list, then scales the first
        /// measurement of each remaining reading whatever its type. The minimum and maximum are 0
        /// when no readings are left.
        /// </summary>
        public virtual TrackViewModel GetTrackViewModel(List<Reading> readings, int maxYear,
            int minYear, int currentYear)
        {
            readings.RemoveAll(m => m.Measurements.Count == 0);
            var tracks = readings.Select(m => new TrackModel
            {
                Id = m.ReadingId,
                Date = m.CreatedDate,
                Value = GetValueInUnit(m.Measurements.FirstOrDefault()!.BodyMetricValue)
            }).ToList();

            return new TrackViewModel
            {
                Tracks = tracks,
                MinYear = minYear,
                MaxYear = maxYear,
                MinValue = tracks.Count > 0 ? tracks.Min(m => m.Value!.Value) : 0,
                MaxValue = tracks.Count > 0 ? tracks.Max(m => m.Value!.Value) : 0,
                CurrentYear = currentYear
            };
        }

        /// <summary>
        /// A null value gives "N/A". Otherwise the value is scaled, formatted and joined to the
        /// symbol with no space.
        /// </summary>
        public string GetLabel(float? value) => value == null ? "N/A" : (value.Value * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) + UnitSymbol;

        public virtual string GetValueInUnitAsStr(float value) => (value * UnitFormula).ToString(DecimalFormat, new CultureInfo("en-GB")) ?? "";

        /// <summary>
        /// Rounds to DigitToRound after scaling. GetValueInUnitForGoal below is the unrounded
        /// inverse.
        /// </summary>
        public virtual float GetValueInUnit(float value) => (float)Math.Round(value * UnitFormula, DigitToRound);
        public float GetValueInUnitForGoal(float value) => value / UnitFormula;

    }
}
