/*
 * Request for one user's physique details, identified by user id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserPhysiqueDetailRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
    }
}
