/*
 * Wheel generator contract whose rating uses Gender and Age as well as MetricValue.
 */
namespace bravivan.shared.metric
{
    public interface ILegMuscleScoreWheelGenerator : IBaseWheelGenerator
    {
        string Gender { get; set; }
        int Age { get; set; }
        float MetricValue { get; set; }
    }
}
