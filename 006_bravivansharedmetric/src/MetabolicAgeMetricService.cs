/*
 * Builds metabolic-age wheels from each reading's MetabolicAge and Age measurements. Every path
 * goes through GetMetricWheel, which copies the value and the age as integers onto the single
 * generator and passes it to the base MetricWheel. The index, goal and compare methods each
 * assemble a WheelRequestModel and go through that one method. Because the generator is a shared
 * field, each wheel must be built before the next request sets its properties again.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public interface IMetabolicAgeMetricService : IBaseMetricService
{
}

/// <summary>
/// Reports metabolic age from MetabolicAge, with Age as the age input to the wheel. One generator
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
        // Both types are read because every wheel takes the age alongside the metabolic age.
        // GoalMetricTypes is assigned this same collection instance, so it shares its contents.
        MetricTypes        = [(byte)BodyMetricType.Age, (byte)BodyMetricType.MetabolicAge];
        // Height is added only for comparison, because the compare view also reports height.
        CompareMetricTypes = [.. MetricTypes, (byte)BodyMetricType.Height];
        GoalMetricTypes    = MetricTypes;
        // Only MetabolicAge is tracked; Age serves solely as an input to the wheel.
        TrackMetricTypes   = [(byte)BodyMetricType.MetabolicAge];
    }

    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        var indexList = new List<BaseMeasurementWheelModel>();

        // Readings are taken as newest first: the entry at i + 1 supplies the previous value for
        // entry i, and the last entry has none.
        for (var i = 0; i < readings.Count(); ++i)
        {
            var reading = readings[i];

            var isLast = i + 1 == readings.Count();

            var metricValue   = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.MetabolicAge)?.BodyMetricValue;
            // The previous value comes from the immediately following reading even if that reading
            // is itself skipped below. If that reading lacks MetabolicAge, PreviousMetricValue is
            // null.
            var previousValue = isLast ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.MetabolicAge)?.BodyMetricValue;

            var age = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.Age)?.BodyMetricValue;

            // A reading missing either MetabolicAge or Age yields no wheel, so the output can be
            // shorter than the input.
            if ( ! metricValue.HasValue || ! age.HasValue)
            {
                continue;
            }

            // The age is truncated toward zero here, e.g. 34.8 becomes 34.
            indexList.Add(GetMetricWheel(new WheelRequestModel
                                         {
                                             Age           = (int)age.Value,
                                             MetricValue   = metricValue.Value,
                                             CreatedDate = reading.CreatedDate,
                                             PreviousMetricValue = previousValue
                                         }));
        }
        // Sorting by Date returns the wheels oldest first whatever the input order. Cast<T> throws
        // InvalidCastException if the wheel models are not of type T.
        return indexList.OrderBy(m => m.Date)
                        .Cast<T>()
                        .ToList();
    }

    public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
    {
        // Both values are truncated before they reach the generator, so a metabolic age of 41.9 is
        // rated as 41. Converting a null Age to int throws, so every request must set Age.
        _wheelGenerator.AgeMetricValue = (int)request.MetricValue;
        _wheelGenerator.AgeParam       = (int)request.Age;

        return MetricWheel(_wheelGenerator, request);
    }
    
    /// <summary>
    /// The latest reading must contain Age and MetabolicAge, otherwise dereferencing the FirstOrDefault
    /// result throws.
    /// </summary>
    public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
    {
        var latestModel = GetMetricWheel(new WheelRequestModel
        {
            Age         = (int)latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Age)
                                    .BodyMetricValue,
            MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.MetabolicAge)
                                       .BodyMetricValue
        });

        var goalViewModel = SetGoalBase(goals, latestModel);

        // This metric's goal view carries no wheel label text.
        goalViewModel.WheelLabel = "";

        // Remove the goals with no age
        foreach (var goalModel in goalViewModel.CompletedGoals.ToList())
        {
            // Iterating over a ToList copy lets the loop remove entries from CompletedGoals
            // without breaking enumeration. For each kept goal, SecondaryMetricValue is the age
            // and TargetValue the metabolic age.
            if (goalModel.Goal.SecondaryMetricValue != null)
            {
                var goalWheel = GetMetricWheel(new WheelRequestModel
                {
                    MetricValue = goalModel.Goal.TargetValue,
                    Age         = (int)goalModel.Goal.SecondaryMetricValue.Value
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
    /// Requires MetabolicAge in the latest reading, or it throws; a missing Height gives height 0. The
    /// wheel uses the shared age, not the reading's Age.
    /// </summary>
    public CompareViewModel GetCompareViewModel(Reading latestReading)
    {
        var latestHeight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)
                                        ?.BodyMetricValue ?? 0;

        var metabolicAge = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.MetabolicAge)
                                        .BodyMetricValue;

        // The view's Age and the wheel's age are the same shared value.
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
    /// Returns null when the averages hold no MetabolicAge. Height is not used.
    /// </summary>
    public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
    {
        // If several MetabolicAge tuples are present, only the first is used; the age comes from
        // the caller.
        var average = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.MetabolicAge);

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
