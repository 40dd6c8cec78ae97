/*
 * Presents basal metabolic rate, which is stored under a kJ metric type, in kilocalories for the
 * index, goal, compare and track screens. GetMetricWheel converts the request's current and
 * previous values from joules to calories, then loads the shared wheel generator and calls the
 * inherited MetricWheel. The GetValueInUnit overrides apply the same conversion, so base
 * formatting and tracking see kcal. Goal values are handled as already being in kcal. With
 * UnitFormula 1, DigitToRound 0 and the default "0" format, values show as whole numbers.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public interface IBMRMetricService : IBaseMetricService
    {
    }

    public class BMRMetricService : BaseMetricService, IBMRMetricService
    {
        /// <summary>
        /// The generator is shared across calls, and each GetMetricWheel call overwrites its
        /// MetricValue.
        /// </summary>
        private readonly IRatingWheelGenerator _wheelGenerator;

        public BMRMetricService()
        {
            _wheelGenerator = new BasalMetabolicRateWheelGenerator();
            // SetGoalBase passes this into GoalViewModel.Interval in place of the base default of
            // 10.
            Interval = 100;
            UnitSymbol = "kcal";
            UnitName = "kcal";
            InUnitName = "kcal";
            InUnitNameLocalisation = "shared.kcal";
            Label = "BMR:";
            MetricTypes = [(byte)BodyMetricType.BasalMetabolicRatekJ];
            GoalMetricTypes = MetricTypes;
            CompareMetricTypes = [.. MetricTypes, (byte)BodyMetricType.Height];
            TrackMetricTypes = MetricTypes;
        }

        /// <summary>
        /// The previous value comes only from the next list element. A reading without BMR is
        /// skipped, but it leaves the reading before it with no change. The output is sorted oldest
        /// first.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var metrics = new List<BaseMeasurementWheelModel>();
            for (var i = 0; i < readings.Count; i++)
            {
                var reading = readings[i];
                bool isLast = i + 1 == readings.Count;
                var metricValue = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BasalMetabolicRatekJ)?.BodyMetricValue;
                var previousMetricValue = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BasalMetabolicRatekJ)?.BodyMetricValue : null;
                if (metricValue is not null)
                    metrics.Add(GetMetricWheel(new WheelRequestModel { MetricValue = metricValue.Value, CreatedDate = reading.CreatedDate, PreviousMetricValue = previousMetricValue }));
            }
            return metrics.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            // This mutates the caller's request in place, so passing the same request twice
            // converts it twice. The previous value is converted as well, so GetMetricChange
            // compares two calorie values.
            request.MetricValue = MeasurementHelper.ConvertJouleToCal(request.MetricValue);
            request.PreviousMetricValue = MeasurementHelper.ConvertJouleToCal(request.PreviousMetricValue);
            _wheelGenerator.MetricValue = request.MetricValue;
            return MetricWheel(_wheelGenerator, request);
        }

        public override string GetValueInUnitAsStr(float value)
        {
            // Converting before the base call means the inherited scaling by UnitFormula works on
            // a kcal value.
            value = MeasurementHelper.ConvertJouleToCal(value);
            return base.GetValueInUnitAsStr(value);
        }

        public override float GetValueInUnit(float value)
        {
            value = MeasurementHelper.ConvertJouleToCal(value);
            return base.GetValueInUnit(value);
        }

        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            // Throws when the reading has no BMR measurement, because of the null-forgiving
            // lookup.
            var latestWheel = GetMetricWheel(new WheelRequestModel { MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BasalMetabolicRatekJ)!.BodyMetricValue });
            var viewModel = SetGoalBase(goals, latestWheel);
            viewModel.WheelLabel = "BMR";
            foreach (var g in viewModel.CompletedGoals)
            {
                // Targets are held in kcal. Turning them into joules first lets GetMetricWheel's
                // joule-to-calorie step bring them back to the same kcal figure.
                var goalWheel = GetMetricWheel(new WheelRequestModel { MetricValue = MeasurementHelper.ConvertCalToJoule(g.Goal.TargetValue) });
                g.WheelProperties = goalWheel.Properties;
            }
            return viewModel;
        }

        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            // A missing height becomes 0, while a missing BMR measurement throws below.
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel { MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BasalMetabolicRatekJ)!.BodyMetricValue, Height = height })
            };
        }

        public BaseMeasurementWheelModel? GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            // The average is treated as joules and converted inside GetMetricWheel. If there is no
            // BMR entry, the result is null.
            var bodyMetric = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BasalMetabolicRatekJ);
            if (bodyMetric == null) return null;
            return GetMetricWheel(new WheelRequestModel { MetricValue = bodyMetric.Item2 });
        }

        /// <summary>
        /// Follows the same steps as the base version, and GetValueInUnit resolves to the override
        /// above, so track values are in kcal.
        /// </summary>
        public override TrackViewModel GetTrackViewModel(List<Reading> readings, int maxYear,
            int minYear, int currentYear)
        {
            // Removes empty readings from the caller's own list. This also keeps the
            // null-forgiving first-measurement lookup below from failing.
            readings.RemoveAll(m => m.Measurements.Count == 0);
            // Takes each reading's first measurement whatever its type, so a value is BMR only
            // when that is the first measurement.
            var tracks = readings.Select(m => new TrackModel
            {
                Id = m.ReadingId,
                Date = m.CreatedDate,
                Value = GetValueInUnit(m.Measurements.FirstOrDefault()!.BodyMetricValue)
            }).ToList();

            // With no tracks left, the minimum and maximum fall back to 0.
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
    }
}
