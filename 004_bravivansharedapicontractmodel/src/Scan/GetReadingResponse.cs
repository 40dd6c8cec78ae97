/*
 * Response shape for one reading and its measurements. It mirrors the create request but has no
 * user id or deletion date, and its device type id is nullable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetReadingResponse
    {
        [DataMember(Order = 1)]
        public string ReadingId { get; set; }
        [DataMember(Order = 2)]
        public string KioskId { get; set; }
        [DataMember(Order = 3)]
        public int? DeviceTypeId { get; set; }
        [DataMember(Order = 4)]
        public string CreatedDate { get; set; }
        [DataMember(Order = 5)]
        public byte? ReadingTypeId { get; set; }
        /// <summary>
        /// Starts as an empty list when the object is constructed in code, so a reading without
        /// measurements has an empty collection, not null.
        /// </summary>
        [DataMember(Order = 6)]
        public List<GetReadingMeasurementModel> Measurements { get; set; } = new List<GetReadingMeasurementModel>();
    }

    [DataContract]
    public class GetReadingMeasurementModel
    {
        [DataMember(Order = 1)]
        public byte BodyMetricTypeId { get; set; }
        [DataMember(Order = 2)]
        public float BodyMetricValue { get; set; }
    }
}
