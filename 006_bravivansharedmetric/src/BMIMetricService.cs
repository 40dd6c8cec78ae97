/*
 * Turns body mass index measurements into rating-wheel view data for the index, goal and compare
 * screens. The settings fixed in the constructor feed the inherited MetricWheel and SetGoalBase
 * formatting. Every wheel is built through GetMetricWheel, which loads the value into one shared
 * wheel generator before the base class reads its properties. BMI keeps the default UnitFormula of
 * 1, so values are only rounded to one decimal and shown with no symbol.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public interface IBMIMetricService : IBaseMetricService
    {
    }
    public class BMIMetricService : BaseMetricService, IBMIMetricService
    {
        /// <summary>
        /// One generator is reused for every wheel, and each GetMetricWheel call overwrites its
        /// MetricValue, so the properties it returns reflect only the most recent value.
        /// </summary>
        private readonly IRatingWheelGenerator _wheelGenerator;
        public BMIMetricService()
        {
            _wheelGenerator = new BMIScoreWheelGenerator();
            InUnitName = "BMI";
            InUnitNameLocalisation = "shared.bmi";
            UnitName = "BMI";
            DecimalFormat = "0.0";
            DigitToRound = 1;
            Interval = 5;
            Label = "BMI:";
            MetricTypes = [(byte)BodyMetricType.BodyMassIndex];
            GoalMetricTypes = MetricTypes;
            // Compare also needs the height measurement, which GetCompareViewModel reads alongside
            // BMI.
            CompareMetricTypes = [.. MetricTypes, (byte)BodyMetricType.Height];
            TrackMetricTypes = MetricTypes;
        }

        /// <summary>
        /// Each reading's previous value comes from the next list element, not from the next
        /// reading that has BMI. A reading without BMI is skipped, but the reading before it still
        /// gets a null previous value. The result is sorted oldest first, and Cast throws if T
        /// cannot hold a BaseMeasurementWheelModel.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var metrics = new List<BaseMeasurementWheelModel>();
            for (var i = 0; i < readings.Count; i++)
            {
                var reading = readings[i];
                bool isLast = i + 1 == readings.Count;
                var metricValue = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyMassIndex)?.BodyMetricValue;
                var previousMetricValue = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyMassIndex)?.BodyMetricValue : null;
                if (metricValue is not null)
                {
                    metrics.Add(GetMetricWheel(new WheelRequestModel { MetricValue = metricValue.Value, CreatedDate = reading.CreatedDate, PreviousMetricValue = previousMetricValue }));
                }
            }
            return metrics.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            // Must be set before MetricWheel runs, because MetricWheel asks the generator for the
            // wheel properties.
            _wheelGenerator.MetricValue = request.MetricValue;
            return MetricWheel(_wheelGenerator, request);
        }

        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            // The null-forgiving lookup means a reading without a BMI measurement throws here.
            var latestWheel = GetMetricWheel(new WheelRequestModel { MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyMassIndex)!.BodyMetricValue });
            var viewModel = SetGoalBase(goals, latestWheel);
            viewModel.WheelLabel = "BMI";
            // CompletedGoals holds every goal, unfinished ones included, and each one gets wheel
            // properties built from its target value.
            foreach (var g in viewModel.CompletedGoals)
            {
                var goalWheel = GetMetricWheel(new WheelRequestModel { MetricValue = g.Goal.TargetValue });
                g.WheelProperties = goalWheel.Properties;
            }
            return viewModel;
        }

        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            // Throws if the reading has no BMI measurement; a missing height gives 0.
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel { MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyMassIndex)!.BodyMetricValue, Height = height })
            };
        }

        public BaseMeasurementWheelModel? GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var bmiScore = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyMassIndex);
            // If the averages have no BMI entry, the result is null. The wheel carries no
            // CreatedDate, so MetricWheel dates it with the current time and leaves DateAsStr
            // null.
            if (bmiScore == null) return null;
            return GetMetricWheel(new WheelRequestModel { MetricValue = bmiScore.Item2 });
        }
    }
}
