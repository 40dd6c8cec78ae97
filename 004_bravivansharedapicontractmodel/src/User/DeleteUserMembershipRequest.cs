/*
 * Request that cancels a user membership by id, with the cancellation date as a string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class DeleteUserMembershipRequest
    {
        [DataMember(Order = 1)]
        public string UserMembershipId { get; set; }
        [DataMember(Order = 2)]
        public string CancelDate { get; set; }
    }
}
