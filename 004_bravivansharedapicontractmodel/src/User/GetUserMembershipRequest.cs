/*
 * Request for one user's memberships, narrowed by a list of facility ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserMembershipRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public List<string> FacilityIds { get; set; }
    }
}
