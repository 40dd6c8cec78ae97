/*
 * Request contract carrying one user id, used to fetch that user's location.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserLocationRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
