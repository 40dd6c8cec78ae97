/*
 * Request contract wrapping a list of facility membership ids, which is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityMembershipByIdRequest
    {
        [DataMember(Order = 1)]
        public List<string> FacilityMembershipIds { get; set; }
    }
}
