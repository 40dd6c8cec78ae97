/*
 * Response that returns the user-facility id produced by the create request.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserFacilityFacilityResponse
    {
        [DataMember(Order = 1)]
        public string UserFacilityId { get; set; }
    }
}
