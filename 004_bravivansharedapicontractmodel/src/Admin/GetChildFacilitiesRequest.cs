/*
 * Wraps a list of parent facility ids; it is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetChildFacilitiesRequest
    {
        [DataMember(Order = 1)]
        public List<string> ParentFacilityIds { get; set; }
    }
}
