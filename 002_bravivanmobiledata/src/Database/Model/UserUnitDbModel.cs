/*
 * Links a user to optional mass and length unit IDs. The row also holds an optional cloud user ID
 * and a PendingUpdate flag.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class UserUnitDbModel
{
    [Key]
    public Guid UserUnitId { get; set; }
    public Guid UserId { get; set; }
    public int? MassUnitId { get; set; }
    public int? LengthUnitId { get; set; }
    public Guid? CloudUserId { get; set; }
    public bool PendingUpdate { get; set; }
}
