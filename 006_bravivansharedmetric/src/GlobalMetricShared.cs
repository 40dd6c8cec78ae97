namespace bravivan.shared.metric;

/// <summary>
/// Represents a GlobalMetricShared.
/// </summary>
public class GlobalMetricShared
{
    /// <summary>
    /// The date format used for metrics.
    /// </summary>
    public const string MetricDateFormat = "dd-MMM-yyyy HH:mm";
    /// <summary>
    /// The format used for percentages.
    /// </summary>
    public const string PercentageFormat = "0.0";

    /// <summary>
    /// Gets or sets the unitName.
    /// </summary>
    /// <value>
    /// The unitName.
    /// </value>
    public static string UnitName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the unit symbol.
    /// </summary>
    /// <value>
    /// The unit symbol.
    /// </value>
    public static string UnitSymbol { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the unit formula.
    /// </summary>
    /// <value>
    /// The unit formula.
    /// </value>
    public static float UnitFormula { get; set; } = 1;

    /// <summary>
    /// Gets or sets the gender.
    /// </summary>
    /// <value>
    /// The gender.
    /// </value>
    public static string Gender { get; set; } = "";

    /// <summary>
    /// Gets or sets the age.
    /// </summary>
    /// <value>
    /// The age.
    /// </value>
    public static int Age { get; set; } = 0;
}
