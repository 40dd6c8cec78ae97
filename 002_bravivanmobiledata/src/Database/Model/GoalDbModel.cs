/*
 * A user goal for one body metric type, from a start value to a target value. It has a start date,
 * an optional completion date, an optional cloud user ID and a PendingUpdate flag.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class GoalDbModel
{
    [Key]
    public Guid GoalId { get; set; }
    public Guid UserId { get; set; }
    public Guid? CloudUserId { get; set; }
    public byte BodyMetricTypeId { get; set; }
    public float StartValue { get; set; }
    public float TargetValue { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? CompletedDate { get; set; }
    public bool PendingUpdate { get; set; }
}
