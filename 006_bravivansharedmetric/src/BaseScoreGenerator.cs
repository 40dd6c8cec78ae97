/*
 * Holds the state that every score generator shares: the metric types it asks for, the number
 * format, and the one BravivanScoreItem that GetScore fills. The item is reused, so
 * CreateNewScoreItemInstance must run before each GetScore, or metric items and the score from an
 * earlier run stay on it. SetChangeFormatString runs after GetScore and fills the change and text
 * fields of the metric items it added.
 */
namespace bravivan.shared.metric;

public class BaseScoreGenerator
{
    public List<byte> BodyMetricTypes { get; set; } = new();


    public string MetricName { get; set; }
    public string UnitFormatter { get; set; }
    public BravivanScoreItemModel BravivanScoreItem { get; set; }

    public BaseScoreGenerator(int sortIndex, string metricName, string unitFormat, string unitSymbol = null)
    {
        // Replaces the list from the property initializer, so derived constructors add their types
        // to this list.
        BodyMetricTypes = new List<byte>();
        UnitFormatter = unitFormat;
        BravivanScoreItem = new BravivanScoreItemModel
        {
            MetricName = metricName,
            SortIndex = sortIndex,
            UnitSymbol = unitSymbol
        };
    }

    /// <summary>
    /// Keeps sort index, name and unit symbol but drops any score and metric items.
    /// </summary>
    public void CreateNewScoreItemInstance() => BravivanScoreItem = new BravivanScoreItemModel
    {
        SortIndex = BravivanScoreItem.SortIndex,
        MetricName = BravivanScoreItem.MetricName,
        UnitSymbol = BravivanScoreItem.UnitSymbol
    };

    /// <summary>
    /// Returns null when there is no reading id or no measurement of that type for the reading; if
    /// several match, the first one in the list wins.
    /// </summary>
    public float? GetMetricValue(List<BravivanScoreMeasurement> measurements, byte bodyMetricType, Guid? readingId)
    {
        if (readingId == null)
        {
            return null;
        }

        return measurements.FirstOrDefault(m => m.ReadingId == readingId && m.BodyMetricTypeId == bodyMetricType)
            ?.BodyMetricValue;
    }

    public virtual void SetChangeFormatString()
    {
        BravivanScoreItem.MetricItems.ForEach(m =>
        {
            // Change is set only when both readings have a value. For example, last 72.5 and
            // previous 70 give Change 2.5, and "0.00" formats it with two decimals.
            if (m.LastValue != null && m.PreviousValue != null)
            {
                m.Change = m.LastValue - m.PreviousValue;
                m.ChangeStr = m.Change.Value.ToString(UnitFormatter);
            }

            if (m.LastValue != null)
            {
                m.LastValueStr = m.LastValue.Value.ToString(UnitFormatter);
            }
        });
    }
}
