/*
 * Paged facility search over a list of ids, with an ordering string. Defaults are page 1 and 50
 * items, and no size cap is applied here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class FacilitySearchRequest
    {
        [DataMember(Order = 1)]
        public List<string> FacilityIds { get; set; }
        [DataMember(Order = 2)]
        public int PageNumber { get; set; } = 1;

        [DataMember(Order = 3)]
        public int PageSize { get; set; } = 50;
        [DataMember(Order = 4)]
        public string OrderBy { get; set; }
    }
}
