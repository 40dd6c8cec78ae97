/*
 * Declares a BMI computation from a height and a weight.
 */
namespace bravivan.shared.metric;

public interface IBMICalculator
{
    float GetBMI(float height, float weight);
}
