/*
 * Request contract that asks for a verification email, carrying the address plus a culture id and
 * a parent facility id as strings.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class SendEmailAddressVerifyEmailRequest
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
        [DataMember(Order = 2)]
        public string LocalizationCultureId { get; set; }
        [DataMember(Order = 3)]
        public string ParentFacilityId { get; set; }
    }
}
