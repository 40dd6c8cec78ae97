/*
 * Scan result with a creation date and display-ready measurements. Each measurement holds its
 * value, unit and name as strings instead of ids and floats.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetScanDataResponse
    {
        [DataMember(Order = 1)]
        public string CreatedDate { get; set; }
        /// <summary>
        /// Starts as an empty list when the object is constructed in code.
        /// </summary>
        [DataMember(Order = 2)]
        public List<GetScanDataMeasurementResponse> Measurements { get; set; } = new List<GetScanDataMeasurementResponse>();
    }
    [DataContract]
    public class GetScanDataMeasurementResponse
    {
        [DataMember(Order = 1)]
        public string Value { get; set; }
        [DataMember(Order = 2)]
        public string Unit { get; set; }
        [DataMember(Order = 3)]
        public string Name { get; set; }
    }
}
