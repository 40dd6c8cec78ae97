/*
 * One average result: a metric type id paired with its float average value.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetMeasurementAverageResponse
    {
        [DataMember(Order = 1)]
        public byte BodyMetricTypeId { get; set; }
        [DataMember(Order = 2)]
        public float AverageValue { get; set; }
    }
}
