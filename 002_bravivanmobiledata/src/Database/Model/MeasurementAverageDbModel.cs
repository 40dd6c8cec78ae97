using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

// Note: The average value is the same for all users with the same age, height and gender, so this local database stores the average value to prevent unnecessary calls to the API
public class MeasurementAverageDbModel
{
    /// <summary>
    /// Height is nullable here although the average services always take a non-null height.
    /// </summary>
    [Key]
    public Guid MeasurementAverageId { get; set; }
    public int Age { get; set; }
    public float? Height { get; set; }
    public string Gender { get; set; }
    public byte BodyMetricTypeId { get; set; }
    public float Value { get; set; }
}
