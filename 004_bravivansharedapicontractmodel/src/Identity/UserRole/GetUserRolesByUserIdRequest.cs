/*
 * Request contract carrying one user id, used to list that user's roles.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity.UserRole
{
    [DataContract]
    public class GetUserRolesByUserIdRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
