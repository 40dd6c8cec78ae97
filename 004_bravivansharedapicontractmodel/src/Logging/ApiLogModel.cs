using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    /// <summary>
    /// One request log entry. The request itself is held as a single string in Request.
    /// </summary>
    [DataContract]
    public class ApiLogModel
    {
 
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityName { get; set; }
        [DataMember(Order = 3)]
        public string ClientId { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string Endpoint { get; set; }
        [DataMember(Order = 6)]
        public string Method { get; set; }
        [DataMember(Order = 7)]
        public string Request { get; set; }
        /// <summary>
        /// The id comes after the request fields in Order, not first as in other responses.
        /// </summary>
        [DataMember(Order = 8)]
        public string ApiLogId { get; set; }
        [DataMember(Order = 9)]
        public string CreatedDate { get; set; }
    }
}
