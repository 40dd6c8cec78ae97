/*
 * Contract for mass wheels: weight, gender, the mass shown and a unit factor, plus an overall
 * colour.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric

{
    public interface IWheelGeneratorMass : IBaseWheelGenerator
    {
        float Weight { get; set; }
        string Gender { get; set; }
        float Mass { get; set; }
        float UnitFormula { get; set; }
        MeasurementColour GetColour();
    }
}
