namespace bravivan.shared.metric;

public interface IMetabolicAgeMetricService : IBaseMetricService
{
}

/// <summary>
/// Reports metabolic age from type 15, with type 18 as the age input to the wheel. One generator
/// instance is reused, so its properties are set again before every wheel is built.
/// </summary>
public class MetabolicAgeMetricService : BaseMetricService,
                                         IMetabolicAgeMetricService
{
    private readonly IMetabolicAgeWheelGenerator _wheelGenerator;

    public MetabolicAgeMetricService()
    {
        _wheelGenerator    = new MetabolicAgeWheelGenerator();
        Interval           = 10;
        UnitName           = "Years";
        UnitSymbol         = "Years";
        InUnitName         = "Years";
        InUnitNameLocalisation = "shared.years";
        Label              = "Metabolic Age:";
        MetricTypes        = [18, 15];
        // Type 25 is added only for comparison, because the compare view also reports height.
        CompareMetricTypes = [.. MetricTypes, 25];
        GoalMetricTypes    = MetricTypes;
        TrackMetricTypes   = [15];
    }

    /// <summary>
    /// Readings must be ordered newest first, because entry i + 1 is treated as the previous scan.
    /// The result is re-sorted oldest first. T must be BaseMeasurementWheelModel or a type it can
    /// be cast to, or Cast throws.
    /// </summary>
    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        var indexList = new List<BaseMeasurementWheelModel>();

        for (var i = 0; i < readings.Count(); ++i)
        {
            var reading = readings[i];

            var isLast = i + 1 == readings.Count();

            var metricValue   = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == 15)?.BodyMetricValue;
            // The previous value comes from the next reading even when that reading is later
            // skipped for lacking an age.
            var previousValue = isLast ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == 15)?.BodyMetricValue;

            var age = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == 18)?.BodyMetricValue;

            // A reading is dropped unless it has both the metric and the age. An empty input gives
            // an empty list.
            if ( ! metricValue.HasValue || ! age.HasValue)
            {
                continue;
            }

            indexList.Add(GetMetricWheel(new WheelRequestModel
                                         {
                                             Age           = (int)age.Value,
                                             MetricValue   = metricValue.Value,
                                             CreatedDate = reading.CreatedDate,
                                             PreviousMetricValue = previousValue
                                         }));
        }
        return indexList.OrderBy(m => m.Date)
                        .Cast<T>()
                        .ToList();
    }

    /// <summary>
    /// Both values are truncated, not rounded, when cast to int. For example, 34.9 becomes 34.
    /// Calls on one service must not overlap, because they share the generator's state.
    /// </summary>
    public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
    {
        _wheelGenerator.AgeMetricValue = (int)request.MetricValue;
        _wheelGenerator.AgeParam       = (int)request.Age;

        return MetricWheel(_wheelGenerator, request);
    }
    
    /// <summary>
    /// The latest reading must contain types 18 and 15, otherwise dereferencing the FirstOrDefault
    /// result throws.
    /// </summary>
    public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
    {
        var latestModel = GetMetricWheel(new WheelRequestModel
        {
            Age         = (int)latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == 18)
                                    .BodyMetricValue,
            MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == 15)
                                       .BodyMetricValue
        });

        var goalViewModel = SetGoalBase(goals, latestModel);

        goalViewModel.WheelLabel = "";

        // Remove the goals with no age
        foreach (var goalModel in goalViewModel.CompletedGoals.ToList())
        {
            if (goalModel.Goal.SecondryMetricTypeId != null)
            {
                var goalWheel = GetMetricWheel(new WheelRequestModel
                {
                    MetricValue = goalModel.Goal.TargetValue,
                    Age         = (int)goalModel.Goal.SecondryMetricTypeId.Value
                });

                goalModel.WheelProperties = goalWheel.Properties;
            }
            else
            {
                goalViewModel.CompletedGoals.Remove(goalModel);
            }
        }
        return goalViewModel;
    }

    /// <summary>
    /// Requires type 15 in the latest reading, or it throws; a missing type 25 gives height 0. The
    /// wheel uses the shared age, not the reading's type 18.
    /// </summary>
    public CompareViewModel GetGompareViewModel(Reading latestReading)
    {
        var latestHeight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == 25)
                                        ?.BodyMetricValue ?? 0;

        var metabolicAge = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == 15)
                                        .BodyMetricValue;

        return new CompareViewModel
        {
            Age    = GlobalMetricShared.Age,
            Height = latestHeight,
            Latest = GetMetricWheel(new WheelRequestModel
                                    {
                                        MetricValue = metabolicAge, Age = GlobalMetricShared.Age
                                    })
        };
    }

    /// <summary>
    /// Returns null when the averages hold no type 15. Height is not used.
    /// </summary>
    public BaseMeasurementWheelModel GetGompareWheel(List<Tuple<byte, float>> averages, int age, float height)
    {
        var average = averages.FirstOrDefault(m => m.Item1 == 15);

        if (average == null)
        {
            return null;
        }
        return GetMetricWheel(new WheelRequestModel
        {
            MetricValue = average.Item2,
            Age         = age
        });
    }
}
