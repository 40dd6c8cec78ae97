/*
 * Converts the app's reading and goal models into the shared metric types. A reading keeps its ID,
 * and its measurements are rebuilt with the type ID narrowed to a byte. Goals are converted one by
 * one through GetMetricGoal.
 */
namespace bravivan.mobile;

public class ResultUtil
{
    public static shared.metric.Reading GetMetricReading(model.Reading reading)
    {
        shared.metric.Reading metricReading = new shared.metric.Reading();
        metricReading.ReadingId = reading.ReadingId.Value;
        // In the default unchecked context the byte cast keeps only the low 8 bits, so a type ID
        // of 257 becomes 1.
        metricReading.Measurements = reading.Measurements.Select(m => new shared.metric.Measurement { BodyMetricTypeId = (byte)m.BodyMetricTypeId, BodyMetricValue = m.BodyMetricValue }).ToList();
        return metricReading;
    }

    public static List<shared.metric.Goal> GetMetricGoals(List<model.Goal> goals)
    {
        // The result is a new list in the same order and of the same length; an empty input gives
        // an empty list.
        return goals.Select(m => GetMetricGoal(m)).ToList();
    }

    public static shared.metric.Goal GetMetricGoal(model.Goal goal)
    {
        // Only the four date and value fields are copied; any other field keeps its default.
        shared.metric.Goal metricGoal = new shared.metric.Goal();
        metricGoal.CompletedDate = goal.CompletedDate;
        metricGoal.StartDate = goal.StartDate;
        metricGoal.StartValue = goal.StartValue;
        metricGoal.TargetValue = goal.TargetValue;
        return metricGoal;
    }
}
