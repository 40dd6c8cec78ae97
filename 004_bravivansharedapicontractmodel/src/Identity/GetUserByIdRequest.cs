/*
 * Request contract carrying one user id string to fetch that user.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserByIdRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
