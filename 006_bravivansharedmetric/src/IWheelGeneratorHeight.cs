/*
 * Contract for wheels driven by height and weight; besides the wheel, it exposes a BMI computation
 * and an overall colour.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric

{
    public interface IWheelGeneratorHeight : IBaseWheelGenerator
    {
        float Height { get; set; }
        float Weight { get; set; }
        float UnitFormula { get; set; }
        float GetBMI(float height, float weight);
        MeasurementColour GetColour();
    }
}
