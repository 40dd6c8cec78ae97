/*
 * Request that adds a facility membership to a user and records which user id created it.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserMembershipRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityMembershipId { get; set; }
        [DataMember(Order = 3)]
        public string CreatedUserId { get; set; }
    }
}
