/*
 * Request contract that sets a password directly for a user id; it has no token field.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class SetUserPasswordRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string Password { get; set; }
    }
}
