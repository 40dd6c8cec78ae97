/*
 * Request for averages over the listed metric type ids, filtered by height, age and gender.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetMeasurementAverageRequest
    {
        /// <summary>
        /// Starts as an empty list when the object is constructed in code.
        /// </summary>
        [DataMember(Order = 1)]
        public List<byte> BodyMetricTypeIds { get; set; } = new List<byte>();
        [DataMember(Order = 2)]
        public float Height { get; set; }
        [DataMember(Order = 3)]
        public int Age { get; set; }
        [DataMember(Order = 4)]
        public string Gender { get; set; }
    }
}
