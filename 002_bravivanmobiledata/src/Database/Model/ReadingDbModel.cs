/*
 * A reading row with an optional kiosk, device type and reading type, plus created and optional
 * deleted dates. Its measurements are linked through MeasurementDbModel.ReadingId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class ReadingDbModel
{
    [Key]
    public Guid ReadingId { get; set; }
    public Guid? KioskId { get; set; }
    public int? DeviceTypeId { get; set; }
    public byte? ReadingTypeId { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? DeletedDate { get; set; }
    public ICollection<MeasurementDbModel> Measurements { get; set; }
}
