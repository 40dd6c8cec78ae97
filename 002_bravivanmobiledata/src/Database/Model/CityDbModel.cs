/*
 * A city row with an integer key, linked to its state by StateId and carrying a time zone ID.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class CityDbModel
{
    [Key]
    public int Id { get; set; }
    public string Name { get; set; }
    public int StateId { get; set; }
    public string TimeZoneId { get; set; }
}
