/*
 * Request for the goals of one user, identified by user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserGoalRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
