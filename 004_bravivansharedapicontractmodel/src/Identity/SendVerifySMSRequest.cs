/*
 * Request contract that asks for a verification SMS to a phone number for a given user, with a
 * culture id and a parent facility id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class SendVerifySMSRequest
    {
        [DataMember(Order = 1)]
        public string PhoneNumber { get; set; }
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 3)]
        public string LocalizationCultureId { get; set; }
        [DataMember(Order = 4)]
        public string ParentFacilityId { get; set; }
    }
}
