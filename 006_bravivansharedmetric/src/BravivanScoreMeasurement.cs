/*
 * One metric value tagged with a byte-sized type id and the Guid of its reading.
 */
namespace bravivan.shared.metric
{
    public class BravivanScoreMeasurement
    {
        public byte BodyMetricTypeId { get; set; }
        public float BodyMetricValue { get; set; }
        public Guid ReadingId { get; set; }
    }
}
