using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a MeasurementHelper.
/// </summary>
public class MeasurementHelper
{
    /// <summary>
    /// Gets the metric value as a percentage of the body weight.
    /// </summary>
    /// <param name="bodyWeight">The body weight.</param>
    /// <param name="metricValue">The metric value.</param>
    /// <returns>The metric percentage.</returns>
    public static float GetMetricPercentage(float? bodyWeight, float? metricValue)
    {
        // A missing or zero weight or value yields 0. This avoids dividing by zero, and callers
        // read 0 as having no percentage.
        if (bodyWeight == null || bodyWeight == 0f || metricValue == null || metricValue == 0)
        {
            return 0f;
        }

        // The result is rounded to 2 decimals. For example, 30 of 80 gives 37.5.
        return (float)Math.Round(metricValue.Value * 100 / bodyWeight.Value, 2);
    }

    /// <summary>
    /// Gets the mass for a percentage of the body weight.
    /// </summary>
    /// <param name="bodyWeight">The body weight.</param>
    /// <param name="percentage">The metric value.</param>
    /// <returns>The metric with weight.</returns>
    public static float GetMetricMass(float? bodyWeight, float? percentage)
    {
        if (bodyWeight == null || percentage == null)
        {
            return 0f;
        }

        // This is the inverse of GetMetricPercentage. For example, 37.5% of 80 gives 30.
        return (float)Math.Round(percentage.Value * bodyWeight.Value / 100, 2);
    }

    /// <summary>
    /// Gets the weight from a metric value and its percentage.
    /// </summary>
    /// <param name="metricValue">The metric value.</param>
    /// <param name="percentage">The percentage value.</param>
    /// <returns>The weight with percentage.</returns>
    public static float GetWeightFromPercentage(float? metricValue, float? percentage)
    {
        if (metricValue == null || percentage == null)
        {
            return 0f;
        }

        // The whole is recovered from a part and its share. For example, 30 at 37.5% gives 80.
        return (float)Math.Round(metricValue.Value / percentage.Value * 100, 2);
    }

    /// <summary>
    /// Gets the change between two metric values.
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    /// <param name="newValue">The new value.</param>
    /// <returns>The metric change between the two values.</returns>
    public static float? GetMetricChange(float? oldValue, float? newValue)
    {
        // Null is returned when either side is missing, so no change is shown instead of a change
        // from 0.
        if (newValue == null || oldValue == null)
        {
            return null;
        }
        // The result is positive when the value rose.
        return newValue - oldValue;
    }

    /// <summary>
    /// Converts kilojoules to kilocalories.
    /// </summary>
    /// <param name="kilojoules">The value in kilojoules.</param>
    /// <returns>The value in kilocalories.</returns>
    public static float? ConvertJouleToCal(float? kilojoules)
    {
        if (kilojoules == null)
        {
            return null;
        }
        // 1 kJ ≈ 0.239 kcal. For example, 100 kJ gives about 23.9 kcal.
        return kilojoules * 0.23900573F;
    }

    /// <summary>
    /// Converts kilojoules to kilocalories.
    /// </summary>
    /// <param name="kilojoules">The value in kilojoules.</param>
    /// <returns>The value in kilocalories.</returns>
    public static float ConvertJouleToCal(float kilojoules)
    {
        return kilojoules * 0.23900573F;
    }

    /// <summary>
    /// Converts kilocalories to kilojoules.
    /// </summary>
    /// <param name="cal">The cal value.</param>
    /// <returns>The value in kilojoules.</returns>
    public static float ConvertCalToJoule(float cal)
    {
        // Dividing by the same factor keeps this the exact inverse of ConvertJouleToCal.
        return cal / 0.23900573F;
    }

    /// <summary>
    /// Gets the chart colours and unit for a body metric type.
    /// </summary>
    /// <param name="bodyMetricType">The body metric type.</param>
    /// <returns>The colours and unit of the measurement.</returns>
    public static MeasurementTrackColour GetMeasurementColorUnit(BodyMetricType bodyMetricType)
    {
        // Each case returns a new instance, so callers may modify the result.
        switch (bodyMetricType)
        {
            case BodyMetricType.BodyWeight:
                return new MeasurementTrackColour()
                {
                    CheckColor = "green",
                    LineColor = "rgb(136, 176, 75)",
                    Unit = "kg"
                };

            case BodyMetricType.FatMass:
                return new MeasurementTrackColour()
                {
                    CheckColor = "red",
                    LineColor = "rgb(255, 121, 121)",
                    Unit = "kg"
                };

            case BodyMetricType.MuscleMass:
                return new MeasurementTrackColour()
                {
                    CheckColor = "grey",
                    LineColor = "rgb(182, 182, 182)",
                    Unit = "kg"
                };

            case BodyMetricType.FatPercentage:
                return new MeasurementTrackColour()
                {
                    CheckColor = "grey",
                    LineColor = "rgb(182, 182, 182)",
                    Unit = "%"
                };

            case BodyMetricType.FatFreeMass:
                return new MeasurementTrackColour()
                {
                    CheckColor = "orange",
                    LineColor = "rgb(254, 195, 7)",
                    Unit = "kg"
                };

            case BodyMetricType.WaterMass:
                return new MeasurementTrackColour()
                {
                    CheckColor = "blue",
                    LineColor = "rgb(56, 169, 239)",
                    Unit = "kg"
                };
            case BodyMetricType.RightTrunkResistance:
                return new MeasurementTrackColour()
                {
                    CheckColor = "orange",
                    LineColor = "rgb(254, 195, 7)",
                    Unit = ""
                };
            case BodyMetricType.RightTrunkReactance:
                return new MeasurementTrackColour()
                {
                    CheckColor = "blue",
                    LineColor = "rgb(56, 169, 239)",
                    Unit = ""
                };
            // Any other metric gets the Weight colours with an empty unit.
            default:
                return new MeasurementTrackColour()
                {
                    CheckColor = "green",
                    LineColor = "rgb(136, 176, 75)",
                    Unit = ""
                };
        }
    }
}

