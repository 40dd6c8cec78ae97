/*
 * Input for a wheel: the metric value is required, and every other field is nullable so that
 * absence stays distinct from zero.
 */
namespace bravivan.shared.metric
{
    public class WheelRequestModel
    {
        public float MetricValue { get; set; }
        public float? PreviousMetricValue { get; set; }
        public float? Height { get; set; }
        public float? Weight { get; set; }
        public int? Age { get; set; }
        public float? Percentage { get; set; }
        public DateTime? CreatedDate { get; set; }
    }

}
