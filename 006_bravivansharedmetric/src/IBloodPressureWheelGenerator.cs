/*
 * Wheel generator contract whose inputs are a diastolic and systolic pressure pair.
 */
namespace bravivan.shared.metric;

public interface IBloodPressureWheelGenerator : IBaseWheelGenerator
{
    float DiastolicPressure { get; set; }
    float SystolicPressure { get; set; }
}
