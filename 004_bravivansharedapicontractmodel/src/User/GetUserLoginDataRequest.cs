/*
 * Login data request by user id, with a flag for including physique detail.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserLoginDataRequest
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public bool PhysiqueDetail { get; set; }
    }
}
