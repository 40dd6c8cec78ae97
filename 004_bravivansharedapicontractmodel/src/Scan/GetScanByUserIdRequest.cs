/*
 * Scan query for one user between a start date and an end date, both carried as strings, not
 * parsed dates.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetScanByUserIdRequest
    {
        [DataMember(Order =1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string StartDate { get; set; }
        [DataMember(Order = 3)]
        public string EndDate { get; set; }
    }
}
