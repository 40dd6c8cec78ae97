/*
 * Request keyed by both a user id and a facility id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserIdFacilityIdFacilityRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityId { get; set; }
    }
}
