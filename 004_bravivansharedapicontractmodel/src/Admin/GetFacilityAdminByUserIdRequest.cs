/*
 * Request contract that carries a single user id string, used to look up a facility admin.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityAdminByUserIdRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
