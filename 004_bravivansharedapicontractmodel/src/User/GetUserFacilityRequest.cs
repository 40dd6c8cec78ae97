/*
 * Request for the facility links that belong to one user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserFacilityRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
