/*
 * One metric value inside a reading. ReadingId is the foreign key behind the Reading navigation,
 * which pairs with ReadingDbModel.Measurements.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace bravivan.mobile.data.Database.Model;

public class MeasurementDbModel
{
    [Key]
    public Guid MeasurementId { get; set; }
    public byte BodyMetricTypeId { get; set; }
    public float BodyMetricValue { get; set; }
    [ForeignKey("Reading")]
    public Guid ReadingId { get; set; }
    public virtual ReadingDbModel Reading { get; set; }
}