/// <summary>
/// Represents a MeasurementTrackColour.
/// </summary>
public class MeasurementTrackColour
{
    /// <summary>
    /// Gets or sets the CheckColor.
    /// </summary>
    /// <value>
    /// The CheckColor.
    /// </value>
    public string CheckColor { get; set; }

    /// <summary>
    /// Gets or sets the LineColor.
    /// </summary>
    /// <value>
    /// The LineColor.
    /// </value>
    public string LineColor { get; set; }

    /// <summary>
    /// Gets or sets the Unit.
    /// </summary>
    /// <value>
    /// The Unit.
    /// </value>
    public string Unit { get; set; }
}

/// <summary>
/// Represents a Measurement
/// </summary>
public class Measurement
{
    /// <summary>
    /// Gets or sets the BodyMetricTypeId
    /// </summary>
    public byte BodyMetricTypeId { get; set; }
    /// <summary>
    /// Gets or sets the BodyMetricValue.
    /// </summary>
    public float BodyMetricValue { get; set; }
}

/// <summary>
/// Represents a Reading.
/// </summary>
public class Reading
{
    /// <summary>
    /// Gets or sets the ReadingId.
    /// </summary>
    public Guid ReadingId { get; set; }

    /// <summary>
    /// Gets or sets the Created Date.
    /// </summary>
    public DateTime CreatedDate { get; set; }

    /// <summary>
    /// Gets or sets the Measurements.
    /// </summary>
    public List<Measurement> Measurements { get; set; } = [];
}

/// <summary>
/// Represents a BaseMeasurementWheelModel object.
/// </summary>
public class BaseMeasurementWheelModel
{
    /// <summary>
    /// Gets or sets the date.
    /// </summary>
    /// <value>
    /// The date.
    /// </value>
    public DateTime Date { get; set; }

    /// <summary>
    /// Gets or sets the properties.
    /// </summary>
    /// <value>
    /// The properties.
    /// </value>
    public WheelProperties Properties { get; set; }

    /// <summary>
    /// Gets or sets the value in the specified unit.
    /// </summary>
    /// <value>
    /// The value in unit value.
    /// </value>
    public float ValueInUnit { get; set; }

    /// <summary>
    /// Gets or sets the value in the specified unit as a string.
    /// </summary>
    /// <value>
    /// The value in unit as a string.
    /// </value>
    public string ValueInUnitAsStr { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the difference between the current value and the previous value.
    /// </summary>
    /// <value>
    /// The difference between the current value and the previous value.
    /// </value>
    public float? Change { get; set; }

    /// <summary>
    /// Gets or sets the change in the specified unit with symbol.
    /// </summary>
    /// <value>
    /// The change in the specified unit with symbol.
    /// </value>
    public string ChangeInUnitWithSymbol { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the value in the specified unit with symbol.
    /// </summary>
    /// <value>
    /// The value in the specified unit with symbol.
    /// </value>
    public string ValueInUnitWithSymbol { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the date as a string.
    /// </summary>
    /// <value>
    /// The DateAsStr.
    /// </value>
    public string DateAsStr { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the change in the specified unit as a string.
    /// </summary>
    /// <value>
    /// The change in the specified unit as a string.
    /// </value>
    public string ChangeInUnitAsStr { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the percentage.
    /// </summary>
    /// <value>
    /// The percentage.
    /// </value>
    public float? Percentage { get; set; }

    /// <summary>
    /// Gets or sets the percentage as a string.
    /// </summary>
    /// <value>
    /// The percentage as a string.
    /// </value>
    public string PercentageAsStr { get; set; } = string.Empty;
}

/// <summary>
/// Represents a TrackModel.
/// </summary>
public class TrackModel
{
    /// <summary>
    /// Gets or sets the Id.
    /// </summary>
    /// <value>
    /// The Id.
    /// </value>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the Value.
    /// </summary>
    /// <value>
    /// The Value.
    /// </value>
    public float? Value { get; set; }

    /// <summary>
    /// Gets or sets the Date.
    /// </summary>
    /// <value>
    /// The Date.
    /// </value>
    public DateTime Date { get; set; }
}
