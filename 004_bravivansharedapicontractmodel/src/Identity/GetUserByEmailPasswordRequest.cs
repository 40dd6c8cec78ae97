/*
 * Request contract carrying an email and password pair, used to look up a user by credentials.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserByEmailPasswordRequest
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
        [DataMember(Order = 2)]
        public string Password { get; set; }
    }
}
