namespace bravivan.shared.metric;

/// <summary>
/// Represents a BMICalculator.
/// </summary>
public class BMICalculator : IBMICalculator
{
    /// <summary>
    /// Calculates the BMI (Body Mass Index) based on the height and weight.
    /// </summary>
    /// <param name="height">The height in centimeters.</param>
    /// <param name="weight">The weight in kilograms.</param>
    /// <returns>The calculated BMI.</returns>
    public float GetBMI(float height, float weight)
    {
        // Height is in cm, so dividing twice and multiplying by 10000 gives kg/m². For example, 70
        // kg at 175 cm gives 22.86.
        return (weight / height / height) * 10000f;
    }
}
