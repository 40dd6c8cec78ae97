/*
 * Request that links a user to a facility and records which user id authorised the link.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserFacilityFacilityRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityId { get; set; }
        [DataMember(Order = 3)]
        public string AuthorisedByUserId { get; set; }
    }
}
