/*
 * Wraps the visceral fat rating of each reading in a rating wheel for the index, goal, compare and
 * track views. Every path goes through GetMetricWheel. It stores the value in the one shared
 * generator before the inherited MetricWheel builds the model, so wheels are built one at a time.
 * GetIndexData also passes the rating of the neighbouring list entry as the previous value.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public interface IVisceralFatMetricService : IBaseMetricService
{
}

public class VisceralFatMetricService : BaseMetricService, IVisceralFatMetricService
{
    /// <summary>
    /// Created once and reused; each GetMetricWheel call overwrites its MetricValue.
    /// </summary>
    private readonly IRatingWheelGenerator _wheelGenerator;

    public VisceralFatMetricService()
    {
        _wheelGenerator = new VisceralFatRatingWheelGenerator();
        MetricTypes = [(byte)BodyMetricType.VisceralFatRating];
        InUnitName = "In Rating";
        InUnitNameLocalisation = "shared.in.rating";
        Interval = 2;
        Label = "Viceral Fat Mass:";
        CompareMetricTypes = [.. this.MetricTypes, (byte)BodyMetricType.Height];
        GoalMetricTypes = MetricTypes;
        TrackMetricTypes = [(byte)BodyMetricType.VisceralFatRating];
    }

    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        var data = new List<BaseMeasurementWheelModel>();

        for (var i = 0; i < readings.Count; i++)
        {
            var reading = readings[i];
            // The previous value is taken by position from element i + 1, not by date. The last
            // element, or an i + 1 reading without the rating, gives null.
            var previousMeasure = i + 1 == readings.Count ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.VisceralFatRating)?.BodyMetricValue;

            var visceralFat = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.VisceralFatRating)?.BodyMetricValue;

            // Readings without the rating are left out, and the entry before such a reading in the
            // list gets a null previous value.
            if (visceralFat.HasValue)
            {
                data.Add(GetMetricWheel(new WheelRequestModel
                {
                    MetricValue = visceralFat.Value,
                    CreatedDate = reading.CreatedDate,
                    PreviousMetricValue=previousMeasure

                }));

            }


        }

        // Sorting happens after the previous values are taken, so it does not change which value
        // counts as previous.
        return data.OrderBy(m => m.Date).Cast<T>().ToList();
    }

    /// <summary>
    /// The new modifier hides the base GetMetricWheel, so callers holding a BaseMetricService
    /// reference reach the base version, not this one.
    /// </summary>
    public new BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
    {
        _wheelGenerator.MetricValue = request.MetricValue;

        return MetricWheel(_wheelGenerator, request);
    }

    public GoalViewModel GetGoalViewModel(Reading latestReading,List<Goal>goals)
    {
        // A missing rating becomes 0 here rather than the wheel being skipped.
        var latestModel = GetMetricWheel(new WheelRequestModel
        {
            MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.VisceralFatRating)?.BodyMetricValue ?? 0
        });

        var viewModel = SetGoalBase(goals, latestModel);
        viewModel.WheelLabel = "Visceral Fat";
        foreach (var completedGoal in viewModel.CompletedGoals)
        {
            var goalModel = GetMetricWheel(new WheelRequestModel
            {
                MetricValue = completedGoal.Goal.TargetValue
            });
            completedGoal.WheelProperties = goalModel.Properties;
        }
        return viewModel;
    }

    public CompareViewModel GetCompareViewModel(Reading latestReading)
    {
        var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;

        return new()
        {
            Age = GlobalMetricShared.Age,
            Height = height,
            Latest = GetMetricWheel(new()
            {
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.VisceralFatRating).BodyMetricValue
            })
        };
    }

    public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
    {
        // Tuple is a reference type, so FirstOrDefault gives null when no average is for the
        // visceral fat rating. The method then returns null instead of a wheel.
        var measurement = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.VisceralFatRating);
        if (measurement is null)
            return null;



        return GetMetricWheel(new()
        {
            MetricValue = measurement.Item2
        });

    }
}
