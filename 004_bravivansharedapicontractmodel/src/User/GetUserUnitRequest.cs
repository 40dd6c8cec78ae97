/*
 * Request for one user's preferred unit ids, identified by user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserUnitRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
