/*
 * Request contract for resetting a password, pairing the email and a token with the new password.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class ResetPasswordRequest
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
        [DataMember(Order = 2)]
        public string Token { get; set; }
        [DataMember(Order = 3)]
        public string Password { get; set; }
    }
}
