using bravivan.shared.constant.enums;

namespace bravivan.mobile.model
{
    /// <summary>
    /// One metric value inside a reading. The metric type is the shared BodyMetricType enum, not a
    /// raw number.
    /// </summary>
    public class Measurement
    {
        /// <summary>
        /// MeasurementId
        /// </summary>
        public Guid MeasurementId { get; set; }

        /// <summary>
        /// BodyMetricTypeId
        /// </summary>
        public BodyMetricType BodyMetricTypeId { get; set; }

        /// <summary>
        /// BodyMetricValue
        /// </summary>
        public float BodyMetricValue { get; set; }
    }
}
