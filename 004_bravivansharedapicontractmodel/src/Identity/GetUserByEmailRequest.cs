/*
 * Request contract carrying one email address to look up a user.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserByEmailRequest
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
    }
}
