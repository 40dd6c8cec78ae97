/*
 * Wheel generator contract for a score wheel driven by one MetricValue.
 */
namespace bravivan.shared.metric
{
    public interface IBravivanScoreWheelGenerator : IBaseWheelGenerator
    {
        float MetricValue { get; set; }
    }
}
