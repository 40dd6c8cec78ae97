/*
 * Wheel generator contract driven by a single settable MetricValue.
 */
namespace bravivan.shared.metric;

public interface IRatingWheelGenerator : IBaseWheelGenerator
{
    float MetricValue { get; set; }
}
