/*
 * Contract for percentage-based wheels: percentage, mass, gender, age, a unit factor and an
 * overall colour.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric

{
    public interface IWheelGeneratorPercentage : IBaseWheelGenerator
    {
        float Percentage { get; set; }
        string Gender { get; set; }
        float Mass { get; set; }
        int Age { get; set; }
        float UnitFormula { get; set; }
        MeasurementColour GetColour();
    }
}
