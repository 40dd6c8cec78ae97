/*
 * Request contract that pairs an email address with the token used to confirm it, with the token
 * serialized first.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class VerifyEmailRequest
    {
        [DataMember(Order = 1)]
        public string Token { get; set; }
        [DataMember(Order = 2)]
        public string Email { get; set; }
    }
}
