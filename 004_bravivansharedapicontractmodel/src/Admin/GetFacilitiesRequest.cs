/*
 * Wraps a list of facility ids, which has no initializer and is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilitiesRequest
    {
        [DataMember(Order = 1)]
        public List<string> FacilityIds { get; set; }
    }
}
