/*
 * Wheel generator contract taking an age-valued metric and a separate AgeParam.
 */
namespace bravivan.shared.metric
{
    public interface IMetabolicAgeWheelGenerator : IBaseWheelGenerator
    {
        int AgeMetricValue { get; set; }
        int AgeParam { get; set; }
    }
}
