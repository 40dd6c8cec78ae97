/*
 * One user-facility link: its id, the user and facility ids, and the authorisation date as a
 * string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserFacilityResponse
    {
        [DataMember(Order = 1)]
        public string UserFacilityId { get; set; }
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 3)]
        public string FacilityId { get; set; }
        [DataMember(Order = 4)]
        public string AuthorisedDate { get; set; }
    }
}
