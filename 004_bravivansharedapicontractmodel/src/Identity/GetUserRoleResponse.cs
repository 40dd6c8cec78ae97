/*
 * Response contract carrying one role name as a string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Identity
{
    [DataContract]
    public class GetUserRoleResponse
    {
        [DataMember(Order = 1)]
        public string Role { get; set; }
    }
}
