using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Wheel generator that also reports one overall MeasurementColour.
/// </summary>
public interface IWheelGenerator:IBaseWheelGenerator
{
    MeasurementColour GetColour();
}
