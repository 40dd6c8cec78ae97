/*
 * Request contracts for creating one reading. A reading holds its identifying ids, a device type,
 * dates as strings and a list of measurements. Each measurement pairs a byte metric type id with a
 * float value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class CreateReadingRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string KioskId { get; set; }
        [DataMember(Order = 3)]
        public int DeviceTypeId { get; set; }
        [DataMember(Order = 4)]
        public string CreatedDate { get; set; }
        [DataMember(Order = 5)]
        public string DeletedDate { get; set; }
        [DataMember(Order = 6)]
        public string ReadingId { get; set; }
        /// <summary>
        /// Nullable, so the reading type may be left out, unlike the non-nullable device type id.
        /// </summary>
        [DataMember(Order = 7)]
        public byte? ReadingTypeId { get; set; }
        /// <summary>
        /// Starts as an empty list when the object is constructed in code, so measurements can be
        /// added without a null check.
        /// </summary>
        [DataMember(Order = 8)]
        public List<CreateScanMeasurementModel> Measurements { get; set; } = new List<CreateScanMeasurementModel>();
    }

    [DataContract]
    public class CreateScanMeasurementModel
    {
        [DataMember(Order = 1)]
        public byte BodyMetricTypeId { get; set; }
        [DataMember(Order = 2)]
        public float BodyMetricValue { get; set; }
    }
}
