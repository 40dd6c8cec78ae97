/*
 * Response carrying the membership id produced by the create request.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserMembershipResponse
    {
        [DataMember(Order = 1)]
        public string MembershipId { get; set; }
    }
}
