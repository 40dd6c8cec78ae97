/*
 * Request contract that confirms a phone number for a user, using the token sent to that number.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class VerifyPhoneNumberRequest
    {
        [DataMember(Order = 1)]
        public string PhoneNumber { get; set; }
        [DataMember(Order = 2)]
        public string Token { get; set; }
        [DataMember(Order = 3)]
        public string UserId { get; set; }
    }
}
