/*
 * Request for a user's login data, with a flag for including physique detail and an AfterDate
 * passed as a string, not a parsed date.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Mobile
{
    [DataContract]
    public class GetLoginDataRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public bool PhysiqueDetail { get; set; }
        [DataMember(Order = 3)]
        public string AfterDate { get; set; }
    }
}
