/*
 * A user's contact row keyed by its own GUID. City and state are optional but country is required,
 * and the row has an optional cloud user ID and a PendingUpdate flag.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class ContactDbModel
{
    [Key]
    public Guid UserContactId { get; set; }
    public Guid UserId { get; set; }
    public Guid? CloudUserId { get; set; }
    public int? CityId { get; set; }
    public int? StateId { get; set; }
    public int CountryId { get; set; }
    public string PostCode { get; set; }
    public bool PendingUpdate { get; set; }
}
