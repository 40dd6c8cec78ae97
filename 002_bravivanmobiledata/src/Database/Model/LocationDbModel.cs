/*
 * A user's location row keyed by its own GUID. City and state are optional but country is
 * required, and it also holds a localization culture ID, an optional cloud user ID and a
 * PendingUpdate flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class LocationDbModel
{
    [Key]
    public Guid UserLocationId { get; set; }
    public Guid UserId { get; set; }
    public Guid? CloudUserId { get; set; }
    public int? CityId { get; set; }
    public int? StateId { get; set; }
    public int CountryId { get; set; }
    public string LocalizationCultureId { get; set; }
    public bool PendingUpdate { get; set; }
}
