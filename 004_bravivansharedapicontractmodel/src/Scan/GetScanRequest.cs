/*
 * Scan query bounded by start and end dates passed as strings, with no user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetScanRequest
    {
        [DataMember(Order =1)]
        public string StartDate { get; set; }
        [DataMember(Order = 2)]
        public string EndDate { get; set; }
    }
}
